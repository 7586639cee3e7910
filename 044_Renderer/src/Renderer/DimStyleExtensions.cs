/*
 * Converts dimension styles both ways between the UI-side UIData.DimStyle and the drawing
 * library's vdDimstyle, and builds the arrow block those styles point at. There are two paths
 * toward vd. One is a fixed preset whose sizes are multiplied by a paper scale; the other copies a
 * UI style field by field. Both call AddBlock, so each conversion toward vd also inserts a new
 * block into the target document. The reverse path copies a vd style back into a UIData.DimStyle.
 * Each To... method only allocates the target object and hands it to the matching Adapt overload,
 * which does the work.
 */
using System;
using UIData;
using MiviTro.Geometry;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;

namespace Renderer
{
    public static class DimStyleExtensions
    {
        /// <summary>
        /// Builds the tick mark used as the dimension arrow: a line from the origin to (5,0) plus a
        /// polyline crossing the origin diagonally from (-2.5,-2.5) to (2.5,2.5). Both figures use
        /// a by-block colour, and the polyline also uses a by-block line weight, so the mark takes
        /// on the style of whatever inserts it. Every call appends another block named CustomBlock
        /// to doc.Blocks.
        /// </summary>
        public static vdBlock AddBlock(vdDocument doc)
        {
            // The helper context only carries the document here and is not kept after the method
            // returns.
            ToVDAssist context = new ToVDAssist();
            context.Doc = doc;
            vdBlock vdBlock = new vdBlock();
            // Each figure is bound to the document without being registered, then given the
            // document defaults; the assignments below override those defaults.
            vdBlock.SetUnRegisterDocument(context.Doc);
            vdBlock.setDocumentDefaults();
            vdBlock.Name = @"CustomBlock";
            gPoint gpOrigin = new gPoint(0, 0);
            vdBlock.Origin = gpOrigin;
            gPoint gPoint1 = new gPoint(-2.5, -2.5, 0);
            gPoint gPoint2 = new gPoint(2.5, 2.5, 0);
            vdPolyline polyline = new vdPolyline();
            polyline.SetUnRegisterDocument(context.Doc);
            polyline.setDocumentDefaults();
            polyline.VertexList.Add(gPoint1);
            polyline.VertexList.Add(gPoint2);
            polyline.LineTypeScale = 1;
            polyline.LineWeight = MiviTro.Professional.Constants.VdConstLineWeight.LineweightByBlock;
            polyline.PenWidth = 2;
            // The same by-block colour instance is assigned to both the polyline and the line.
            vdColor vdcolour = new vdColor(vdColor.ColorType.byBlock);
            polyline.PenColor = vdcolour;
            polyline.TransparencyMethod = vdFigure.TransparencyMethodEnum.OpenGL_Opacity;
            vdLine vdLine = new vdLine();
            vdLine.SetUnRegisterDocument(context.Doc);
            vdLine.setDocumentDefaults();
            vdLine.StartPoint = gpOrigin;
            vdLine.EndPoint = new gPoint(5, 0, 0);
            vdLine.PenColor = vdcolour;
            vdLine.TransparencyMethod = vdFigure.TransparencyMethodEnum.OpenGL_Opacity;
            vdBlock.Entities.AddItem(vdLine);
            vdBlock.Entities.AddItem(polyline);
            context.Doc.Blocks.AddItem(vdBlock);
            return vdBlock;
        }

        /// <summary>
        /// Fills vdDimstyle with a fixed preset and ignores the source style's own values; the
        /// source's Name is overwritten. Every distance is a base value times scalePaper, while
        /// ScaleFactor stays 1. With scalePaper 2 the results are TextDist 2, TextHeight 6,
        /// ExtLineDist1 5, ExtLineDist2 1 and ArrowSize 0.6.
        /// </summary>
        public static void Adapt(this UIData.DimStyle dimstyle, vdDimstyle vdDimstyle, vdDocument doc, ComplexPrimitive model, double scaleModel, double scalePaper)
        {
            // The name encodes both scales using the current culture's number format, e.g.
            // scaleModel 100 and scalePaper 2 give CYNEVIK-100-2. The UI style is renamed as a
            // side effect, so both sides end up with the same name.
            dimstyle.Name = "CYNEVIK-"+scaleModel.ToString()+"-"+scalePaper.ToString();
            vdDimstyle.Name = dimstyle.Name;
            vdDimstyle.TextDist = 1 * scalePaper;
            vdDimstyle.TextHeight = 3 * scalePaper;
            vdDimstyle.ExtLineDist1 = 2.5 * scalePaper;
            vdDimstyle.ExtLineDist2 = 0.5 * scalePaper;
            vdDimstyle.ScaleFactor = 1;
            vdDimstyle.ArrowSize = 0.3 * scalePaper;
            // Takes the first entry of LayerDictRead.TextStyles, so at least one text style must
            // be loaded before this runs.
            vdDimstyle.TextStyle = LayerDictRead.TextStyles[0].ToVdTextstyle();
            vdDimstyle.ArrowBlock = AddBlock(doc);
            // Linear and angular precision are both zero decimals, and both zero-suppression
            // settings are set to Suppress.
            vdDimstyle.DecimalPrecision = 0;
            vdDimstyle.DiameterSymbol = "D";
            vdDimstyle.DimAdec = 0;
            vdDimstyle.DimAunit = MiviTro.Geometry.AUnits.AUnitType.Decimal;
            vdDimstyle.DimaZin = MiviTro.Geometry.AUnits.AZeroSuppression.Suppress;
            vdDimstyle.DimLineColor.ByBlock = true;
            vdDimstyle.DimLunit = MiviTro.Geometry.LUnits.LUnitType.Decimal;
            vdDimstyle.DimTm = 0;
            vdDimstyle.DimTol = false;
            vdDimstyle.DimTp = 0;
            vdDimstyle.DimZin = MiviTro.Geometry.LUnits.LZeroSuppression.Suppress;
            vdDimstyle.ExtLineColor.ByBlock = true;
            vdDimstyle.ExtLineVisible = true;
            vdDimstyle.LineIsInvisible = false;
            vdDimstyle.PostString = "";
            vdDimstyle.RadialSymbol = "R";
            vdDimstyle.TextHorRotation = MiviTro.Professional.Constants.VdConstDimTextHorRot.DIM_ASIS;
            vdDimstyle.TextMovement = MiviTro.Professional.Constants.VdConstDimTextMovement.DimTextMovWithArrowMineLeader;
            vdDimstyle.TextVerJust = MiviTro.Professional.Constants.VdConstDimTextVerJust.DIM_ABOVE_LINE_WITH_LEADER;
        }
        /// <summary>
        /// Allocates a new vdDimstyle and fills it with the scaled preset from the overload above.
        /// </summary>
        public static vdDimstyle ToVdDimstyle(this UIData.DimStyle dimstyle, vdDocument doc, ComplexPrimitive model, double scaleModel, double scalePaper)
        {
            vdDimstyle vdDimstyle = new vdDimstyle();
            dimstyle.Adapt(vdDimstyle, doc, model, scaleModel, scalePaper);
            return vdDimstyle;
        }
        /// <summary>
        /// Copies every UI style field onto the vd style. Colours are written into the vd style's
        /// existing colour objects rather than replaced. Enum fields go through the per-enum
        /// converters, and DecimalPrecision and DimAdec are narrowed by an explicit cast to short.
        /// </summary>
        public static void Adapt(this UIData.DimStyle dimstyle, vdDimstyle vdDimstyle, vdDocument doc)
        {
            vdDimstyle.Name = dimstyle.Name;
            vdDimstyle.TextStyle = dimstyle.TextStyle.ToVdTextstyle();
            dimstyle.TextColor.Adapt(vdDimstyle.TextColor);
            vdDimstyle.TextDist = dimstyle.TextDist;
            vdDimstyle.TextHeight = dimstyle.TextHeight;
            vdDimstyle.ExtLineDist1 = dimstyle.ExtLineDist1;
            vdDimstyle.ExtLineDist2 = dimstyle.ExtLineDist2;
            vdDimstyle.ScaleFactor = dimstyle.ScaleFactor;
            // The arrow never comes from the UI style; a new CustomBlock is built and added to doc
            // on each call.
            vdDimstyle.ArrowBlock = AddBlock(doc);
            vdDimstyle.ArrowSize = dimstyle.ArrowSize;
            vdDimstyle.DecimalPrecision = (short)dimstyle.DecimalPrecision;
            vdDimstyle.DiameterSymbol = dimstyle.DiameterSymbol;
            vdDimstyle.DimAdec = (short)dimstyle.DimAdec;
            vdDimstyle.DimAunit = dimstyle.DimAunit.ToVdDimAunit();
            vdDimstyle.DimaZin = dimstyle.DimaZin.ToVdDimaZin();
            dimstyle.DimLineColor.Adapt(vdDimstyle.DimLineColor);
            vdDimstyle.DimLunit = dimstyle.DimLunit.ToVdDimLunit(); 
            vdDimstyle.DimTm = dimstyle.DimTm;
            vdDimstyle.DimTol = dimstyle.DimTol;
            vdDimstyle.DimTp = dimstyle.DimTp;
            vdDimstyle.DimZin = dimstyle.DimZin.ToVdDimZin();
            dimstyle.ExtLineColor.Adapt(vdDimstyle.ExtLineColor);
            vdDimstyle.ExtLineVisible = dimstyle.ExtLineVisible;
            vdDimstyle.LinearScaleFactor = dimstyle.LinearScaleFactor;
            vdDimstyle.LineIsInvisible = dimstyle.LineIsInvisible;
            vdDimstyle.PostString = dimstyle.PostString;
            vdDimstyle.RadialSymbol = dimstyle.RadialSymbol;
            vdDimstyle.TextHorRotation = dimstyle.TextHorRotation.ToVdTextHorRotation();
            vdDimstyle.TextMovement = dimstyle.TextMovement.ToVdTextMovement();
            vdDimstyle.TextVerJust = dimstyle.TextVerJust.ToVdTextVerJust();
        }
        /// <summary>
        /// Allocates a new vdDimstyle and fills it by straight copy from the UI style.
        /// </summary>
        public static vdDimstyle ToVdDimstyle(this UIData.DimStyle dimstyle, vdDocument doc)
        {
            vdDimstyle vdDimstyle = new vdDimstyle();
            dimstyle.Adapt(vdDimstyle, doc);
            return vdDimstyle;
        }
        /// <summary>
        /// Reverse of the copy above: reads each vd field into the UI style through the inverse
        /// enum converters, and writes colours into the UI style's own colour objects. ArrowBlock
        /// is not read, so converting the result back to vd builds a fresh arrow block.
        /// </summary>
        public static void Adapt(this vdDimstyle vdDimstyle, UIData.DimStyle dimstyle)
        {
            dimstyle.Name = vdDimstyle.Name;  
            dimstyle.TextStyle = vdDimstyle.TextStyle.ToTextStyle();
            vdDimstyle.TextColor.Adapt(dimstyle.TextColor);
            dimstyle.TextHeight = vdDimstyle.TextHeight;
            dimstyle.ExtLineDist1 = vdDimstyle.ExtLineDist1;
            dimstyle.ExtLineDist2 = vdDimstyle.ExtLineDist2;
            dimstyle.ScaleFactor = vdDimstyle.ScaleFactor;
            dimstyle.TextDist = vdDimstyle.TextDist;
            dimstyle.ArrowSize = vdDimstyle.ArrowSize;
            dimstyle.DecimalPrecision = vdDimstyle.DecimalPrecision;
            dimstyle.DiameterSymbol = vdDimstyle.DiameterSymbol;
            dimstyle.DimAdec = vdDimstyle.DimAdec;
            dimstyle.DimAunit = vdDimstyle.DimAunit.ToDimAunit();
            dimstyle.DimaZin = vdDimstyle.DimaZin.ToDimaZin();
            vdDimstyle.DimLineColor.Adapt(dimstyle.DimLineColor);
            dimstyle.DimLunit = vdDimstyle.DimLunit.ToDimLunit();
            dimstyle.DimTm = vdDimstyle.DimTm;
            dimstyle.DimTol = vdDimstyle.DimTol;
            dimstyle.DimTp = vdDimstyle.DimTp;
            dimstyle.DimZin = vdDimstyle.DimZin.ToDimZin();
            vdDimstyle.ExtLineColor.Adapt(dimstyle.ExtLineColor);
            dimstyle.ExtLineVisible = vdDimstyle.ExtLineVisible;
            dimstyle.LinearScaleFactor = vdDimstyle.LinearScaleFactor;
            dimstyle.LineIsInvisible = vdDimstyle.LineIsInvisible;
            dimstyle.PostString = vdDimstyle.PostString;
            dimstyle.RadialSymbol = vdDimstyle.RadialSymbol;
            dimstyle.TextHorRotation = vdDimstyle.TextHorRotation.ToTextHorRotation();
            dimstyle.TextMovement = vdDimstyle.TextMovement.ToTextMovement();
            dimstyle.TextVerJust = vdDimstyle.TextVerJust.ToTextVerJust();
        }
        /// <summary>
        /// Creates a UI style and fills it through the reverse Adapt.
        /// </summary>
        public static UIData.DimStyle ToDimStyle(this vdDimstyle vdDimstyle)
        {
            UIData.DimStyle dimstyle = new UIData.DimStyle();
            vdDimstyle.Adapt(dimstyle);
            return dimstyle;
        }
    }
}
