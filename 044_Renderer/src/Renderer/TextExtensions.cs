/*
 * Fills a vdText from a UIData.Text and reads one back. Going to the drawing library, the content
 * markers %%130 to %%137 are swapped for substitutes that depend on the font. Height is scaled or
 * taken from the style, alignments and rotation are converted, and points go through
 * PointExtensions with the assist's scaling. Going back, the text is matched against the model's
 * string expressions so it can be stored as a reference, and height and rotation become new
 * expressions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiviTro.Professional.vdFigures;
using MiviTro.Render;
using System.Windows;
using MiviTro.Professional.Constants;
using MiviTro.Geometry;
namespace Renderer
{
    internal static class TextExtensions
    {
        /// <summary>
        /// The shared properties are copied first through AdaptTo with the insert list, and every
        /// step after it overwrites fields specific to text.
        /// </summary>
        public static void Adapt(this UIData.Text text, vdText vdText, ToVDAssist context, List<InsertInfo> Infos,Boolean isRoot)
        {
            text.AdaptTo(vdText, context, Infos);
            string allstring = string.Empty;
            allstring = text.Content.Value.ToString();
            vdText.Style = text.Style.ToVdTextstyle();
            // The font file counts as SHX only when it contains exactly ".shx" or ".SHX"; a
            // mixed-case extension takes the first branch.
            if (!vdText.Style.FontFile.Contains(".shx") && !vdText.Style.FontFile.Contains(".SHX"))
            {
                allstring = allstring.Replace("%%130", "\ue000");//f1
                allstring = allstring.Replace("%%131", "\ue001");//f2
                allstring = allstring.Replace("%%132", "\ue534");//f3
                allstring = allstring.Replace("%%133", "\ue002");//f4
                allstring = allstring.Replace("%%134", "\ue535");//f5
                allstring = allstring.Replace("%%135", "\ue537");//f6
                allstring = allstring.Replace("%%136", "\ue003");//f7
                allstring = allstring.Replace("%%137", "\ue536");//f8
            }else{
                // This branch reads entries 0 to 7 of LayerDictRead.ReinForceLevels, so that list
                // must hold at least eight strings.
                allstring = allstring.Replace("%%130", UIData.LayerDictRead.ReinForceLevels[0]);//f1
                allstring = allstring.Replace("%%131", UIData.LayerDictRead.ReinForceLevels[1]);//f2
                allstring = allstring.Replace("%%132", UIData.LayerDictRead.ReinForceLevels[2]);//f3
                allstring = allstring.Replace("%%133", UIData.LayerDictRead.ReinForceLevels[3]);//f4
                allstring = allstring.Replace("%%134", UIData.LayerDictRead.ReinForceLevels[4]);//f5
                allstring = allstring.Replace("%%135", UIData.LayerDictRead.ReinForceLevels[5]);//f6
                allstring = allstring.Replace("%%136", UIData.LayerDictRead.ReinForceLevels[6]);//f7
                allstring = allstring.Replace("%%137", UIData.LayerDictRead.ReinForceLevels[7]);//f8
            }
            vdText.TextString = allstring;
            // A missing or non-positive height falls back to the style's height, which is not
            // scaled. For example, a height of 2.5 with scaleHeight 100 gives the vdText a height
            // of 250.
            if (text.Height != null && text.Height.Value > 0)
            {
                vdText.Height = text.Height.Value * context.scaleHeight;
            }
            else
            {
                vdText.Height = text.Style.ToVdTextstyle().Height;
            }
            
            vdText.Height = vdText.Height ;
            vdText.WidthFactor = text.WidthFactor.Value;
            vdText.HorJustify = text.HorizontalAlignment.ToVdConstHorJust();
            vdText.VerJustify = text.VerticalAlignment.ToVdConstVerJust();
            vdText.InsertionPoint = text.InsertionPoint.TogPoints(context);
            // Example: a rotation of 90 becomes 90 * π / 180 ≈ 1.5708 radians.
            vdText.Rotation = text.Rotation.Value * Math.PI / 180;//text的rotation是角度
            // When AlignmentPoint is absent, the target's existing alignment point is left
            // untouched.
            if (text.AlignmentPoint != null)
                vdText.AlignmentPoint = text.AlignmentPoint.TogPoints(context);
        }
        public static vdText ToVdText(this UIData.Text text, ToVDAssist context, List<InsertInfo> Infos,Boolean isRoot)
        {
            vdText vdText = new vdText();
            // SetUnRegisterDocument and setDocumentDefaults run before Adapt, so every value that
            // Adapt copies overrides those defaults.
            vdText.SetUnRegisterDocument(context.Doc);
            vdText.setDocumentDefaults();
            text.Adapt(vdText, context, Infos,isRoot);
            return vdText;

        }
        public static void Adapt(this vdText vdText, UIData.Text text, FromVDAssist context)
        {
            text.AdaptFrom(vdText, context);
            var m = context.Model;
            m.AddStringExpression(vdText.TextString);
            if (m.StringExpressions.Count == 0)
            {
                text.Content = new UIData.Expression<String>()
                {
                    Content = m.AddStringExpression(vdText.TextString),
                    ResultState = UIData.ExpressionResultState.New,
                    Value = m.AddStringExpression(vdText.TextString),
                };
            }
            // Each string expression whose Content equals the text wrapped in single quotes turns
            // Content into a str(...) reference to that expression's Name. When several
            // expressions match, the last one wins.
            for (int i = 0; i < m.StringExpressions.Count; i++)
            {
                if (m.StringExpressions[i].Content == "'" + vdText.TextString + "'")
                {
                    text.Content = new UIData.Expression<String>()
                    {
                        Content = "str(" + m.StringExpressions[i].Name + ")",
                        ResultState = UIData.ExpressionResultState.New,
                        Value = m.AddStringExpression(vdText.TextString),
                    };
                }
            }
            // Styles are looked up by upper-cased name in vdTextStyleDict, so names that differ
            // only in case share one entry. A name not found in the dictionary is converted
            // afresh.
            if (context.vdTextStyleDict.ContainsKey(vdText.Style.Name.ToUpper()))
            {
                text.Style = context.vdTextStyleDict[vdText.Style.Name.ToUpper()];
            }
            else
            {
                text.Style = vdText.Style.ToTextStyle();
            }
            text.Height = new UIData.Expression<double>()
            {
                Content = (vdText.Height * context.scaleHeight).ToString(),
                ResultState = UIData.ExpressionResultState.New,
                Value = vdText.Height * context.scaleHeight
            };
            text.WidthFactor = vdText.WidthFactor.ToExpression();
            // Converts radians back to degrees, the inverse of the step in Adapt.
            text.Rotation = new UIData.Expression<double>()
            {
                Content = (vdText.Rotation * 180 / Math.PI).ToString(),
                ResultState = UIData.ExpressionResultState.New,
                Value = vdText.Rotation * 180 / Math.PI
            };
            text.VerticalAlignment = vdText.VerJustify.ToVerAlignment();
            text.HorizontalAlignment = vdText.HorJustify.ToHorAlignment();
            // The insertion point is registered through the model's AddPoint with
            // context.scalePoint, rather than converted with ToPoint.
            text.InsertionPoint = m.AddPoint(vdText.InsertionPoint, context.scalePoint);
        }
        public static UIData.Text ToText(this vdText vdText, FromVDAssist context)
        {
            UIData.Text text = new UIData.Text();
            vdText.Adapt(text, context);
            return text;
        }

    }

}
