/*
 * Turns drawing requests, given as plain numbers, strings and lists, into CAD entities (lines,
 * circles, arcs, polylines, text, dimensions, ellipses) in the model space of one shared
 * vdDocument, and also lays out ruled tables and writes text into their cells. Each Draw method
 * builds an entity and passes its points and angles through the block transforms in Infos. It then
 * resolves layer, line type and text style by name against the configuration in
 * UIData.LayerDictRead, maps negative colour numbers to ByLayer or ByBlock, and hands the entity
 * to AddEntityItem, which records handles while OpenHandles is in effect. MakeTable computes the
 * table's line segments into static lists, draws them and a border, and leaves the grid in static
 * fields; GetCellPoint and WriteCell read that grid, so MakeTable must run before them. All state
 * is static, so VdDoc, sPaper and Infos must be set before drawing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MiviTro.Geometry;
using MiviTro.Professional.ActionUtilities;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdSnap;
using System.Collections;

namespace NPyServer
{
    /// <summary>
    /// Every member is static, so the document, the handle list, the block transform list and the
    /// table grid are shared by all callers; two drawing jobs interleaved on this class see each
    /// other's settings.
    /// </summary>
    public static class Drawing
    {
        private static double _test = 5d;//测试
        /// <summary>
        /// Target of every entity, layer, text style and dimension style created here; the drawing
        /// methods use it without checking it, so it must be assigned through VdDoc before any
        /// drawing call.
        /// </summary>
        private static vdDocument _vdDoc = null;
        /// <summary>
        /// While null, added entities are not recorded; after OpenHandles it collects the Handle of
        /// each entity AddEntityItem adds, in the order they were added.
        /// </summary>
        private static List<object> _handles = null;
        /// <summary>
        /// Block transforms applied to every drawn point and angle. Each Draw method walks the list
        /// from its last entry to its first, so the last entry is applied first and each later step
        /// works on coordinates already moved. Null or empty leaves input untouched.
        /// </summary>
        private static List<Info> infos;//块编辑坐标
        /// <summary>
        /// Appears only in the default dimension style name built by DrawDimension, so different
        /// sModel values lead to different generated styles.
        /// </summary>
        public static double sModel;//单位换算
        /// <summary>
        /// Multiplier for the paper-size values of generated dimension styles and for text heights
        /// in Adapt; a configured height of 3.5 with sPaper 100 becomes 350. Left at its default of
        /// 0, those sizes all come out as 0.
        /// </summary>
        public static double sPaper;//单位换算

        //用来存放表格直线点,组内每一项分别为上下两点
        public static List<List<double>> RowLinePiont = new List<List<double>>();//横线
        /// <summary>
        /// Like RowLinePiont, stores segments as consecutive pairs: an even index holds a segment's
        /// start and the next odd index its end, each as an [x, y] list. MakeTable replaces both
        /// lists on every call and GetCellPoint reads them, so they describe the table built last.
        /// </summary>
        public static List<List<double>> ColLinePiont = new List<List<double>>();//竖线
        //表格的行高、列宽
        public static IList<double> RowHeight;
        /// <summary>
        /// RowHeight and ColWidth refer to the very lists passed to MakeTable, after it rounded
        /// their values in place, and give GetCellPoint the row and column sizes of the last table.
        /// </summary>
        public static IList<double> ColWidth;

        /// <summary>
        /// Members take the values 0, 1 and 2 in declaration order, the same numbers WriteCell's
        /// int bAlignment parameter tests.
        /// </summary>
        public enum bAlignment
        {
            Left, Center, Right
        }



        //文字高度
        public static double TextHeight;
        //字体是否加粗
        public static bool isBold;
        //存储指定点最终的线段对应的起点和终点坐标
        public static List<List<double>> LinePionts = new List<List<double>>();//框线相关
        public static double Test
        {
            get { return _test; }
            set { _test = value; }
        }
        //UIData 的线宽按名称对应到 MiviTro 的 (W9 即 0.09mm)
        static VdConstLineWeight ToVdLineWeight(UIData.LineWeight weight)
        {
            // The ByBlock, ByLayer and document-default members map directly; any other UIData
            // weight is converted through its member name rather than its numeric value.
            switch (weight)
            {
                case UIData.LineWeight.ByBlock: return VdConstLineWeight.LineweightByBlock;
                case UIData.LineWeight.ByLayer: return VdConstLineWeight.LineweightByLayer;
                case UIData.LineWeight.LW_DOCUMENTDEFAULT: return VdConstLineWeight.LineWeightDefault;
                // Parses the member name after its first character, so a member named W9 yields 9,
                // which is then cast to VdConstLineWeight; a name whose tail is not all digits
                // makes int.Parse throw a FormatException.
                default: return (VdConstLineWeight)int.Parse(weight.ToString().Substring(1));
            }
        }
        public static vdDocument VdDoc
        {
            get { return _vdDoc; }
            set { _vdDoc = value; }
        }
        public static List<Info> Infos
        {
            get { return infos; }
            set
            {
                infos = value;
            }
        }
        /// <summary>
        /// Returns the field itself, so the list seen here keeps growing as entities are added; it
        /// is null before OpenHandles and after CloseHandles.
        /// </summary>
        public static List<object> Handles
        {
            get { return _handles; }
        }
        /// <summary>
        /// Starts a fresh list, so calling it again drops the previously recorded handles from this
        /// class's view.
        /// </summary>
        public static void OpenHandles()
        {
            _handles = new List<object>();
        }
        /// <summary>
        /// Stops recording; callers that need the handles must read Handles before this call.
        /// </summary>
        public static void CloseHandles()
        {
            _handles = null;
        }
        /// <summary>
        /// Every Draw method ends here: the entity goes into the current document's model entities,
        /// and only when recording is on is its Handle appended, after the add.
        /// </summary>
        private static void AddEntityItem(vdObject value)
        {
            _vdDoc.Model.Entities.AddItem(value);

            if (_handles != null)
            {
                _handles.Add(value.Handle);
            }
        }

        /// <summary>
        /// Sets only the end point, with x1 as its x and x2 as its y; the start point stays as
        /// setDocumentDefaults left it, and no layer, line type, colour or block transform is
        /// applied.
        /// </summary>
        public static void TestLine(double x1, double x2)
        {
            vdLine line = new vdLine();
            line.SetUnRegisterDocument(_vdDoc);
            line.setDocumentDefaults();
            line.EndPoint.x = x1;
            line.EndPoint.y = x2;
            AddEntityItem(line);
        }
        /// <summary>
        /// Resolves a layer name to a document layer and assigns it. layerName may be either a
        /// configured layer's Name or its Mean; a matching Mean is swapped for that entry's Name
        /// before the search.
        /// </summary>
        public static void AddLayer(vdFigure figure, string layerName)
        {
            bool isFindLayer = false;
            int figureLayVdoc = -1;
            // Each call builds a new vdLayer for every configured entry, copying lock, colour
            // index, line type name, weight (through ToVdLineWeight) and frozen state, and passes
            // it to VdDoc.Layers.Add.
            foreach (var item in UIData.LayerDictRead.LayersNew)
            {
                // The comparison uses layerName as already replaced by any earlier entry, so the
                // name can be swapped more than once if one entry's Name equals a later entry's
                // Mean.
                if (layerName == item.Mean)
                {
                    layerName = item.Name;
                }
                vdLayer layer = new vdLayer();
                layer.Name = item.Name;
                layer.Lock = item.Lock;
                layer.PenColor.ColorIndex = item.Color.ColorIndex;

                layer.LineType.Name = item.LineType.Name;
                layer.LineWeight = ToVdLineWeight(item.LineWeight);
                layer.Frozen = item.Frozen;
                VdDoc.Layers.Add(layer);
            }
            // Takes the first layer, in collection order, whose Name equals layerName exactly;
            // string == is case-sensitive.
            for (int i = 0; i < VdDoc.Layers.Count; i++)
            {
                if (layerName == VdDoc.Layers[i].Name)
                {
                    figureLayVdoc = i;
                    isFindLayer = true;
                    break;
                }
            }

            if (isFindLayer)
            {
                figure.Layer = VdDoc.Layers[figureLayVdoc];
            }
            else
            {
                // An unknown name, null included, falls back to the layer at index 0 instead of
                // failing.
                figure.Layer = VdDoc.Layers[0];
            }
        }
        /// <summary>
        /// Unlike AddLayer, adds nothing to the document and has no fallback: an unknown
        /// lineTypeName leaves the figure's line type as it was.
        /// </summary>
        public static void AddLineType(vdFigure figure, string lineTypeName)
        {
            for (int i = 0; i < VdDoc.LineTypes.Count; i++)
            {
                // No break follows a match, so if several line types share the name, the last one
                // in collection order is the one assigned.
                if (lineTypeName == VdDoc.LineTypes[i].Name)
                {
                    figure.LineType = VdDoc.LineTypes[i];
                }

            }
        }
        /// <summary>
        /// Places one line between the two points after the block transforms, with a negative color
        /// meaning ByLayer and lineWeight cast straight to VdConstLineWeight. MakeTable uses it for
        /// every interior table line.
        /// </summary>
        public static void DrawLine(double startPointX, double startPointY,
                    double endPointX, double endPointY, string layerName,
                    string lineTypeName, double lineTypeScale,
                    int lineWeight, int color)
        {
            vdLine line = new vdLine();
            line.SetUnRegisterDocument(_vdDoc);
            line.setDocumentDefaults();
            // Each pass shifts the point by the entry's XDelta/YDelta and rotates it by Ratation
            // degrees counterclockwise about (XCenter, YCenter). Example: point (1, 0), zero
            // delta, centre (0, 0), rotation 90 give yT = 1, xT = 0, so x = cos90·1 − sin90·0 ≈ 0
            // and y = cos90·0 + sin90·1 = 1, i.e. (0, 1).
            if (Infos != null)
            {
                for (int j = Infos.Count; j > 0; j--)
                {
                    double xInsertP = Infos[j - 1].XDelta;  //块相对于块基点的偏移量
                    double yInsertP = Infos[j - 1].YDelta;
                    double rotate = Infos[j - 1].Ratation;     //块旋转角度
                    double xo = Infos[j - 1].XCenter;  //块旋转中心点坐标
                    double yo = Infos[j - 1].YCenter;
                    // Despite the names, yT carries the offset in x and xT the offset in y from
                    // the rotation centre; the formulas below use them in that sense.
                    double yT = startPointX + xInsertP - xo;
                    double xT = startPointY + yInsertP - yo;

                    double yT2 = endPointX + xInsertP - xo;
                    double xT2 = endPointY + yInsertP - yo;

                    // Both end points are rotated with the same entry, and the variables are
                    // overwritten so the next, earlier entry in Infos works on the result.
                    startPointX = Math.Cos(rotate / (180) * Math.PI) * yT - Math.Sin(rotate / (180) * Math.PI) * xT + xo;
                    startPointY = Math.Cos(rotate / (180) * Math.PI) * xT + Math.Sin(rotate / (180) * Math.PI) * yT + yo;

                    endPointX = Math.Cos(rotate / (180) * Math.PI) * yT2 - Math.Sin(rotate / (180) * Math.PI) * xT2 + xo;
                    endPointY = Math.Cos(rotate / (180) * Math.PI) * xT2 + Math.Sin(rotate / (180) * Math.PI) * yT2 + yo;
                }
            }
            line.StartPoint.x = startPointX;
            line.StartPoint.y = startPointY;
            line.EndPoint.x = endPointX;
            line.EndPoint.y = endPointY;
            AddLayer(line, layerName);
            AddLineType(line, lineTypeName);
            line.LineTypeScale = lineTypeScale;
            // A negative color selects ByLayer; zero and above is taken as a colour index cast to
            // short, so values outside the short range wrap in C#'s default unchecked context.
            if (color < 0)
            {
                line.PenColor.ColorFlag = vdColor.ColorType.ByLayer;
            }
            else
            {
                line.PenColor.ColorIndex = (short)color;
            }

            // The int is cast directly, so callers pass VdConstLineWeight's numeric value itself,
            // not a UIData weight.
            line.LineWeight = (VdConstLineWeight)lineWeight;
            AddEntityItem(line);
        }

        /// <summary>
        /// Only the centre is transformed; the radius is used as given, since the transform is a
        /// shift plus rotation with no scaling.
        /// </summary>
        public static void DrawCircle(double centerX, double centerY, double radius,
           string layerName, string lineTypeName, double lineTypeScale, int lineWeight, int color)
        {
            vdCircle circle = new vdCircle();
            circle.SetUnRegisterDocument(_vdDoc);
            circle.setDocumentDefaults();
            if (Infos != null)
            {
                for (int j = Infos.Count; j > 0; j--)
                {
                    double xInsertP = Infos[j - 1].XDelta;  //块相对于块基点的偏移量
                    double yInsertP = Infos[j - 1].YDelta;
                    double rotate = Infos[j - 1].Ratation;     //块旋转角度
                    double xo = Infos[j - 1].XCenter;  //块旋转中心点坐标
                    double yo = Infos[j - 1].YCenter;
                    double yT = centerX + xInsertP - xo;
                    double xT = centerY + yInsertP - yo;
                    centerX = Math.Cos(rotate / (180) * Math.PI) * yT - Math.Sin(rotate / (180) * Math.PI) * xT + xo;
                    centerY = Math.Cos(rotate / (180) * Math.PI) * xT + Math.Sin(rotate / (180) * Math.PI) * yT + yo;
                }
            }
            circle.Center.x = centerX;
            circle.Center.y = centerY;
            circle.Radius = radius;

            AddLayer(circle, layerName);
            AddLineType(circle, lineTypeName);
            circle.LineTypeScale = lineTypeScale;
            circle.LineWeight = (VdConstLineWeight)lineWeight;
            if (color < 0)
            {
                circle.PenColor.ColorFlag = vdColor.ColorType.ByLayer;
            }
            else
            {
                circle.PenColor.ColorIndex = (short)color;
            }
            AddEntityItem(circle);
        }

        /// <summary>
        /// startAngle and endAngle arrive in degrees; the centre is transformed like DrawLine's
        /// points and the angles are turned by the block rotations.
        /// </summary>
        public static void DrawArc(double centerX, double centerY,
             double radius, double startAngle, double endAngle,
            string layerName, string lineTypeName, double lineTypeScale, int lineWeight, int color)
        {
            vdArc arc = new vdArc();
            arc.SetUnRegisterDocument(_vdDoc);
            arc.setDocumentDefaults();
            if (Infos != null)
            {
                for (int j = Infos.Count; j > 0; j--)
                {
                    double xInsertP = Infos[j - 1].XDelta;  //块相对于块基点的偏移量
                    double yInsertP = Infos[j - 1].YDelta;
                    double rotate = Infos[j - 1].Ratation;     //块旋转角度
                    double xo = Infos[j - 1].XCenter;  //块旋转中心点坐标
                    double yo = Infos[j - 1].YCenter;
                    double yT = centerX + xInsertP - xo;
                    double xT = centerY + yInsertP - yo;
                    centerX = Math.Cos(rotate / (180) * Math.PI) * yT - Math.Sin(rotate / (180) * Math.PI) * xT + xo;
                    centerY = Math.Cos(rotate / (180) * Math.PI) * xT + Math.Sin(rotate / (180) * Math.PI) * yT + yo;
                }
            }
            arc.Center.x = centerX;
            arc.Center.y = centerY;
            // Degrees to radians: for example 90 becomes π/2 ≈ 1.5708.
            arc.StartAngle = startAngle * Math.PI / 180;
            arc.EndAngle = endAngle * Math.PI / 180;
            // The second pass over Infos adds every entry's rotation to both angles, so the arc
            // turns along with its centre; start 0° inside a block rotated 30° ends at about
            // 0.5236 rad.
            if (Infos != null)
            {
                for (int j = Infos.Count; j > 0; j--)
                {
                    double rotate = Infos[j - 1].Ratation;     //块旋转角度
                    arc.StartAngle = arc.StartAngle + (rotate * Math.PI / 180);
                    arc.EndAngle = arc.EndAngle + (rotate * Math.PI / 180);
                }
            }
            arc.Radius = radius;
            AddLayer(arc, layerName);
            AddLineType(arc, lineTypeName);
            arc.LineTypeScale = lineTypeScale;
            arc.LineWeight = (VdConstLineWeight)lineWeight;
            if (color < 0)
            {
                arc.PenColor.ColorFlag = vdColor.ColorType.ByLayer;
            }
            else
            {
                arc.PenColor.ColorIndex = (short)color;
            }
            AddEntityItem(arc);
        }
        /// <summary>
        /// vertexes is a flat list with four numbers per vertex, and knots is copied into the
        /// polyline's Knots. flag, splineFlag, fillMode and lineWeight are cast straight to the
        /// library enums, and the fill and pen colour arguments follow the same rule as elsewhere:
        /// negative means ByLayer.
        /// </summary>
        public static void DrawPolyline(IList<double> vertexes, IList<double> knots, double penWidth, int flag, int splineFlag, bool drawBoundary
            , int fillMode, int fillColor, int fillBkColor, string hatchPatternName, double hatchScale, double hatchAngle, string layerName, string lineTypeName
            , double lineTypeScale, int lineWeight, int penColor)
        {
            vdPolyline polyline = new vdPolyline();
            polyline.SetUnRegisterDocument(_vdDoc);
            polyline.setDocumentDefaults();

            polyline.Flag = (VdConstPlineFlag)flag;
            //重新计算各点
            for (int i = 0; i < vertexes.Count; i = i + 4)
            {
                // The transform runs inside the vertex loop on the first two numbers of each
                // group; vertexes.Count must be a multiple of four, since each pass reads up to
                // index i + 3.
                if (Infos != null)
                {
                    for (int j = Infos.Count; j > 0; j--)
                    {
                        double xInsertP = Infos[j - 1].XDelta;  //块相对于块基点的偏移量
                        double yInsertP = Infos[j - 1].YDelta;
                        double rotate = Infos[j - 1].Ratation;     //块旋转角度
                        double xo = Infos[j - 1].XCenter;  //块旋转中心点坐标
                        double yo = Infos[j - 1].YCenter;
                        double yT = vertexes[i] + xInsertP - xo;
                        double xT = vertexes[i + 1] + yInsertP - yo;
                        // The transformed coordinates are written back into the caller's list, so
                        // this call changes it; MakeTable passes the same list as vertexes and
                        // knots, so with Infos set its knots receive the transformed values.
                        vertexes[i] = Math.Cos(rotate / (180) * Math.PI) * yT - Math.Sin(rotate / (180) * Math.PI) * xT + xo;
                        vertexes[i + 1] = Math.Cos(rotate / (180) * Math.PI) * xT + Math.Sin(rotate / (180) * Math.PI) * yT + yo;
                    }
                }

                // The third and fourth numbers of each group go to VertexList.Add unchanged; the
                // block rotation is not applied to them.
                polyline.VertexList.Add(vertexes[i], vertexes[i + 1], vertexes[i + 2], vertexes[i + 3]);
            }
            // Knots are added in list order with no transform of their own.
            foreach (var item in knots)
            {
                double knot = item;
                polyline.Knots.Add((knot));
            }


            polyline.PenWidth = penWidth;
            polyline.SPlineFlag = (VdConstSplineFlag)splineFlag;

            // A new vdHatchProperties replaces the one from setDocumentDefaults, so every polyline
            // gets exactly the fill mode, pattern name, scale, angle and boundary flag passed
            // here.
            polyline.HatchProperties = new vdHatchProperties();
            polyline.HatchProperties.FillMode = (VdConstFill)fillMode;
            polyline.HatchProperties.HatchPattern.Name = hatchPatternName;
            polyline.HatchProperties.HatchScale = hatchScale;
            polyline.HatchProperties.HatchAngle = hatchAngle;
            polyline.HatchProperties.DrawBoundary = drawBoundary;
            // Background and foreground fill colours are decided independently; each negative
            // value becomes ByLayer.
            if (fillBkColor < 0)
            {
                polyline.HatchProperties.FillBkColor.ColorFlag = vdColor.ColorType.ByLayer;
            }
            else
            {
                polyline.HatchProperties.FillBkColor.ColorIndex = (short)fillBkColor;
            }
            if (fillColor < 0)
            {
                polyline.HatchProperties.FillColor.ColorFlag = vdColor.ColorType.ByLayer;
            }
            else
            {
                polyline.HatchProperties.FillColor.ColorIndex = (short)fillColor;
            }
            AddLayer(polyline, layerName);
            AddLineType(polyline, lineTypeName);
            polyline.LineTypeScale = lineTypeScale;
            polyline.LineWeight = (VdConstLineWeight)lineWeight;

            if (penColor < 0)
            {
                polyline.PenColor.ColorFlag = vdColor.ColorType.ByLayer;
            }
            else
            {
                polyline.PenColor.ColorIndex = (short)penColor;
            }
            AddEntityItem(polyline);
        }
        /// <summary>
        /// Both alignment and insertion points go through the block transforms, rotation is taken
        /// in degrees, the text style is resolved by name, and the codes %%130 to %%137 in
        /// textString are replaced according to the resolved style's font file before the string is
        /// stored.
        /// </summary>
        public static void DrawText(double alignmentPointX, double alignmentPointY, double insertionPointX, double insertionPointY,
            double rotation, string textString, string textStyleName, double height, double widthFator, int horJustify, int verJustify,
            string layerName, string lineTypeName, double lineTypeScale, int lineWeight, int color)
        {
            vdText text = new vdText();
            text.SetUnRegisterDocument(_vdDoc);
            text.setDocumentDefaults();
            // Alignment and insertion points get the same shift-and-rotate as DrawLine, each with
            // its own pair of offsets.
            if (Infos != null)
            {
                for (int j = Infos.Count; j > 0; j--)
                {
                    double xInsertP = Infos[j - 1].XDelta;  //块相对于块基点的偏移量
                    double yInsertP = Infos[j - 1].YDelta;
                    double rotate = Infos[j - 1].Ratation;     //块旋转角度
                    double xo = Infos[j - 1].XCenter;  //块旋转中心点坐标
                    double yo = Infos[j - 1].YCenter;
                    double yT1 = alignmentPointX + xInsertP - xo;
                    double xT1 = alignmentPointY + yInsertP - yo;
                    double yT2 = insertionPointX + xInsertP - xo;
                    double xT2 = insertionPointY + yInsertP - yo;

                    alignmentPointX = Math.Cos(rotate / (180) * Math.PI) * yT1 - Math.Sin(rotate / (180) * Math.PI) * xT1 + xo;
                    alignmentPointY = Math.Cos(rotate / (180) * Math.PI) * xT1 + Math.Sin(rotate / (180) * Math.PI) * yT1 + yo;
                    insertionPointX = Math.Cos(rotate / (180) * Math.PI) * yT2 - Math.Sin(rotate / (180) * Math.PI) * xT2 + xo;
                    insertionPointY = Math.Cos(rotate / (180) * Math.PI) * xT2 + Math.Sin(rotate / (180) * Math.PI) * yT2 + yo;
                }
            }
            text.AlignmentPoint.x = alignmentPointX;
            text.AlignmentPoint.y = alignmentPointY;
            text.InsertionPoint.x = insertionPointX;
            text.InsertionPoint.y = insertionPointY;


            // rotation is converted from degrees to radians; the following loop adds each block
            // rotation so the text turns with the block, e.g. rotation 0 inside a block rotated 90
            // gives π/2.
            text.Rotation = rotation * Math.PI / 180;
            if (Infos != null)
            {
                for (int j = Infos.Count; j > 0; j--)
                {
                    double rotate = Infos[j - 1].Ratation;     //块旋转角度
                    text.Rotation = text.Rotation + (rotate * Math.PI / 180);
                }
            }
            var text_1 = string.Empty;
            text_1 = textString;
            // Must run before the font check below, because that check reads text.Style.
            AddTextStyle(text, textStyleName);
            // Only the exact spellings .shx and .SHX in the font file name select the SHX branch;
            // Contains compares case-sensitively.
            if (!text.Style.FontFile.Contains(".shx") && !text.Style.FontFile.Contains(".SHX"))
            {
                // For other fonts each of the eight codes is replaced with one fixed character;
                // any other %% sequence is left in the string as written.
                text_1 = text_1.Replace("%%130", "\ue000");
                text_1 = text_1.Replace("%%131", "\ue001");
                text_1 = text_1.Replace("%%132", "\ue534");
                text_1 = text_1.Replace("%%133", "\ue002");
                text_1 = text_1.Replace("%%134", "\ue535");
                text_1 = text_1.Replace("%%135", "\ue537");
                text_1 = text_1.Replace("%%136", "\ue003");
                text_1 = text_1.Replace("%%137", "\ue536");

            }
            else
            {
                // For SHX fonts the codes map by position to ReinForceLevels, %%130 to index 0 up
                // to %%137 to index 7, so that list needs at least eight entries.
                text_1 = text_1.Replace("%%130", UIData.LayerDictRead.ReinForceLevels[0]);
                text_1 = text_1.Replace("%%131", UIData.LayerDictRead.ReinForceLevels[1]);
                text_1 = text_1.Replace("%%132", UIData.LayerDictRead.ReinForceLevels[2]);
                text_1 = text_1.Replace("%%133", UIData.LayerDictRead.ReinForceLevels[3]);
                text_1 = text_1.Replace("%%134", UIData.LayerDictRead.ReinForceLevels[4]);
                text_1 = text_1.Replace("%%135", UIData.LayerDictRead.ReinForceLevels[5]);
                text_1 = text_1.Replace("%%136", UIData.LayerDictRead.ReinForceLevels[6]);
                text_1 = text_1.Replace("%%137", UIData.LayerDictRead.ReinForceLevels[7]);
            }
            text.TextString = text_1;
            text.Height = height;
            text.WidthFactor = widthFator;
            // horJustify and verJustify are cast straight to the library's justification enums, so
            // callers pass its numeric values.
            text.HorJustify = (VdConstHorJust)horJustify;
            text.VerJustify = (VdConstVerJust)verJustify;
            AddLayer(text, layerName);
            AddLineType(text, lineTypeName);
            text.LineTypeScale = lineTypeScale;
            text.LineWeight = (VdConstLineWeight)lineWeight;
            if (color < 0)
            {
                text.PenColor.ColorFlag = vdColor.ColorType.ByLayer;
            }
            else
            {
                text.PenColor.ColorIndex = (short)color;
            }
            AddEntityItem(text);
        }
        /// <summary>
        /// Resolves a text style by name for a vdText or a vdDimension; for any other figure type
        /// no style is assigned, although the configured styles are still added.
        /// </summary>
        public static void AddTextStyle(vdFigure figure, string textStyleName)
        {
            bool isFindText = false;
            int figureLayVdoc = -1;
            // As in AddLayer, each call builds a new vdTextstyle for every configured style,
            // copying font files, height, width factor, the flag (through ToVdFlag) and the font
            // effects, and adds it to VdDoc.TextStyles.
            foreach (var item in UIData.LayerDictRead.TextStyles)
            {
                vdTextstyle textStyles = new vdTextstyle();

                textStyles.Name = item.Name;
                textStyles.FontFile = item.FontFile;
                textStyles.BigFontFile = item.BigFontFile;
                textStyles.Height = item.Height;
                textStyles.WidthFactor = item.WidthFactor;

                textStyles.Bold = item.Bold;
                textStyles.DrawOutline = item.DrawOutline;
                textStyles.Flag = item.Flag.ToVdFlag();
                textStyles.IsItalic = item.IsItalic;
                textStyles.IsOverLine = item.IsOverLine;
                textStyles.IsStrikeOut = item.IsStrikeOut;
                textStyles.IsUnderLine = item.IsUnderLine;
                textStyles.ObliqueAngle = item.ObliqueAngle;

                VdDoc.TextStyles.Add(textStyles);
            }
            // Takes the first text style, in collection order, whose Name equals textStyleName.
            for (int i = 0; i < VdDoc.TextStyles.Count; i++)
            {
                if (textStyleName == VdDoc.TextStyles[i].Name)
                {
                    figureLayVdoc = i;
                    isFindText = true;
                    break;
                }
            }
            // The found style is assigned through Style on text and through TextStyle on
            // dimensions, the two types' names for the same setting.
            if (isFindText)
            {
                if (figure is vdText)
                {
                    var fg = figure as vdText;
                    fg.Style = VdDoc.TextStyles[figureLayVdoc];
                }
                else if (figure is vdDimension)
                {
                    var fg = figure as vdDimension;
                    fg.TextStyle = VdDoc.TextStyles[figureLayVdoc];
                }
            }
            else
            {
                // An unmatched name falls back to the document's text style at index 0.
                if (figure is vdText)
                {
                    var fg = figure as vdText;
                    fg.Style = VdDoc.TextStyles[0];
                }
                else if (figure is vdDimension)
                {
                    var fg = figure as vdDimension;
                    fg.TextStyle = VdDoc.TextStyles[0];
                }
            }
        }

        /// <summary>
        /// Builds the dimension style DrawDimension uses when no style of the requested name
        /// exists. Sizes are paper values times sPaper: with sPaper 100, TextDist is 100,
        /// TextHeight 300, ExtLineDist1 250, ExtLineDist2 50 and ArrowSize 30, while ScaleFactor
        /// stays 1. The style is added to doc.DimStyles before it is returned.
        /// </summary>
        private static vdDimstyle CreateDimStyle(this vdDocument doc, string name)
        {
            vdDimstyle style = new vdDimstyle();
            style.Name = name;
            style.TextDist = 1d * sPaper;//标注线与尺寸数字的距离
            style.TextHeight = 3d * sPaper;//尺寸数字的高度
            style.ExtLineDist1 = 2.5 * sPaper;//延长线超过标注线的距离
            style.ExtLineDist2 = 0.5 * sPaper;//延长线离开起始点的距离
            style.ScaleFactor = 1;//尺寸整体比例缩放因子
            style.ArrowSize = (0.3) * sPaper;
            // The text style comes from the first configured text style through ToVdTextstyle, so
            // its height is multiplied by sPaper as well.
            style.TextStyle = ToVdTextstyle(UIData.LayerDictRead.TextStyles[0]);

            // Each call creates and adds another arrow block named CustomBlock through AddBlock.
            style.ArrowBlock = AddBlock(doc); 
            style.DecimalPrecision = (short)0;
            style.DiameterSymbol = "D"; ;//直径标注的样式
            style.DimAdec = (short)0;
            style.DimAunit = AUnits.AUnitType.Decimal; ;
            style.DimaZin = AUnits.AZeroSuppression.Suppress0;
            style.DimLineColor.ByBlock = true;
            style.DimLunit = LUnits.LUnitType.Decimal;
            style.DimTm = 0;
            style.DimTol = false;
            style.DimTp = 0;
            style.DimZin = LUnits.LZeroSuppression.SuppressTrailingZeros;
            style.ExtLineColor.ByBlock = true;
            style.ExtLineVisible = true;
            style.LineIsInvisible = false;
            style.PostString = "";
            style.RadialSymbol = "R";
            style.TextHorRotation = VdConstDimTextHorRot.Horizontal;
            style.TextMovement = VdConstDimTextMovement.MoveWithOutLeaderAddLeaderWriteAbove;
            style.TextVerJust = VdConstDimTextVerJust.JustAbove;
            doc.DimStyles.AddItem(style);
            return style;
        }
        /// <summary>
        /// Builds the arrow block for generated dimension styles: a line from the block origin
        /// along +x and a two-point polyline with pen width 2 crossing the origin diagonally, both
        /// coloured ByBlock. The block is added to doc.Blocks and returned.
        /// </summary>
        private static vdBlock AddBlock(vdDocument doc)
        {
            vdBlock block = new vdBlock();
            block.SetUnRegisterDocument(doc);
            block.setDocumentDefaults();
            block.Name = "CustomBlock";
            gPoint blockOrigin = new gPoint(0, 0);//此点会放在块的插入点坐标
            block.Origin = blockOrigin;
            // The polyline runs from (−2.5, −2.5) to (2.5, 2.5), a diagonal of about 7.07 units
            // centred on the origin.
            gPoint p1 = new gPoint(-2.5, -2.5, 0);
            gPoint p2 = new gPoint(2.5, 2.5, 0);
            vdPolyline pl = new vdPolyline();
            pl.SetUnRegisterDocument(doc);
            pl.setDocumentDefaults();
            pl.VertexList.Add(p1);
            pl.VertexList.Add(p2);
            pl.LineTypeScale = 1.0;
            pl.LineWeight = VdConstLineWeight.ByLayer;
            pl.PenWidth = 2;
            // One vdColor instance is assigned to both the polyline and the line.
            vdColor.ColorType color = vdColor.ColorType.ByBlock;
            vdColor c = new vdColor(color);
            pl.PenColor = c;
            pl.TransparencyMethod = default(vdFigure.TransparencyMethodEnum);
            //画直线的类似。
            vdLine line1 = new vdLine();
            line1.SetUnRegisterDocument(doc);
            line1.setDocumentDefaults();
            line1.StartPoint = blockOrigin;
            // The line runs 5 units from the origin along +x, the same as the side of the square
            // the diagonal spans.
            line1.EndPoint = new gPoint(5, 0, 0);
            line1.PenColor = c;
            line1.TransparencyMethod = default(vdFigure.TransparencyMethodEnum);
            block.Entities.AddItem(line1);
            block.Entities.AddItem(pl);
            doc.Blocks.AddItem(block);
            return block;
        }
        /// <summary>
        /// Wraps Adapt so a configured style becomes a new vdTextstyle in one expression; the
        /// result is not added to the document's TextStyles here.
        /// </summary>
        private static vdTextstyle ToVdTextstyle(this UIData.TextStyle textstyle)
        {
            var vdTextStyle = new vdTextstyle();
            textstyle.Adapt(vdTextStyle);
            return vdTextStyle;
        }
        /// <summary>
        /// Fills vdTextstyle from two sources: name, font files, height and width factor come from
        /// the configured style with the same Name, or the first configured style when none
        /// matches, while the bold, outline, flag, italic, line and oblique settings always come
        /// from the passed textstyle.
        /// </summary>
        private static void Adapt(this UIData.TextStyle textstyle, vdTextstyle vdTextstyle)
        {
            bool isFindText = false;
            int figureLayVdoc = -1;
            // Linear search by Name; the first match wins.
            for (int i = 0; i < UIData.LayerDictRead.TextStyles.Count; i++)
            {
                if (textstyle.Name == UIData.LayerDictRead.TextStyles[i].Name)
                {
                    figureLayVdoc = i;
                    isFindText = true;
                    break;
                }
            }
            if (isFindText)
            {
                vdTextstyle.Name = UIData.LayerDictRead.TextStyles[figureLayVdoc].Name;
                vdTextstyle.FontFile = UIData.LayerDictRead.TextStyles[figureLayVdoc].FontFile;
                // The big font file is kept only when the font file name contains lowercase .shx;
                // otherwise it is set to an empty string.
                if (vdTextstyle.FontFile.Contains(".shx"))
                {
                    vdTextstyle.BigFontFile = UIData.LayerDictRead.TextStyles[figureLayVdoc].BigFontFile;
                }
                else
                {
                    vdTextstyle.BigFontFile = "";
                }
                // Height is scaled by sPaper, e.g. 3.5 × 100 = 350.
                vdTextstyle.Height = UIData.LayerDictRead.TextStyles[figureLayVdoc].Height * sPaper;
                vdTextstyle.WidthFactor = UIData.LayerDictRead.TextStyles[figureLayVdoc].WidthFactor;
            }
            else
            {
                // In this fallback the big font file is copied without the .shx test used above.
                vdTextstyle.Name = UIData.LayerDictRead.TextStyles[0].Name;
                vdTextstyle.FontFile = UIData.LayerDictRead.TextStyles[0].FontFile;
                vdTextstyle.BigFontFile = UIData.LayerDictRead.TextStyles[0].BigFontFile;
                vdTextstyle.Height = UIData.LayerDictRead.TextStyles[0].Height * sPaper;
                vdTextstyle.WidthFactor = UIData.LayerDictRead.TextStyles[0].WidthFactor;
            }
            vdTextstyle.Bold = textstyle.Bold;
            vdTextstyle.DrawOutline = textstyle.DrawOutline;
            vdTextstyle.Flag = textstyle.Flag.ToVdFlag();
            vdTextstyle.IsItalic = textstyle.IsItalic;
            vdTextstyle.IsOverLine = textstyle.IsOverLine;
            vdTextstyle.IsStrikeOut = textstyle.IsStrikeOut;
            vdTextstyle.IsUnderLine = textstyle.IsUnderLine;
            vdTextstyle.ObliqueAngle = textstyle.ObliqueAngle;


        }


        /// <summary>
        /// Maps the four named flags explicitly; any other value falls through to a plain numeric
        /// cast.
        /// </summary>
        private static VdConstTextstyleFlag ToVdFlag(this UIData.TextStyleFlag textStyleFlag)
        {
            if (textStyleFlag == UIData.TextStyleFlag.Bold)
            {
                return VdConstTextstyleFlag.HasFlag_Bold;
            }
            else if (textStyleFlag == UIData.TextStyleFlag.BoldItalic)
            {
                return VdConstTextstyleFlag.HasFlag_Italic_Bold;
            }
            else if (textStyleFlag == UIData.TextStyleFlag.Italic)
            {
                return VdConstTextstyleFlag.HasFlag_Italic;
            }
            else if (textStyleFlag == UIData.TextStyleFlag.None)
            {
                return VdConstTextstyleFlag.HasFlag_None;
            }
            // Reached only for values other than Bold, BoldItalic, Italic and None, which keep
            // their number in the library enum.
            return (VdConstTextstyleFlag)textStyleFlag;
        }

        /// <summary>
        /// Resolves or creates the dimension style, transforms the four definition points and the
        /// rotation through Infos, sets colours, distances and text, then adds the dimension.
        /// dimType, dimZin, textMovement, transparencyMethod and lineWeight are cast straight to
        /// library enums, so callers pass its numeric values.
        /// </summary>
        public static void DrawDimension(double scaleFactor, double linearScaleFactor, int decimalPrecision, double arrowSize,
            int transparencyMethod, double measurement, string dimStyleName, string dimText, int dimType, int dimZin, double rotation, int dimLineColor,
            double linePositionX, double linePositionY, double extLineDist1, double extLineDist2, int extLineColor,
            double DefPoint1X, double DefPoint1Y, double DefPoint2X, double DefPoint2Y,
            double DefPoint3X, double DefPoint3Y, double DefPoint4X, double DefPoint4Y, string txetStyleName, double textDist, double textHeight,
            int textMovement, int textColor, bool usingDefaultTextPosition, double textPositionX, double textPositionY,
            string layerName, string lineTypeName, double lineTypeScale, int lineWeight, int penColor)
        {
            vdDimension dimension = new vdDimension();
            dimension.SetUnRegisterDocument(_vdDoc);
            dimension.setDocumentDefaults();

            dimension.ArrowSize = arrowSize;
            // A blank or whitespace-only name is replaced by one built from the current scales,
            // e.g. sModel 1 and sPaper 100 give CYNEVIK-1-100, so each scale pair gets its own
            // generated style.
            if (string.IsNullOrEmpty(dimStyleName.Trim()))
            {
                dimStyleName = $"CYNEVIK-{sModel.ToString()}-{sPaper.ToString()}";
            }              

            // An existing style of that name is reused; only when FindName returns null is a new
            // one built by CreateDimStyle, which adds it to the document so later calls with the
            // same name find it.
            dimension.Style = _vdDoc.DimStyles.FindName(dimStyleName)??CreateDimStyle(_vdDoc,dimStyleName);            
            dimension.DecimalPrecision = (short)decimalPrecision;
            // Same shift-and-rotate as DrawLine, applied with each Infos entry to all four
            // definition points.
            if (Infos != null)
            {
                for (int j = Infos.Count; j > 0; j--)
                {
                    double xInsertP = Infos[j - 1].XDelta;  //块相对于块基点的偏移量
                    double yInsertP = Infos[j - 1].YDelta;
                    double rotate = Infos[j - 1].Ratation;     //块旋转角度
                    double xo = Infos[j - 1].XCenter;  //块旋转中心点坐标
                    double yo = Infos[j - 1].YCenter;
                    double yT1 = DefPoint1X + xInsertP - xo;
                    double xT1 = DefPoint1Y + yInsertP - yo;
                    double yT2 = DefPoint2X + xInsertP - xo;
                    double xT2 = DefPoint2Y + yInsertP - yo;
                    double yT3 = DefPoint3X + xInsertP - xo;
                    double xT3 = DefPoint3Y + yInsertP - yo;
                    double yT4 = DefPoint4X + xInsertP - xo;
                    double xT4 = DefPoint4Y + yInsertP - yo;
                    DefPoint1X = Math.Cos(rotate / (180) * Math.PI) * yT1 - Math.Sin(rotate / (180) * Math.PI) * xT1 + xo;
                    DefPoint1Y = Math.Cos(rotate / (180) * Math.PI) * xT1 + Math.Sin(rotate / (180) * Math.PI) * yT1 + yo;
                    DefPoint2X = Math.Cos(rotate / (180) * Math.PI) * yT2 - Math.Sin(rotate / (180) * Math.PI) * xT2 + xo;
                    DefPoint2Y = Math.Cos(rotate / (180) * Math.PI) * xT2 + Math.Sin(rotate / (180) * Math.PI) * yT2 + yo;
                    DefPoint3X = Math.Cos(rotate / (180) * Math.PI) * yT3 - Math.Sin(rotate / (180) * Math.PI) * xT3 + xo;
                    DefPoint3Y = Math.Cos(rotate / (180) * Math.PI) * xT3 + Math.Sin(rotate / (180) * Math.PI) * yT3 + yo;
                    DefPoint4X = Math.Cos(rotate / (180) * Math.PI) * yT4 - Math.Sin(rotate / (180) * Math.PI) * xT4 + xo;
                    DefPoint4Y = Math.Cos(rotate / (180) * Math.PI) * xT4 + Math.Sin(rotate / (180) * Math.PI) * yT4 + yo;
                }
            }
            dimension.DefPoint1.x = DefPoint1X;
            dimension.DefPoint1.y = DefPoint1Y;
            dimension.DefPoint2.x = DefPoint2X;
            dimension.DefPoint2.y = DefPoint2Y;
            dimension.DefPoint3.x = DefPoint3X;
            dimension.DefPoint3.y = DefPoint3Y;
            dimension.DefPoint4.x = DefPoint4X;
            dimension.DefPoint4.y = DefPoint4Y;
            // For the dimension line and extension line colours a negative value means ByBlock,
            // whereas the pen colour below uses ByLayer for negatives.
            if (dimLineColor < 0)
            {
                dimension.DimLineColor.ColorFlag = vdColor.ColorType.ByBlock;
            }
            else
            {
                dimension.DimLineColor.ColorIndex = (short)dimLineColor;
            }
            dimension.dimType = (VdConstDimType)dimType;

            dimension.DimZin = (LUnits.LZeroSuppression)(dimZin);
            if (extLineColor < 0)
            {
                dimension.ExtLineColor.ColorFlag = vdColor.ColorType.ByBlock;
            }
            else
            {
                dimension.ExtLineColor.ColorIndex = (short)extLineColor;
            }

            dimension.ExtLineDist1 = extLineDist1;
            dimension.ExtLineDist2 = extLineDist2;
            AddLayer(dimension, layerName);
            dimension.LinearScaleFactor = linearScaleFactor;
            // LinePosition is set from the arguments as given; the Infos transform above covers
            // only the four definition points.
            dimension.LinePosition.x = linePositionX;
            dimension.LinePosition.y = linePositionY;
            AddLineType(dimension, lineTypeName);
            dimension.LineTypeScale = lineTypeScale;
            dimension.LineWeight = (VdConstLineWeight)lineWeight;
            dimension.Measurement = measurement;
            if (penColor < 0)
            {
                dimension.PenColor.ColorFlag = vdColor.ColorType.ByLayer;
            }
            else
            {
                dimension.PenColor.ColorIndex = (short)penColor;
            }

            // Degrees in, radians stored, then each block rotation is added, as for text.
            dimension.Rotation = rotation * Math.PI / 180;

            if (Infos != null)
            {
                for (int j = Infos.Count; j > 0; j--)
                {
                    double rotate = Infos[j - 1].Ratation;     //块旋转角度
                    dimension.Rotation = dimension.Rotation + (rotate * Math.PI / 180);
                }
            }
            dimension.ScaleFactor = scaleFactor;
            // A negative textColor sets the colour flag from a fixed number cast to
            // vdColor.ColorType instead of setting a colour index.
            if (textColor < 0)
            {
                dimension.TextColor.ColorFlag = (vdColor.ColorType)197;
            }
            else
            {
                dimension.TextColor.ColorIndex = (short)textColor;
            }

            dimension.TextDist = textDist;
            dimension.TextHeight = textHeight;
            dimension.TextMovement = (VdConstDimTextMovement)textMovement;
            // TextPosition is likewise taken as passed, without the Infos transform.
            dimension.TextPosition.x = textPositionX;
            dimension.TextPosition.y = textPositionY;
            var dimText_1 = dimText;
            // Resolves dimension.TextStyle first, because the font check below reads it.
            AddTextStyle(dimension, txetStyleName);
            // Same code replacement as in DrawText, here applied to dimText and decided by the
            // dimension's text style.
            if (!dimension.TextStyle.FontFile.Contains(".shx") && !dimension.TextStyle.FontFile.Contains(".SHX"))
            {

                dimText_1 = dimText_1.Replace("%%130", "\ue000");
                dimText_1 = dimText_1.Replace("%%131", "\ue001");
                dimText_1 = dimText_1.Replace("%%132", "\ue534");
                dimText_1 = dimText_1.Replace("%%133", "\ue002");
                dimText_1 = dimText_1.Replace("%%134", "\ue535");
                dimText_1 = dimText_1.Replace("%%135", "\ue537");
                dimText_1 = dimText_1.Replace("%%136", "\ue003");
                dimText_1 = dimText_1.Replace("%%137", "\ue536");
            }
            else
            {
                dimText_1 = dimText_1.Replace("%%130", UIData.LayerDictRead.ReinForceLevels[0]);
                dimText_1 = dimText_1.Replace("%%131", UIData.LayerDictRead.ReinForceLevels[1]);
                dimText_1 = dimText_1.Replace("%%132", UIData.LayerDictRead.ReinForceLevels[2]);
                dimText_1 = dimText_1.Replace("%%133", UIData.LayerDictRead.ReinForceLevels[3]);
                dimText_1 = dimText_1.Replace("%%134", UIData.LayerDictRead.ReinForceLevels[4]);
                dimText_1 = dimText_1.Replace("%%135", UIData.LayerDictRead.ReinForceLevels[5]);
                dimText_1 = dimText_1.Replace("%%136", UIData.LayerDictRead.ReinForceLevels[6]);
                dimText_1 = dimText_1.Replace("%%137", UIData.LayerDictRead.ReinForceLevels[7]);
            }
            dimension.dimText = dimText_1;
            dimension.TransparencyMethod = (vdFigure.TransparencyMethodEnum)transparencyMethod;
            dimension.UsingDefaultTextPosition = usingDefaultTextPosition;
            AddEntityItem(dimension);
        }

        /// <summary>
        /// Copies every configured dimension style into VdDoc.DimStyles, then assigns the figure,
        /// used as a vdDimension, each document style whose Name equals dimStyleName.
        /// </summary>
        public static void DimStyle(vdFigure figure, string dimStyleName)
        {
            foreach (var item in UIData.LayerDictRead.DimStyles)
            {
                vdDimstyle vdDimStyle = new vdDimstyle();

                vdDimStyle.Name = item.Name;

                // A configured style without its own text style uses the first configured text
                // style; either way the text style goes through Adapt, so its height is multiplied
                // by sPaper.
                vdDimStyle.TextStyle = ToVdTextstyle(item.TextStyle ?? UIData.LayerDictRead.TextStyles[0]);
                vdDimStyle.TextColor.ColorIndex = item.TextColor.ColorIndex;
                vdDimStyle.TextDist = item.TextDist;
                vdDimStyle.TextHeight = item.TextHeight;
                vdDimStyle.ExtLineDist1 = item.ExtLineDist1;
                vdDimStyle.ExtLineDist2 = item.ExtLineDist2;
                vdDimStyle.ScaleFactor = item.ScaleFactor;
                vdDimStyle.ArrowSize = item.ArrowSize;

                vdDimStyle.DecimalPrecision = Convert.ToInt16(item.DecimalPrecision);
                vdDimStyle.DiameterSymbol = item.DiameterSymbol;
                vdDimStyle.DimAdec = Convert.ToInt16(item.DimAdec);
                vdDimStyle.DimAunit = (AUnits.AUnitType)item.DimAunit;
                vdDimStyle.DimaZin = (AUnits.AZeroSuppression)item.DimaZin;
                vdDimStyle.DimLineColor.ColorIndex = item.DimLineColor.ColorIndex;
                vdDimStyle.DimLunit = (LUnits.LUnitType)(item.DimLunit + 1); // Scientific ... 从 1 起
                vdDimStyle.DimTm = item.DimTm;
                vdDimStyle.DimTol = item.DimTol;
                vdDimStyle.DimTp = item.DimTp;
                // The UIData DimZin value indexes this six-entry table: 0 gives FeetZero, 1
                // BothNo, 2 InchZero, 3 LeadingSuppress, 4 TrailingSuppress and 5 Yes; any other
                // value throws IndexOutOfRangeException.
                vdDimStyle.DimZin = new[] { LUnits.LZeroSuppression.FeetZero, LUnits.LZeroSuppression.BothNo, LUnits.LZeroSuppression.InchZero, LUnits.LZeroSuppression.LeadingSuppress, LUnits.LZeroSuppression.TrailingSuppress, LUnits.LZeroSuppression.Yes }[(int)item.DimZin];
                vdDimStyle.ExtLineColor.ColorIndex = item.ExtLineColor.ColorIndex;
                vdDimStyle.ExtLineVisible = item.ExtLineVisible;
                vdDimStyle.LinearScaleFactor = item.LinearScaleFactor;
                vdDimStyle.LineIsInvisible = item.LineIsInvisible;
                vdDimStyle.PostString = item.PostString;
                vdDimStyle.RadialSymbol = item.RadialSymbol;
                vdDimStyle.TextHorRotation = (VdConstDimTextHorRot)item.TextHorRotation;
                vdDimStyle.TextMovement = (VdConstDimTextMovement)item.TextMovement;
                // Only ABOVE maps to text above the line with a leader; every other vertical
                // alignment becomes centred.
                vdDimStyle.TextVerJust = item.TextVerJust == UIData.VerticalAlignmentDimension.ABOVE ? VdConstDimTextVerJust.DIM_ABOVE_LINE_WITH_LEADER : VdConstDimTextVerJust.DIM_CENTERED;
                VdDoc.DimStyles.AddItem(vdDimStyle);

            }
            // No break, so if the document holds several styles of that name the last one wins; an
            // unmatched name leaves the figure's style unchanged.
            for (int i = 0; i < VdDoc.DimStyles.Count; i++)
            {
                if (dimStyleName == VdDoc.DimStyles[i].Name)
                {
                    var fg = figure as vdDimension;
                    fg.Style = VdDoc.DimStyles[i];
                }
            }
        }
        /// <summary>
        /// Only the centre is shifted and rotated; the angles and axis lengths are handled after
        /// it.
        /// </summary>
        public static void DrawEllipse(double centerX, double centerY,
                double startAngle, double endAngle, double majorAngle,
                double majorLength, double mijorLength, string layerName,
                string lineTypeName, double lineTypeScale, int lineWeight, int penColor)
        {
            vdEllipse ellipse = new vdEllipse();
            ellipse.SetUnRegisterDocument(_vdDoc);
            ellipse.setDocumentDefaults();
            if (Infos != null)
            {
                for (int j = Infos.Count; j > 0; j--)
                {
                    double xInsertP = Infos[j - 1].XDelta;  //块相对于块基点的偏移量
                    double yInsertP = Infos[j - 1].YDelta;
                    double rotate = Infos[j - 1].Ratation;     //块旋转角度
                    double xo = Infos[j - 1].XCenter;  //块旋转中心点坐标
                    double yo = Infos[j - 1].YCenter;
                    double yT = centerX + xInsertP - xo;
                    double xT = centerY + yInsertP - yo;
                    centerX = Math.Cos(rotate / (180) * Math.PI) * yT - Math.Sin(rotate / (180) * Math.PI) * xT + xo;
                    centerY = Math.Cos(rotate / (180) * Math.PI) * xT + Math.Sin(rotate / (180) * Math.PI) * yT + yo;
                }
            }
            ellipse.Center.x = centerX;
            ellipse.Center.y = centerY;
            // startAngle, endAngle and majorAngle are stored without conversion, whereas the block
            // rotations added below are converted from degrees to radians.
            ellipse.StartAngle = startAngle;
            ellipse.EndAngle = endAngle;
            ellipse.MajorAngle = majorAngle;
            // Each block rotation turns the start, end and major-axis angles together, so the
            // ellipse turns with its transformed centre.
            if (Infos != null)
            {
                for (int j = Infos.Count; j > 0; j--)
                {
                    double rotate = Infos[j - 1].Ratation;     //块旋转角度
                    ellipse.StartAngle = ellipse.StartAngle + (rotate * Math.PI / 180);
                    ellipse.EndAngle = ellipse.EndAngle + (rotate * Math.PI / 180);
                    ellipse.MajorAngle = ellipse.MajorAngle + (rotate * Math.PI / 180);
                }
            }
            // majorLength and mijorLength are used as given, since the block transform does not
            // scale.
            ellipse.MajorLength = majorLength;
            ellipse.MinorLength = mijorLength;
            AddLayer(ellipse, layerName);
            AddLineType(ellipse, lineTypeName);
            ellipse.LineTypeScale = lineTypeScale;
            ellipse.LineWeight = (VdConstLineWeight)lineWeight;
            if (penColor < 0)
            {
                ellipse.PenColor.ColorFlag = vdColor.ColorType.ByLayer;
            }
            else
            {
                ellipse.PenColor.ColorIndex = (short)penColor;
            }
            AddEntityItem(ellipse);
        }



        /// <summary>
        /// 以左下角为起点开始建立表格
        /// </summary>
        /// <param name="startPiontX">开始X坐标</param>
        /// <param name="startPointY">开始Y坐标</param>
        /// <param name="rowHeight">列表行高</param>
        /// <param name="colWidth">列表列宽</param>
        /// <param name="startRowCellIndex">开始合并单元行索引组</param>
        /// <param name="endRowCellIndex">结束合并单元行索引组</param>
        /// <param name="startColCellIndex">开始合并单元列索引组</param>
        /// <param name="endColCellIndex">结束合并单元列索引组</param>
        /// <param name="isBold">是否加粗</param>
        /// <param name="layer">图层，默认值为表格</param>
        /// <param name="lineType">线型文字，默认值为ByLayer</param> 
        /// <param name="lineScale">线型比例，默认值为1</param>         
        public static void MakeTable(double startPiontX, double startPointY, IList<double> rowHeight, IList<double> colWidth
            , IList<int> startRowCellIndex, IList<int> endRowCellIndex, IList<int> startColCellIndex, IList<int> endColCellIndex
            , int isBold = 1, string layer = "表格", string lineType = "ByLayer", double lineScale = 1d, double sc2 = 100)
        {
            //给线型一个默认值
            if (lineType == "")
            {
                // An empty line type name becomes ByLayer; null passes through unchanged.
                lineType = "ByLayer";
            }
            //表格行高、表格列宽
            for (int i = 0; i < rowHeight.Count; i++)
            {
                // Heights and widths are rounded to whole numbers in place with Convert.ToInt32,
                // which rounds halves to even: 7.6 becomes 8, 2.5 becomes 2 and 3.5 becomes 4. The
                // caller's lists are changed by this.
                rowHeight[i] = Convert.ToInt32(rowHeight[i]);
            }
            for (int i = 0; i < colWidth.Count; i++)
            {
                colWidth[i] = Convert.ToInt32(colWidth[i]);
            }
            // Fresh lists on each call, so the segment data describes only the table being built.
            RowLinePiont = new List<List<double>>();
            ColLinePiont = new List<List<double>>();
            // Keeping references to the rounded lists lets GetCellPoint work out cell positions
            // later.
            RowHeight = rowHeight;
            ColWidth = colWidth;
            //行数
            int row = rowHeight.Count;
            //列数
            int column = colWidth.Count;
            //表格宽
            double width = 0, height = 0;
            // sxpoint holds one [x, y] point; a new list is created before each point is appended,
            // so no two entries share a list.
            List<double> sxpoint = new List<double>();
            //X
            double x2 = startPiontX, y2 = startPointY;
            // x2/y2 track the current line's origin and x3/y3 where the next visible piece of a
            // line starts. In the row pass x2 stays at startPiontX and y2 drops by one row height
            // per line.
            double x3 = startPiontX, y3 = startPointY;

            // Total height and width give the full length of every vertical and horizontal line.
            foreach (var item in rowHeight) { height += item; }
            foreach (var item in colWidth) { width += item; }

            //控制横线start--------------------
            //第一条横线
            for (int m = 0; m < row; m++)
            {
                bool isSearch = false;
                sxpoint = new List<double>();
                // Pass m = 0 emits the full-width top edge at startPointY. Pass m ≥ 1 handles the
                // line below row m, counting rows from 1, at y2 − rowHeight[m − 1]; y decreases
                // downward from startPointY.
                if (m == 0)
                {
                    sxpoint.Add(x2);
                    sxpoint.Add(y2);
                    RowLinePiont.Add(sxpoint);
                    //画横线长度
                    sxpoint = new List<double>();
                    sxpoint.Add(x2 + width);
                    sxpoint.Add(y2);
                    RowLinePiont.Add(sxpoint);
                }
                //其他行
                else
                {
                    // x3 starts at the left edge and marks where the next visible piece of this
                    // line begins.
                    x3 = startPiontX;
                    y3 = y2 - rowHeight[m - 1];
                    for (int i = 0; i < startRowCellIndex.Count; i++)
                    {
                        // A merge, given with 1-based inclusive row and column indexes, hides this
                        // line when startRow ≤ m < endRow, i.e. when the line lies between two of
                        // its rows. Merged rows 1..2 hide line m = 1 but not m = 2.
                        if (startRowCellIndex[i] <= m && endRowCellIndex[i] > m)
                        {
                            isSearch = true;
                            // x1 becomes the merge's left edge offset, the widths of the columns
                            // before startCol, and x2_1 its right edge offset, the widths of
                            // columns 1..endCol. With widths [10, 20, 30] and columns 2..3 merged:
                            // x1 = 10, x2_1 = 60.
                            double x1 = 0, x2_1 = 0;
                            //计算合并单元开始结束的x坐标
                            for (int j = 0; j < startColCellIndex[i] - 1; j++)
                            {
                                x1 += colWidth[j];
                            }
                            for (int j = 0; j < endColCellIndex[i]; j++)
                            {
                                x2_1 += colWidth[j];
                            }
                            // When the merge begins at the table's left edge (x1 = 0) nothing
                            // visible precedes it, so x3 only jumps past the merge.
                            if (x1 > 0)
                            {
                                // If a piece from x3 to the merge's left edge has length, it is
                                // emitted; x3 then jumps to the merge's right edge. Merges on one
                                // line are cut in the order they are listed.
                                if (x3 != (x1 + startPiontX))
                                {
                                    sxpoint = new List<double>();
                                    sxpoint.Add(x3);
                                    sxpoint.Add(y3);
                                    RowLinePiont.Add(sxpoint);
                                    sxpoint = new List<double>();
                                    sxpoint.Add(x2 + x1);
                                    sxpoint.Add(y3);
                                    RowLinePiont.Add(sxpoint);

                                    x3 = x2 + x2_1;
                                }
                                else
                                {
                                    x3 = x2 + x2_1;
                                }
                            }
                            else
                            {
                                x3 = x2 + x2_1;
                            }

                        }
                    }
                    // No merge touches this line, so it spans the whole width.
                    if (!isSearch)
                    {
                        sxpoint = new List<double>();
                        sxpoint.Add(x2);
                        sxpoint.Add(y2 - rowHeight[m - 1]);
                        RowLinePiont.Add(sxpoint);
                        sxpoint = new List<double>();
                        sxpoint.Add(x2 + width);
                        sxpoint.Add(y2 - rowHeight[m - 1]);
                        RowLinePiont.Add(sxpoint);
                    }
                    else
                    {
                        // Whatever remains from x3 to the right edge is emitted; if the last merge
                        // reaches the right edge, nothing is added. In the example, line m = 1
                        // yields startX..startX + 10, then x3 = startX + 60 leaves no tail.
                        if (x3 < (x2 + width))
                        {
                            sxpoint = new List<double>();
                            sxpoint.Add(x3);
                            sxpoint.Add(y2 - rowHeight[m - 1]);
                            RowLinePiont.Add(sxpoint);
                            sxpoint = new List<double>();
                            sxpoint.Add(x2 + width);
                            sxpoint.Add(y2 - rowHeight[m - 1]);
                            RowLinePiont.Add(sxpoint);
                        }
                    }

                    // Moves down to the line below the next row.
                    y2 -= rowHeight[m - 1];
                }
            }
            //控制横线end--------------------

            x2 = startPiontX;
            y2 = startPointY;
            //最后一条横线
            sxpoint = new List<double>();
            // The bottom edge at startPointY − total height closes RowLinePiont and is always its
            // last pair.
            sxpoint.Add(x2);
            sxpoint.Add(y2 - height);
            RowLinePiont.Add(sxpoint);
            //结束点也可作为竖线的开始点
            sxpoint = new List<double>();
            sxpoint.Add(x2 + width);
            sxpoint.Add(y2 - height);
            RowLinePiont.Add(sxpoint);

            //控制竖线start--------------------
            //第一条竖线
            for (int m = 0; m < column; m++)
            {
                bool isSearch = false;
                sxpoint = new List<double>();
                if (m == 0)
                {
                    // The column pass mirrors the row pass: m = 0 is the full-height left edge at
                    // startPiontX, and for m ≥ 1 the line right of column m, counting from 1, sits
                    // at x2 + colWidth[m − 1], with x2 advancing one column per pass.
                    sxpoint.Add(x2);
                    sxpoint.Add(y2);
                    ColLinePiont.Add(sxpoint);
                    //画竖线长度
                    sxpoint = new List<double>();
                    sxpoint.Add(x2);
                    sxpoint.Add(y2 - height);
                    ColLinePiont.Add(sxpoint);
                }
                //其他列
                else
                {
                    // y3 starts at the top and marks where the next visible piece of this vertical
                    // line begins.
                    y3 = startPointY;
                    x3 = x2 + colWidth[m - 1];
                    for (int i = 0; i < startColCellIndex.Count; i++)
                    {
                        // A merge hides this line when startCol ≤ m < endCol. y1 becomes the
                        // merge's top offset (heights of rows before startRow) and y2_1 its bottom
                        // offset (heights of rows 1..endRow), both measured down from startPointY.
                        if (startColCellIndex[i] <= m && endColCellIndex[i] > m)
                        {
                            isSearch = true;
                            double y1 = 0, y2_1 = 0;
                            for (int j = 0; j < startRowCellIndex[i] - 1; j++)
                            {
                                y1 += rowHeight[j];
                            }
                            for (int j = 0; j < endRowCellIndex[i]; j++)
                            {
                                y2_1 += rowHeight[j];
                            }
                            if (y1 > 0)
                            {
                                // If a piece from y3 down to the merge's top has length, it is
                                // emitted; y3 then jumps below the merge.
                                if (y3 != (y2 - y1))
                                {
                                    sxpoint = new List<double>();
                                    sxpoint.Add(x3);
                                    sxpoint.Add(y3);
                                    ColLinePiont.Add(sxpoint);
                                    sxpoint = new List<double>();
                                    sxpoint.Add(x3);
                                    sxpoint.Add(y2 - y1);
                                    ColLinePiont.Add(sxpoint);
                                    y3 = y2 - y2_1;
                                }
                                else
                                {
                                    y3 = y2 - y2_1;
                                }
                            }
                            else
                            {
                                y3 = y2 - y2_1;
                            }
                        }
                    }
                    // No merge: sxpoint is still the fresh list created at the top of the pass, so
                    // the full-height line's top point goes straight into it.
                    if (!isSearch)
                    {
                        sxpoint.Add(x2 + colWidth[m - 1]);
                        sxpoint.Add(y2);
                        ColLinePiont.Add(sxpoint);
                        sxpoint = new List<double>();
                        sxpoint.Add(x2 + colWidth[m - 1]);
                        sxpoint.Add(y2 - height);
                        ColLinePiont.Add(sxpoint);
                    }
                    else
                    {
                        // Emits the remaining piece from y3 to the bottom edge when the last merge
                        // stops above the bottom.
                        if (y3 > (y2 - height))
                        {
                            sxpoint = new List<double>();
                            sxpoint.Add(x2 + colWidth[m - 1]);
                            sxpoint.Add(y3);
                            ColLinePiont.Add(sxpoint);
                            sxpoint = new List<double>();
                            sxpoint.Add(x2 + colWidth[m - 1]);
                            sxpoint.Add(y2 - height);
                            ColLinePiont.Add(sxpoint);
                        }
                    }
                    // Advances x2 to this column line for the next pass.
                    x2 += colWidth[m - 1];
                }

            }
            x2 = startPiontX;
            y2 = startPointY;
            //最后一条竖线
            sxpoint = new List<double>();
            // The right edge closes ColLinePiont as its last pair.
            sxpoint.Add(x2 + width);
            sxpoint.Add(y2);
            ColLinePiont.Add(sxpoint);
            sxpoint = new List<double>();
            sxpoint.Add(x2 + width);
            sxpoint.Add(y2 - height);
            ColLinePiont.Add(sxpoint);
            //画横线
            for (int i = 2; i < RowLinePiont.Count - 3; i = i + 2)
            {
                // Starts at index 2 and stops before the last pair, so the top and bottom edges
                // are left to the border polyline; interior horizontals get line weight 1 and
                // ByLayer colour.
                DrawLine(RowLinePiont[i][0], RowLinePiont[i][1], RowLinePiont[i + 1][0], RowLinePiont[i + 1][1], layer, lineType, lineScale, 1, -1);
            }
            //控制竖线end--------------------
            // 画竖线
            for (int i = 2; i < ColLinePiont.Count - 3; i = i + 2)
            {
                // Same skipping for verticals: left and right edges are left to the border, and
                // interior verticals use line weight 0.
                DrawLine(ColLinePiont[i][0], ColLinePiont[i][1], ColLinePiont[i + 1][0], ColLinePiont[i + 1][1], layer, lineType, lineScale, 0, -1);
            }
            //框线处理代码，利用的是pline
            //获取左下右上的四个点
            List<double> sxpoint2 = new List<double>();
            // The border takes four corners from RowLinePiont in the order top-edge start,
            // top-edge end, bottom-edge end, bottom-edge start, so the vertices go round the
            // rectangle; the two zeros after each corner fill out the four-number groups
            // DrawPolyline reads.
            sxpoint2.Add(RowLinePiont[0][0]);
            sxpoint2.Add(RowLinePiont[0][1]);
            sxpoint2.Add(0);
            sxpoint2.Add(0);
            sxpoint2.Add(RowLinePiont[1][0]);
            sxpoint2.Add(RowLinePiont[1][1]);
            sxpoint2.Add(0);
            sxpoint2.Add(0);
            sxpoint2.Add(RowLinePiont[RowLinePiont.Count - 1][0]);
            sxpoint2.Add(RowLinePiont[RowLinePiont.Count - 1][1]);
            sxpoint2.Add(0);
            sxpoint2.Add(0);
            sxpoint2.Add(RowLinePiont[RowLinePiont.Count - 2][0]);
            sxpoint2.Add(RowLinePiont[RowLinePiont.Count - 2][1]);
            sxpoint2.Add(0);
            sxpoint2.Add(0);
            //观察表格对应的框线是否需要加粗
            if (isBold == 1)
            {
                // isBold == 1 gives the border a pen width of 0.5 × sc2, i.e. 50 with the default
                // sc2 of 100; any other value draws it with width 0. The same list is passed as
                // vertexes and knots.
                DrawPolyline(sxpoint2, sxpoint2, 0.5 * sc2, 1, 0, true, 0, -1, -1, "", 1.0, 0.0, layer, lineType, 1, 0, -1);
            }
            else
            {
                DrawPolyline(sxpoint2, sxpoint2, 0, 1, 0, true, 0, -1, -1, "", 1.0, 0.0, layer, lineType, 1, 0, -1);
            }


        }

        /// <summary>
        /// 根绝列表情况获取单元格的锚点
        /// </summary>
        /// <param name="row">需要获取的当前单元格的行数</param>
        /// <param name="column">需要获取的当前单元格的列数</param>
        /// <returns>n*3的数组,第一列左下，第二列中心，第三列右上锚点</returns>
        public static List<List<double>> GetCellPoint(int row, int column)
        {
            // Finds, in the last MakeTable grid, the cell containing the given 1-based row and
            // column, following merges, and returns three [x, y] points: the corner with the left
            // x and upper y, the centre, and the corner with the right x and lower y. If any table
            // list is empty the result is empty.
            List<List<double>> poinList = new List<List<double>>();
            List<List<double>> poinList2 = new List<List<double>>();
            List<List<double>> shareList = new List<List<double>>();
            // LinePionts is replaced on each call, and the returned list is that static list
            // itself.
            LinePionts = new List<List<double>>();
            List<double> poin = new List<double>();
            List<double> lb = new List<double>();
            double x0 = 0, y0 = 0;
            double h = 0, w = 0;
            double m;
            foreach (var item in RowHeight)
            {
                m = item;
                h += m;
            }
            double n;
            foreach (var item in ColWidth)
            {
                n = item;
                w += n;
            }
            //先判断是否为 出错列表
            if (RowLinePiont.Count > 0 && ColLinePiont.Count > 0 && RowHeight.Count > 0 && ColWidth.Count > 0)
            {
                //仅检索横线，存储单元格横划的锚点
                for (int i = 0; i < RowLinePiont.Count - 1; i = i + 2)
                {
                    // poinList collects, for each horizontal segment, its start and every column
                    // boundary it reaches: the places where a vertical line can meet it.
                    poin = new List<double>();
                    //每条横线的起点
                    x0 = RowLinePiont[i][0]; y0 = RowLinePiont[i][1];
                    poin.Add(x0);
                    poin.Add(y0);
                    poinList.Add(poin);
                    //通过 找出与线段起点重合的线，确定搜索开始
                    int coloumStarter = 0;
                    // When a segment starts right of the table's left edge, coloumStarter becomes
                    // the column after the boundary it starts on, found by summing widths until
                    // the sum equals x0 exactly.
                    double coloumDistance = RowLinePiont[0][0];
                    //横线起点不是表格的绝对起点时，检索从那一点开始的后续点
                    if (x0 > RowLinePiont[0][0])
                    {
                        for (int j = 0; j < ColWidth.Count; j++)
                        {
                            coloumDistance += ColWidth[j];
                            if (coloumDistance == x0)
                            {
                                //开始的第一个坐标为下个横线段坐标
                                coloumStarter = j + 1;
                                break;//退出查询
                            }
                        }
                    }
                    //从起点起，只要未超出列宽及继续的横线端点数组，都可以再计算
                    for (int j = coloumStarter; j < ColWidth.Count; j++)
                    {
                        // Records each further column boundary up to the segment's end x; a
                        // segment from 0 to 10 with widths [10, 20, 30] yields (0, y) and (10, y)
                        // only.
                        x0 = x0 + ColWidth[j];
                        if (x0 <= RowLinePiont[i + 1][0])
                        {
                            poin = new List<double>();
                            poin.Add(x0);
                            poin.Add(y0);
                            poinList.Add(poin);
                        }
                    }
                }
                //仅检索竖线，存储单元格中竖划的锚点
                for (int i = 0; i < ColLinePiont.Count - 1; i = i + 2)
                {
                    // poinList2 does the same for vertical segments, walking row boundaries
                    // downward from each segment's start.
                    poin = new List<double>();
                    //每条竖线的起点
                    x0 = ColLinePiont[i][0]; y0 = ColLinePiont[i][1];
                    poin.Add(x0);
                    poin.Add(y0);
                    poinList2.Add(poin);
                    //通过 找出与竖线起点重合的线，确定搜索开始
                    int ColStarter = 0;
                    // Row boundaries are counted down from the top edge's y; a segment starting
                    // lower begins after the row boundary equal to its start.
                    double ColDistance = RowLinePiont[0][1];
                    //竖线起点不是表格的绝对起点时，检索从那一点开始的后续点
                    if (y0 < RowLinePiont[0][1])
                    {
                        for (int j = 0; j < RowHeight.Count; j++)
                        {
                            ColDistance = ColDistance - RowHeight[j];
                            if (ColDistance == y0)
                            {
                                //开始的第一个坐标为下个竖线段坐标
                                ColStarter = j + 1;
                                break;//退出查询
                            }
                        }
                    }
                    //从起点起，只要未超出行高及继续的竖线端点数组，都可以再计算
                    for (int j = ColStarter; j < RowHeight.Count; j++)
                    {
                        // Records each row boundary down to the segment's lower end.
                        y0 = y0 - RowHeight[j];
                        if (y0 >= ColLinePiont[i + 1][1])
                        {
                            poin = new List<double>();
                            poin.Add(x0);
                            poin.Add(y0);
                            poinList2.Add(poin);
                        }
                    }
                }
                //横划和竖划点的交汇锚点, 作为搜寻剩余单元格的辅助锚点
                foreach (var i in poinList)
                {
                    // shareList keeps points found in both lists, where a horizontal and a
                    // vertical segment both reach; a point listed twice in either list appears
                    // more than once here.
                    foreach (var j in poinList2)
                    {
                        if (i[0] == j[0] && i[1] == j[1])
                        {
                            poin = new List<double>();
                            poin.Add(i[0]);
                            poin.Add(i[1]);
                            shareList.Add(poin);
                        }
                    }
                }
                //需要首先搜到单元格的指定坐标
                double xTmp = RowLinePiont[0][0];
                double yTmp = RowLinePiont[0][1];
                // The target is reached by adding the first column widths and subtracting the
                // first row heights from the table's first corner, and is also kept in lb. With
                // widths [10, 20, 30], heights [5, 5, 5], start (0, 0), row 2 and column 3 it is
                // (60, −10).
                for (int i = 0; i < column; i++) { xTmp = xTmp + ColWidth[i]; }
                for (int i = 0; i < row; i++) { yTmp = yTmp - RowHeight[i]; }
                lb.Add(xTmp); lb.Add(yTmp);
                //角落判定
                bool IsCornerx = false, IsCornery = false;
                //首先判断是否为右边框，横成功、竖不成功，继续下一列竖线搜寻
                foreach (var i in poinList)
                {
                    // When the target is among the horizontal crossings, IsCornerx becomes true
                    // unless column is neither 1 nor the last column and the target is the start
                    // of some horizontal segment; a target not among them keeps IsCornerx false.
                    if (i[0] == xTmp && i[1] == yTmp)
                    {
                        //因为是表格，是以 n*2的矩阵形式，判别右边框使用
                        if (column < ColWidth.Count && column != 1)
                        {
                            //若该点的变量同时具有横划和竖划的临界点，则不可能是右边框，直接退出循环
                            bool IsPass = false;
                            for (int j = 0; j < RowLinePiont.Count; j = j + 2)
                            {
                                if (RowLinePiont[j][0] == i[0] && RowLinePiont[j][1] == i[1])
                                {
                                    IsCornerx = false;
                                    IsPass = true;
                                }
                            }
                            if (IsPass == true) { break; }
                            IsCornerx = true;
                            break;
                        }
                        else
                        {
                            IsCornerx = true; break;//不可能往下进行
                        }
                    }
                }
                //再判断上边框
                foreach (var i in poinList2)
                {
                    // The same test against the vertical crossings and segment starts sets
                    // IsCornery, using row and the row count.
                    if (i[0] == xTmp && i[1] == yTmp)
                    {
                        //因为是表格，是以 n*2的矩阵形式，判别右边框使用
                        if (row < RowHeight.Count && row != 1)
                        {
                            //若该点的变量同时具有横划和竖划的临界点，则不可能是右边框，直接退出循环
                            bool IsPass = false;
                            for (int j = 0; j < ColLinePiont.Count; j = j + 2)
                            {
                                if (ColLinePiont[j][0] == i[0] && ColLinePiont[j][1] == i[1])
                                {
                                    IsCornery = false;
                                    IsPass = true;
                                }
                            }
                            if (IsPass == true) { break; }
                            IsCornery = true;
                            break;
                        }
                        else
                        {
                            IsCornery = true; break;//不可能往下进行
                        }
                    }
                }
                //横划处理，使用到的下表，从右上开始搜索
                if (IsCornerx == false && IsCornery != false)
                {
                    //主要调节横坐标
                    for (int i = row; i < RowHeight.Count; i++)
                    {
                        // Only IsCornery set: the target steps down one row at a time until it
                        // lands on a point present in both crossing lists.
                        yTmp = yTmp - RowHeight[i];
                        foreach (var j in poinList)
                        {
                            if (j[0] == xTmp && j[1] == yTmp)
                            {
                                foreach (var asd in poinList2)
                                {
                                    if (asd[0] == xTmp && asd[1] == yTmp)
                                    {
                                        IsCornerx = true;
                                        break;
                                    }
                                }
                            }
                            if (IsCornerx == true) { break; }
                        }
                        if (IsCornerx == true) { break; }
                    }
                }
                else if (IsCornery == false && IsCornerx != false)
                {//竖划处理，使用到的下表，从右上开始搜索
                    //主要调节横坐标
                    for (int i = column; i < ColWidth.Count; i++)
                    {
                        // Only IsCornerx set: the target steps right one column at a time until it
                        // lands on a point present in both crossing lists.
                        xTmp = xTmp + ColWidth[i];
                        foreach (var j in poinList2)
                        {
                            if (j[0] == xTmp && j[1] == yTmp)
                            {
                                foreach (var asd in poinList)
                                {
                                    if (asd[0] == xTmp && asd[1] == yTmp)
                                    {
                                        IsCornery = true;
                                        break;
                                    }
                                }
                            }
                            if (IsCornery == true) { break; }
                        }
                        if (IsCornery == true) { break; }
                    }
                }
                else if (IsCornerx == false && IsCornery == false)
                {
                    //横与竖的可调节长度相等时，使用循环判定二合一
                    int count = 0;
                    // Neither flag set: the target steps down a row, then right a column while
                    // columns remain (count tracks extra columns), and stops as soon as a step
                    // lands on a point found in both crossing lists.
                    for (int i = row + count; i < RowHeight.Count; i++)
                    {
                        yTmp = yTmp - RowHeight[i];
                        foreach (var j in poinList2)
                        {
                            if (j[0] == xTmp && j[1] == yTmp)
                            {
                                foreach (var asd in poinList)
                                {
                                    if (asd[0] == xTmp && asd[1] == yTmp)
                                    {
                                        IsCornery = true;
                                        break;
                                    }
                                }
                            }
                            if (IsCornery == true) { break; }
                        }
                        if (IsCornery == true) { break; }
                        else
                        {//判断是否通过,如果该行未通过，首先考虑列数的条件，先判断列数是否已经溢出
                            if (column + count < ColWidth.Count)
                            {
                                xTmp = xTmp + ColWidth[column + count];
                                foreach (var j in poinList)
                                {
                                    if (j[0] == xTmp && j[1] == yTmp)
                                    {
                                        foreach (var asd in poinList2)
                                        {
                                            if (asd[0] == xTmp && asd[1] == yTmp)
                                            {
                                                IsCornerx = true;
                                                break;
                                            }
                                        }
                                    }
                                    if (IsCornerx == true) { break; }
                                }
                                if (IsCornerx == true) { break; }
                                else
                                {
                                    count = count + 1;//这样才可能为下次获取右上角的点提供必要体条件
                                }
                            }
                        }
                    }
                }
                //将筛选完成的辅助线点进行筛选,分离出对应于右上点的横线段和竖线段
                List<List<double>> poinList3 = new List<List<double>>();
                // poinList3 gathers shared points straight above the target on its x, poinList4
                // shared points straight left of it on its y.
                List<List<double>> poinList4 = new List<List<double>>();
                foreach (var i in shareList)
                {
                    if (i[0] == xTmp && i[1] > yTmp)
                    {//必须要在目标分割点的右边,右上锚点的列数
                        poinList3.Add(i);
                    }
                    if (i[1] == yTmp && i[0] < xTmp)
                    {//必须要在目标坐分割点的上面,右上锚点的行数
                        poinList4.Add(i);
                    }
                }
                //若搜索得的对应于右上锚点的行与列数为空，则可能是当前分割点在最上方或最右边，那搜索的时候从他的右或左，开始时候
                if (poinList3.Count == 0)
                {
                    // No shared point above: the target x moves to the next column boundary,
                    // counted from the first shared point's x, until some shared point lies above
                    // it.
                    for (int i = column; i < ColWidth.Count; i++)
                    {
                        // 从shareList取得共享点
                        double xColumn = shareList[0][0];
                        for (int j = 0; j < ColWidth.Count - 1; j++)
                        {
                            xColumn = xColumn + ColWidth[j];
                            if (xColumn == xTmp)
                            {
                                //第多少行距离是多少
                                xTmp = xTmp + ColWidth[j + 1];
                                break;
                            }
                        }
                        //找到该行则退出循环
                        foreach (var j in shareList)
                        {
                            if (j[0] == xTmp && j[1] > yTmp)
                            {
                                poinList3.Add(j);
                            }
                        }
                        //判断是否满足
                        if (poinList3.Count != 0) { break; }
                    }

                }
                if (poinList4.Count == 0)
                {
                    // Likewise, with no shared point to its left the target y moves down a row,
                    // counted from the first shared point's y, until one lies to its left.
                    for (int i = row; i < RowHeight.Count; i++)
                    {
                        if (poinList4.Count > 0) { break; }
                        // 从shareList取得共享点
                        double yRow = shareList[0][1];
                        for (int j = 0; j < RowHeight.Count - 1; j++)
                        {
                            yRow = yRow - RowHeight[j];
                            if (yRow == yTmp)
                            {
                                //第多少行距离是多少
                                yTmp = yTmp - RowHeight[j + 1];
                                break;
                            }
                        }
                        //找到该行则退出循环
                        foreach (var j in shareList)
                        {
                            if (j[1] == yTmp && j[0] < xTmp)
                            {
                                poinList4.Add(j);
                            }
                        }
                    }
                }
                //以下是通过找到的两点坐标，返回一条线段。
                //获取左下角点坐标
                double minDistance = double.MaxValue;//正数最大值
                // index defaults to 0, so when no entry passes the tests the list's first entry is
                // taken.
                int index = 0;
                double maxDistance = double.MinValue;//负数的最小值
                //最终：筛选出距离当前单元格最近的那个点
                for (int i = 0; i < poinList3.Count; i++)
                {
                    // Picks the shared point above the target closest in y, limited to points at
                    // or right of lb and above it. In the example the candidates are (60, 0) and
                    // (60, −5), and (60, −5) wins.
                    if (poinList3[i][0] == xTmp && poinList3[i][1] > yTmp && poinList3[i][0] >= lb[0] && poinList3[i][1] > lb[1] && poinList3[i][1] - yTmp < minDistance)
                    {//判断与给定分割点，有距离的， 且最近的
                        minDistance = poinList3[i][1] - yTmp;
                        index = i;
                    }
                }
                //取出左下角点，正好是当前单元格正上方的x点
                List<double> point1 = poinList3[index];
                index = 0;

                // Picks the point left of the target with the largest |x| − |xTmp|, limited to
                // points left of lb and not above it; for non-negative x that is the nearest one.
                // In the example (0, −10), (10, −10), (30, −10) score −60, −50, −30, so (30, −10)
                // wins.
                for (int i = 0; i < poinList4.Count; i++)
                {
                    if (poinList4[i][1] == yTmp && poinList4[i][0] < xTmp
                        && poinList4[i][0] < lb[0] && poinList4[i][1] <= lb[1] && Math.Abs(poinList4[i][0]) - Math.Abs(xTmp) > maxDistance)
                    {
                        maxDistance = Math.Abs(poinList4[i][0]) - Math.Abs(xTmp);
                        index = i;
                    }
                }
                //取出右上角点，正好是当前单元格左边的Y点
                List<double> point2 = poinList4[index];

                // The cell centre is the midpoint of the two chosen points, (45, −7.5) in the
                // example.
                List<double> point3 = new List<double>();
                point3.Add((point2[0] + point1[0]) / 2);
                point3.Add((point1[1] + point2[1]) / 2);

                // Output order is (left x, upper y), centre, (right x, lower y); the example
                // returns (30, −5), (45, −7.5), (60, −10), the cell of row 2, column 3.
                poin = new List<double>();
                poin.Add(point2[0]);
                poin.Add(point1[1]);
                LinePionts.Add(poin);
                LinePionts.Add(point3);
                poin = new List<double>();
                poin.Add(point1[0]);
                poin.Add(point2[1]);
                LinePionts.Add(poin);
                //**给出了通过分割的坐标计算出的当前单元格的矩形左下点，横成格的点和右上点。
            }
            // When a table list was empty this is the freshly cleared, empty list.
            return LinePionts;
        }

        /// <summary>
        /// 在表格中写文字
        /// </summary>
        /// <param name="row">行数</param>
        /// <param name="column">列数</param>
        /// <param name="text">要写入的内容</param>
        /// <param name="textStyle">字体样式</param>
        /// <param name="bAlignment">单元格内的位置，例如0是左下，1是中间，2是右上</param>
        /// <param name="textHeight">文字大小</param>
        /// <param name="layer">图层</param>
        /// <param name="lineTypeScale">线型比例</param>
        public static void WriteCell(int row, int column, string text, string textStyle, double rotation, int bAlignment, double textHeight, double widthFator, int horJustify, int verJustify, string layer, double lineTypeScale)
        {
            //获取单元格的位置
            List<List<double>> pointList = GetCellPoint(row, column);
            //约定：
            if (bAlignment == 0)
            {
                // bAlignment 0 uses the first returned point, 1 the centre, any other value the
                // last. The point becomes the insertion point, with alignment point (0, 0), line
                // type SOLID, weight 0 and ByLayer colour; DrawText then applies the Infos
                // transforms, which the stored grid does not contain.
                DrawText(0, 0, pointList[0][0], pointList[0][1], rotation, text, textStyle, textHeight, widthFator, horJustify, verJustify, layer, "SOLID", lineTypeScale, 0, -1);
            }
            else if (bAlignment == 1)
            {
                DrawText(0, 0, pointList[1][0], pointList[1][1], rotation, text, textStyle, textHeight, widthFator, horJustify, verJustify, layer, "SOLID", lineTypeScale, 0, -1);

            }
            else
            {
                DrawText(0, 0, pointList[2][0], pointList[2][1], rotation, text, textStyle, textHeight, widthFator, horJustify, verJustify, layer, "SOLID", lineTypeScale, 0, -1);

            }
        }
    }
}
