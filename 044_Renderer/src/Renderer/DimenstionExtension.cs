/*
 * Converts dimensions between UIData.Dimension and the vdFigures vdDimension. Going to vd, points,
 * rotation, style and text pass through ToVDAssist scaling. A DimText of a single space means
 * "show the measured value", and any other text has its %%130–%%137 codes replaced according to
 * the font kind. Going back, FromVDAssist resolves style and text style by upper-cased name and
 * registers each point in the model. An empty vd dimText is turned back into the single-space
 * marker, so the two directions mirror each other.
 */
using System.Collections.Generic;
using UIData;
using UIData.Resources.Extensions;
namespace Renderer
{
    internal static class DimensionExtensions
    {
        public static void Adapt(this Dimension dimension, MiviTro.Professional.vdFigures.vdDimension vdDimension, ToVDAssist context, List<InsertInfo> Infos, bool isRoot)
        {
            var doc = context.Doc;
            // Stores Infos in the process-wide CurrentInsert holder before AdaptTo runs, replacing
            // any earlier list; the value stays there after this method returns.
            CurrentInsert.Infos = Infos;
            dimension.AdaptTo(vdDimension, context, Infos);
            // The style key is built from the model and paper scales; if the dictionary has no
            // such key, vdDimension keeps the style it already has.
            string dimStyle = "CYNEVIK-" + context.sModel.ToString() + "-" + context.sPaper.ToString();
            if (context.DimStyleDict.ContainsKey(dimStyle))
            {
                vdDimension.Style = context.DimStyleDict[dimStyle];
            }
            // Divides the current factor by scalePoint/scaleGenral, for example 1 / (100 / 1) =
            // 0.01. Because it reads the existing value, each Adapt on the same object divides
            // again.
            vdDimension.LinearScaleFactor = (vdDimension.LinearScaleFactor / (context.scalePoint / context.scaleGenral));
            vdDimension.dimType = dimension.Type.ToVdDimType();
            // Each definition point and the line position are converted through the same context,
            // so they share the scaling used for all other geometry.
            vdDimension.DefPoint1 = dimension.DefPoint1.TogPoints( context);
            vdDimension.DefPoint2 = dimension.DefPoint2.TogPoints( context);
            vdDimension.DefPoint3 = dimension.DefPoint3.TogPoints( context);
            vdDimension.DefPoint4 = dimension.DefPoint4.TogPoints( context);
            vdDimension.LinePosition = dimension.LinePosition.TogPoints( context);
            // TextPosition is optional here; when it is null, the vd object keeps its previous or
            // default text position.
            if (dimension.TextPosition != null)
            {
                vdDimension.TextPosition = dimension.TextPosition.TogPoints( context);
            }
            vdDimension.UsingDefaultTextPosition = true;
            // Rotation is stored in degrees on the UIData side and in radians on the vd side, so
            // 90 becomes π/2.
            vdDimension.Rotation = dimension.Rotation.Value * System.Math.PI / 180.0;
            dimension.TextColor.Adapt(vdDimension.TextColor);
            // Whatever index the TextColor adaptation wrote is replaced here by index 6.
            vdDimension.TextColor.ColorIndex = (short)(6);
            vdDimension.DimZin = dimension.DimZin.ToVdDimZin();

            // Takes the text style from the dimension style chosen above, which is the one the
            // font check below reads.
            vdDimension.TextStyle = vdDimension.Style.TextStyle;

            // With the single-space marker, the measurement is scaled down by scalePoint and
            // rounded to a whole number through F0 formatting; for example, 1234.6 / 1 gives
            // "1235" and then 1235.
            if (dimension.DimText.Value == " ")
            {

                vdDimension.Measurement = System.Convert.ToInt32(string.Format("{0:F0}", dimension.Measurement / context.scalePoint));
            }
            else
            {
                string text = string.Empty;
                text = dimension.DimText.Value.ToString();

                int value = 0;
                bool b = int.TryParse(text, out value);
                string[] texts=text.Split('.');
                if (texts.Length == 2)
                {
                    if (b && System.Convert.ToDouble(texts[0]) == System.Convert.ToDouble(text))
                    {
                        text = texts[0];
                    }
                }
                
                // Only the exact lower-case or upper-case ".shx" extension counts as SHX. Other
                // fonts get private-use characters, and SHX fonts get the strings in
                // ReinForceLevels, which must hold at least eight entries.
                if (!vdDimension.TextStyle.FontFile.Contains(".shx") && !vdDimension.TextStyle.FontFile.Contains(".SHX"))
                {
                    text = text.Replace("%%130", '\ue000'.ToString());
                    text = text.Replace("%%131", '\ue001'.ToString());
                    text = text.Replace("%%132", '\ue534'.ToString());
                    text = text.Replace("%%133", '\ue002'.ToString());
                    text = text.Replace("%%134", '\ue535'.ToString());
                    text = text.Replace("%%135", '\ue537'.ToString());
                    text = text.Replace("%%136", '\ue003'.ToString());
                    text = text.Replace("%%137", '\ue536'.ToString());

                }
                else
                {
                    text = text.Replace("%%130", LayerDictRead.ReinForceLevels[0]);
                    text = text.Replace("%%131", LayerDictRead.ReinForceLevels[1]);
                    text = text.Replace("%%132", LayerDictRead.ReinForceLevels[2]);
                    text = text.Replace("%%133", LayerDictRead.ReinForceLevels[3]);
                    text = text.Replace("%%134", LayerDictRead.ReinForceLevels[4]);
                    text = text.Replace("%%135", LayerDictRead.ReinForceLevels[5]);
                    text = text.Replace("%%136", LayerDictRead.ReinForceLevels[6]);
                    text = text.Replace("%%137", LayerDictRead.ReinForceLevels[7]);
                }
                // With explicit text, the measurement is copied unscaled, unlike the single-space
                // branch above.
                vdDimension.dimText = text;
                vdDimension.Measurement = dimension.Measurement;
            }

            // Extension lines and dimension lines both take their color from the enclosing block.
            vdDimension.ExtLineColor.ByBlock = true;
            vdDimension.DecimalPrecision =(short)dimension.DecimalPrecision;
            vdDimension.TransparencyMethod = dimension.TransparencyMethod.ToVdTransparencyMethod();
            vdDimension.TextMovement = dimension.TextMovement.ToVdTextMovement();
            vdDimension.DimLineColor.ByBlock = true;
           
        }

        /// <summary>
        /// Attaches the document and applies its defaults before Adapt, so the defaults are in
        /// place first and Adapt overrides the values it sets; the object is not registered in the
        /// document.
        /// </summary>
        public static MiviTro.Professional.vdFigures.vdDimension ToVdDimension(this Dimension dimension, ToVDAssist context, List<InsertInfo> Infos, bool isRoot)
        {


            var vdDimension = new MiviTro.Professional.vdFigures.vdDimension();
            vdDimension.SetUnRegisterDocument(context.Doc);
            vdDimension.setDocumentDefaults();
            dimension.Adapt(vdDimension, context, Infos, isRoot);
            return vdDimension;
        }

        /// <summary>
        /// Reverse of the ToVD adaptation. A style or text style already known in the context is
        /// reused by its upper-cased name; otherwise a new one is converted.
        /// </summary>
        public static void Adapt(this MiviTro.Professional.vdFigures.vdDimension vdDimension, UIData.Dimension dimension, FromVDAssist context)
        {
            
            dimension.AdaptFrom(vdDimension, context);
            var model = context.Model;
            if (context.vdDimStyleDict.ContainsKey(vdDimension.Style.Name.ToUpper()))
            {
                dimension.Style = context.vdDimStyleDict[vdDimension.Style.Name.ToUpper()];
            }
            else
            {
                dimension.Style = vdDimension.Style.ToDimStyle();
            }
            dimension.Type = vdDimension.dimType.ToDimType();
            dimension.DefPoint1 = model.AddPoint(vdDimension.DefPoint1, context.scalePoint);
            dimension.DefPoint2 = model.AddPoint(vdDimension.DefPoint2, context.scalePoint);
            dimension.DefPoint3 = model.AddPoint(vdDimension.DefPoint3, context.scalePoint);
            dimension.DefPoint4 = model.AddPoint(vdDimension.DefPoint4, context.scalePoint);
            dimension.LinePosition = model.AddPoint(vdDimension.LinePosition, context.scalePoint);
            dimension.UsingDefaultTextPosition = vdDimension.UsingDefaultTextPosition;
            // Turns radians back to degrees, and the same number becomes both the expression text
            // and its value; π/2 gives 90.
            dimension.Rotation = new Expression<double>()
            {
                Content = (vdDimension.Rotation * 180.0 / System.Math.PI).ToString(),
                ResultState = ExpressionResultState.Valid,
                Value = vdDimension.Rotation * 180.0 / System.Math.PI
            };
            vdDimension.TextColor.Adapt(dimension.TextColor);
            dimension.DimZin = vdDimension.DimZin.ToDimZin();
            
            if (context.vdTextStyleDict.ContainsKey(vdDimension.TextStyle.Name.ToUpper()))
            {
                dimension.TextStyle = context.vdTextStyleDict[vdDimension.TextStyle.Name.ToUpper()];
            }
            else
            {
                dimension.TextStyle = vdDimension.TextStyle.ToTextStyle();
            }
           
            vdDimension.DimLineColor.Adapt(dimension.DimLineColor);
            vdDimension.ExtLineColor.Adapt(dimension.ExtLineColor);
            dimension.DecimalPrecision = vdDimension.DecimalPrecision;


            // An empty vd text maps back to the single-space marker, and the measurement is
            // divided by scalePoint, matching the forward branch that multiplies the shown value
            // by scale.
            if (vdDimension.dimText == "")
            {
                dimension.DimText = new Expression<string>()
                {
                    Content = " ",
                    ResultState = ExpressionResultState.Valid,
                    Value = " "
                };

                dimension.Measurement = vdDimension.Measurement / context.scalePoint;
            }
            else
            {

                // Explicit text gets quotes in the expression Content, while Value keeps the raw
                // text.
                dimension.DimText = new Expression<string>()
                {
                    Content = "'" + vdDimension.dimText.ToString() + "'",
                    ResultState = ExpressionResultState.Valid,
                    Value = vdDimension.dimText.ToString()
                };
                dimension.Measurement = vdDimension.Measurement;
            }

            // Unlike the forward path, TextPosition is always taken from the vd object here, with
            // no null check.
            dimension.TextPosition = model.AddPoint(vdDimension.TextPosition, context.scalePoint);
            dimension.TransparencyMethod = vdDimension.TransparencyMethod.ToTransparencyMethod();
            dimension.TextMovement = vdDimension.TextMovement.ToTextMovement();

        }


        public static UIData.Dimension ToDimension(this MiviTro.Professional.vdFigures.vdDimension vdDimension, FromVDAssist context)
        {
            var dimension = new UIData.Dimension();
            vdDimension.Adapt(dimension, context);
            return dimension;
        }

        /// <summary>
        /// Single static slot shared by all callers; it holds whatever list the most recent forward
        /// Adapt stored.
        /// </summary>
        public static class CurrentInsert
        {
            public static List<InsertInfo> Infos;
        }
    }
}
