/*
 * Converts line weights between the library's VdConstLineWeight and the UI's LineWeight enum. The
 * steps W5 through W120 pair by name, e.g. Lineweight005 with W5. The heavier 140, 158, 200 and
 * 211 weights are matched and produced as raw integers. ByLayer, ByBlock and the document default
 * each get their own branches, and anything unmatched crosses over by numeric cast.
 */
using MiviTro.Professional.Constants;

namespace Renderer
{
    internal static class LineWeightExtensions
    {
        /// <summary>
        /// Branches are tried top to bottom and the first match returns, so an earlier test wins if
        /// two cases ever share a value.
        /// </summary>
        public static UIData.LineWeight ToLineWeight(this VdConstLineWeight vdWeight)
        {
            // ByLayer is matched by name. ByBlock and the document default are caught further down
            // by their integers -1, -2 and -3.
            if (vdWeight == VdConstLineWeight.LineweightByLayer)
            {
                return UIData.LineWeight.ByLayer;
            }
            else if (vdWeight == VdConstLineWeight.Lineweight005)
            {
                return UIData.LineWeight.W5;
            }
            else if (vdWeight == VdConstLineWeight.Lineweight009)
            {
                return UIData.LineWeight.W9;
            }
            else if (vdWeight == VdConstLineWeight.Lineweight013)
            {
                return UIData.LineWeight.W13;
            }
            else if (vdWeight == VdConstLineWeight.Lineweight015)
            {
                return UIData.LineWeight.W15;
            }
            else if (vdWeight == VdConstLineWeight.Lineweight018)
            {
                return UIData.LineWeight.W18;
            }
            else if (vdWeight == VdConstLineWeight.Lineweight020)
            {
                return UIData.LineWeight.W20;
            }
            else if (vdWeight == VdConstLineWeight.Lineweight025)
            {
                return UIData.LineWeight.W25;
            }
            else if (vdWeight == VdConstLineWeight.Lineweight030)
            {
                return UIData.LineWeight.W30;
            }
            else if (vdWeight == VdConstLineWeight.Lineweight035)
            {
                return UIData.LineWeight.W35;
            }
            else if (vdWeight == VdConstLineWeight.Lineweight040)
            {
                return UIData.LineWeight.W40;
            }
            else if (vdWeight == VdConstLineWeight.Lineweight050)
            {
                return UIData.LineWeight.W50;
            }
            else if (vdWeight == VdConstLineWeight.Lineweight053)
            {
                return UIData.LineWeight.W53;
            }
            else if (vdWeight == VdConstLineWeight.Lineweight060)
            {
                return UIData.LineWeight.W60;
            }
            else if (vdWeight == VdConstLineWeight.Lineweight070)
            {
                return UIData.LineWeight.W70;
            }
            else if (vdWeight == VdConstLineWeight.Lineweight080)
            {
                return UIData.LineWeight.W80;
            }
            else if (vdWeight == VdConstLineWeight.Lineweight090)
            {
                return UIData.LineWeight.W90;
            }
            else if (vdWeight == VdConstLineWeight.Lineweight100)
            {
                return UIData.LineWeight.W100;
            }
            else if (vdWeight == VdConstLineWeight.Lineweight106)
            {
                return UIData.LineWeight.W106;
            }
            else if (vdWeight == VdConstLineWeight.Lineweight120)
            {
                return UIData.LineWeight.W120;
            }
            else if ((int)vdWeight == 140)
            {
                return UIData.LineWeight.W140;
            }
            else if ((int)vdWeight == 158)
            {
                return UIData.LineWeight.W158;
            }
            else if ((int)vdWeight == 200)
            {
                return UIData.LineWeight.W200;
            }
            else if ((int)vdWeight == 211)
            {
                return UIData.LineWeight.W211;
            }
            else if ((int)vdWeight == -2)
            {
                return UIData.LineWeight.LW_DOCUMENTDEFAULT;
            }
            else if ((int)vdWeight == -1)
            {
                return UIData.LineWeight.ByBlock;
            }
            else if ((int)vdWeight == -3)
            {
                return UIData.LineWeight.LW_DOCUMENTDEFAULT;
            }
            else
            {
                return (UIData.LineWeight)vdWeight;
            }
        }
        public static VdConstLineWeight ToVdLineWeight(this UIData.LineWeight weight)
        {
            // The document default is matched first and returns the named LineWeightDefault
            // member.
            if (weight == UIData.LineWeight.LW_DOCUMENTDEFAULT)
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
            else if (weight == UIData.LineWeight.W5)
            {
                return VdConstLineWeight.Lineweight005;
            }
            else if (weight == UIData.LineWeight.W9)
            {
                return VdConstLineWeight.Lineweight009;
            }
            else if (weight == UIData.LineWeight.W13)
            {
                return VdConstLineWeight.Lineweight013;
            }
            else if (weight == UIData.LineWeight.W15)
            {
                return VdConstLineWeight.Lineweight015;
            }
            else if (weight == UIData.LineWeight.W18)
            {
                return VdConstLineWeight.Lineweight018;
            }
            else if (weight == UIData.LineWeight.W20)
            {
                return VdConstLineWeight.Lineweight020;
            }
            else if (weight == UIData.LineWeight.W25)
            {
                return VdConstLineWeight.Lineweight025;
            }
            else if (weight == UIData.LineWeight.W30)
            {
                return VdConstLineWeight.Lineweight030;
            }
            else if (weight == UIData.LineWeight.W35)
            {
                return VdConstLineWeight.Lineweight035;
            }
            else if (weight == UIData.LineWeight.W40)
            {
                return VdConstLineWeight.Lineweight040;
            }
            else if (weight == UIData.LineWeight.W50)
            {
                return VdConstLineWeight.Lineweight050;
            }
            else if (weight == UIData.LineWeight.W53)
            {
                return VdConstLineWeight.Lineweight053;
            }
            else if (weight == UIData.LineWeight.W60)
            {
                return VdConstLineWeight.Lineweight060;
            }
            else if (weight == UIData.LineWeight.W70)
            {
                return VdConstLineWeight.Lineweight070;
            }
            else if (weight == UIData.LineWeight.W80)
            {
                return VdConstLineWeight.Lineweight080;
            }
            else if (weight == UIData.LineWeight.W90)
            {
                return VdConstLineWeight.Lineweight090;
            }
            else if (weight == UIData.LineWeight.W100)
            {
                return VdConstLineWeight.Lineweight100;
            }
            else if (weight == UIData.LineWeight.W106)
            {
                return VdConstLineWeight.Lineweight106;
            }
            else if (weight == UIData.LineWeight.W120)
            {
                return VdConstLineWeight.Lineweight120;
            }
            else if (weight == UIData.LineWeight.W140)
            {
                return (VdConstLineWeight)140;
            }
            else if (weight == UIData.LineWeight.W158)
            {
                return (VdConstLineWeight)158;
            }
            else if (weight == UIData.LineWeight.W200)
            {
                return (VdConstLineWeight)200;
            }
            else if (weight == UIData.LineWeight.W211)
            {
                return (VdConstLineWeight)211;
            }
            else if (weight == UIData.LineWeight.LW_DOCUMENTDEFAULT)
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
