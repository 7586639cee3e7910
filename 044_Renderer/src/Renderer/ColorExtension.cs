/*
 * Converts colors between the vdObjects vdColor type and UIData.Color in both directions, where
 * each To method creates a new target and fills it through the matching Adapt. Reading a vdColor
 * copies alpha, red, green, blue and the color flag. Writing a vdColor carries only alpha and the
 * color index, and switches the target to index mode.
 */
using System;
using System.Windows.Media;
using UIData;
using UIData.Resources.Extensions;
using CommonT;
using UIData.Drawables.Complexes;
namespace Renderer
{
    public static class ColorExtensions
    {
        public static void Adapt(this MiviTro.Professional.vdObjects.vdColor vdColor, UIData.Color color)
        {
            color.A =  vdColor.AlphaBlending;
            color.R = vdColor.Red;
            color.G = vdColor.Green;
            color.B = vdColor.Blue;
            // Any flag other than by-block or by-layer becomes ColorType.Selected.
            color.Type = vdColor.ColorFlag.ToColorType();
        }

        public static UIData.Color ToColor(this MiviTro.Professional.vdObjects.vdColor vdColor)
        {
            UIData.Color color = new UIData.Color();

            vdColor.Adapt(color);
            return color;
        }

        #region To vdColor

        /// <summary>
        /// Red, green, blue and Type are not written, so the vdColor gets its color from ColorIndex
        /// alone; the foreground and background flags are cleared so that the index takes effect.
        /// </summary>
        public static void Adapt(this UIData.Color color, MiviTro.Professional.vdObjects.vdColor vdColor)
        {
            vdColor.AlphaBlending = color.A;
            vdColor.ByColorIndex = true;
            vdColor.ColorIndex = color.ColorIndex;
            vdColor.IsForGround = false;
            vdColor.IsBackGround = false;
        }

        public static MiviTro.Professional.vdObjects.vdColor TovdColor(this UIData.Color color)
        {
            MiviTro.Professional.vdObjects.vdColor vdColor = new MiviTro.Professional.vdObjects.vdColor();
            color.Adapt(vdColor);
            return vdColor;
        }
        #endregion
    }
}
