using MiviTro.Professional.Constants;

namespace Renderer
{
    internal static class LineWeightExtensions
    {
        public static UIData.LineWeight ToLineWeight(this VdConstLineWeight vdWeight)
        {
            if (vdWeight == VdConstLineWeight.LineweightByLayer)
            {
                return UIData.LineWeight.ByLayer;
            }
            else if (vdWeight == VdConstLineWeight.Lineweight005)
            {
                return UIData.LineWeight.Lineweight005;
            }
            else if (vdWeight == VdConstLineWeight.Lineweight009)
            {
                return UIData.LineWeight.Lineweight009;
            }
            else if (vdWeight == VdConstLineWeight.Lineweight013)
            {
                return UIData.LineWeight.Lineweight013;
            }
            else if (vdWeight == VdConstLineWeight.Lineweight015)
            {
                return UIData.LineWeight.Lineweight015;
            }
            else if (vdWeight == VdConstLineWeight.Lineweight018)
            {
                return UIData.LineWeight.Lineweight018;
            }
            else if (vdWeight == VdConstLineWeight.Lineweight020)
            {
                return UIData.LineWeight.Lineweight020;
            }
            else if (vdWeight == VdConstLineWeight.Lineweight025)
            {
                return UIData.LineWeight.Lineweight025;
            }
            else if (vdWeight == VdConstLineWeight.Lineweight030)
            {
                return UIData.LineWeight.Lineweight030;
            }
            else if (vdWeight == VdConstLineWeight.Lineweight035)
            {
                return UIData.LineWeight.Lineweight035;
            }
            else if (vdWeight == VdConstLineWeight.Lineweight040)
            {
                return UIData.LineWeight.Lineweight040;
            }
            else if (vdWeight == VdConstLineWeight.Lineweight050)
            {
                return UIData.LineWeight.Lineweight050;
            }
            else if (vdWeight == VdConstLineWeight.Lineweight053)
            {
                return UIData.LineWeight.Lineweight053;
            }
            else if (vdWeight == VdConstLineWeight.Lineweight060)
            {
                return UIData.LineWeight.Lineweight060;
            }
            else if (vdWeight == VdConstLineWeight.Lineweight070)
            {
                return UIData.LineWeight.Lineweight070;
            }
            else if (vdWeight == VdConstLineWeight.Lineweight080)
            {
                return UIData.LineWeight.Lineweight080;
            }
            else if (vdWeight == VdConstLineWeight.Lineweight090)
            {
                return UIData.LineWeight.Lineweight090;
            }
            else if (vdWeight == VdConstLineWeight.Lineweight100)
            {
                return UIData.LineWeight.Lineweight100;
            }
            else if (vdWeight == VdConstLineWeight.Lineweight106)
            {
                return UIData.LineWeight.Lineweight106;
            }
            else if (vdWeight == VdConstLineWeight.Lineweight120)
            {
                return UIData.LineWeight.Lineweight120;
            }
            else if ((int)vdWeight == 140)
            {
                return UIData.LineWeight.Lineweight140;
            }
            else if ((int)vdWeight == 158)
            {
                return UIData.LineWeight.Lineweight158;
            }
            else if ((int)vdWeight == 200)
            {
                return UIData.LineWeight.Lineweight200;
            }
            else if ((int)vdWeight == 211)
            {
                return UIData.LineWeight.Lineweight211;
            }
            else if ((int)vdWeight == -2)
            {
                return UIData.LineWeight.Default;
            }
            else if ((int)vdWeight == -1)
            {
                return UIData.LineWeight.ByBlock;
            }
            else if ((int)vdWeight == -3)
            {
                return UIData.LineWeight.ByRectifyer;
            }
            else
            {
                return (UIData.LineWeight)vdWeight;
            }
        }
        public static VdConstLineWeight ToVdLineWeight(this UIData.LineWeight weight)
        {
            if (weight == UIData.LineWeight.Default)
            {
                return VdConstLineWeight.LineWeightDefault;
            }
            else if (weight == UIData.LineWeight.ByBlock)
            {
                return VdConstLineWeight.LineweightByBlock;
            }
            else if (weight == UIData.LineWeight.ByLayer)
            {
                return VdConstLineWeight.LineweightByLayer;
            }
            else if (weight == UIData.LineWeight.Lineweight005)
            {
                return VdConstLineWeight.Lineweight005;
            }
            else if (weight == UIData.LineWeight.Lineweight009)
            {
                return VdConstLineWeight.Lineweight009;
            }
            else if (weight == UIData.LineWeight.Lineweight013)
            {
                return VdConstLineWeight.Lineweight013;
            }
            else if (weight == UIData.LineWeight.Lineweight015)
            {
                return VdConstLineWeight.Lineweight015;
            }
            else if (weight == UIData.LineWeight.Lineweight018)
            {
                return VdConstLineWeight.Lineweight018;
            }
            else if (weight == UIData.LineWeight.Lineweight020)
            {
                return VdConstLineWeight.Lineweight020;
            }
            else if (weight == UIData.LineWeight.Lineweight025)
            {
                return VdConstLineWeight.Lineweight025;
            }
            else if (weight == UIData.LineWeight.Lineweight030)
            {
                return VdConstLineWeight.Lineweight030;
            }
            else if (weight == UIData.LineWeight.Lineweight035)
            {
                return VdConstLineWeight.Lineweight035;
            }
            else if (weight == UIData.LineWeight.Lineweight040)
            {
                return VdConstLineWeight.Lineweight040;
            }
            else if (weight == UIData.LineWeight.Lineweight050)
            {
                return VdConstLineWeight.Lineweight050;
            }
            else if (weight == UIData.LineWeight.Lineweight053)
            {
                return VdConstLineWeight.Lineweight053;
            }
            else if (weight == UIData.LineWeight.Lineweight060)
            {
                return VdConstLineWeight.Lineweight060;
            }
            else if (weight == UIData.LineWeight.Lineweight070)
            {
                return VdConstLineWeight.Lineweight070;
            }
            else if (weight == UIData.LineWeight.Lineweight080)
            {
                return VdConstLineWeight.Lineweight080;
            }
            else if (weight == UIData.LineWeight.Lineweight090)
            {
                return VdConstLineWeight.Lineweight090;
            }
            else if (weight == UIData.LineWeight.Lineweight100)
            {
                return VdConstLineWeight.Lineweight100;
            }
            else if (weight == UIData.LineWeight.Lineweight106)
            {
                return VdConstLineWeight.Lineweight106;
            }
            else if (weight == UIData.LineWeight.Lineweight120)
            {
                return VdConstLineWeight.Lineweight120;
            }
            else if (weight == UIData.LineWeight.Lineweight140)
            {
                return (VdConstLineWeight)140;
            }
            else if (weight == UIData.LineWeight.Lineweight158)
            {
                return (VdConstLineWeight)158;
            }
            else if (weight == UIData.LineWeight.Lineweight200)
            {
                return (VdConstLineWeight)200;
            }
            else if (weight == UIData.LineWeight.Lineweight211)
            {
                return (VdConstLineWeight)211;
            }
            else if (weight == UIData.LineWeight.ByRectifyer)
            {
                return (VdConstLineWeight)(-3);
            }
            else
            {
                return (VdConstLineWeight)weight;
            }
        }
    }
}
