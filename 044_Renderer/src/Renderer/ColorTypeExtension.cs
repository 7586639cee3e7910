/*
 * Maps color types between the two libraries. From the vd side, by-block and by-layer keep their
 * meaning and every other flag becomes Selected. From the UIData side, Selected maps to
 * vdcByEntity and any unlisted value throws ArgumentException. A vd flag that is neither by-block,
 * by-layer nor by-entity therefore comes back as vdcByEntity after a round trip.
 */
using UIData;
using UIData.Resources.Extensions;
namespace Renderer
{
    public static class ColorTypeExtensions
    {
        public static ColorType ToColorType(this MiviTro.Professional.vdObjects.vdColor.ColorType vdType)
        {
            switch(vdType)
            {
                case MiviTro.Professional.vdObjects.vdColor.ColorType.vdcByBlock:
                    return ColorType.ByBlock;
                case MiviTro.Professional.vdObjects.vdColor.ColorType.vdcByLayer:
                    return ColorType.ByLayer;
                default:
                    return ColorType.Selected;
            }
        }

        public static MiviTro.Professional.vdObjects.vdColor.ColorType ToVdColorType(this ColorType type)
        {
            switch (type)
            {
                case ColorType.ByBlock:
                    return MiviTro.Professional.vdObjects.vdColor.ColorType.vdcByBlock;
                case ColorType.ByLayer:
                    return MiviTro.Professional.vdObjects.vdColor.ColorType.vdcByLayer;
                case ColorType.Selected:
                    return MiviTro.Professional.vdObjects.vdColor.ColorType.vdcByEntity;
                default:
                    throw new System.ArgumentException();
            }
        }
    }
}
