/*
 * Rebuilds the figures of a ComplexPrimitive from a flat string array, reading it in one pass with
 * an integer cursor. ConvertFigure1 reads a figure count. For each figure it reads a number, a
 * name and a type tag, and the tag's case reads that type's fields through the ConvertInsert*,
 * Convert* and Convert*1 helpers. Each helper takes the cursor and returns it moved past what it
 * consumed, so the calls must stay in exactly the order the tokens were written. Optional objects
 * sit behind a marker token where "!NULL" means data follows, and the number at index 1 of the
 * array, parsed as a double, selects between layouts. Nested primitives are read by calling
 * ConvertFigure1 again on the same array and cursor, points are shared by name with the
 * primitive's Points list, and the returned cursor lets the caller go on after the figures.
 */
using System.Linq;
using UIData;
using CommonT;
using System;
using System.Data.SQLite;
using Analysis;
namespace SQL
{
    public static partial class OpenSQLite
    {
        #region 读图元数据
        /// <summary>
        /// Extension method that reads figures starting at stringEmp[count], appends them to
        /// readString.Figures without clearing it first, and returns the index of the first token
        /// after them. An index past the array end raises IndexOutOfRangeException, and a malformed
        /// number or boolean raises FormatException from Convert; figures finished before the
        /// failure stay added, and the one being read is not.
        /// </summary>
        public static int ConvertFigure1(this ComplexPrimitive readString, string[] stringEmp, int count)
        {
            // Lookup of the primitive's own points by Name, used below to swap freshly parsed
            // points for the existing objects. ToDictionary throws ArgumentException if two points
            // share a name and also fails on a null name, so names must be unique and non-null
            // before this runs.
            var PointsDictionary = readString.Points.ToDictionary(item => item.Name);
            // The first token is the number of figures. With "0" the loop is skipped and the
            // method returns the cursor one past where it started.
            var count1 = Convert.ToInt32(stringEmp[count]);
            count++;
            for (int i = 0; i < count1; i++)
            {
                // Each figure is laid out as number, name, type tag, type-specific fields, and
                // then the common trailer of view content, view value and note.
                Figure ff = new Figure();
                // The figure number is parsed as an int, and the name token is taken as-is.
                ff.Number = Convert.ToInt32(stringEmp[count]);
                count++;
                ff.Name = stringEmp[count];
                count++;
                // The tag token picks the primitive type, and each case first steps the cursor
                // past the tag before reading its own fields.
                switch (stringEmp[count])
                {
                    case "直线":
                        {
                            count++;
                            var line = new Line();
                            // Line tokens come in the order end point, layer, line type, line-type
                            // scale, line weight, start point, view. End is read before Start, so
                            // swapping these calls would exchange the two ends.
                            count = ConvertInsertPoint(line.End, stringEmp, count);
                            // The point is parsed in full even when it will be replaced, because
                            // its tokens must be consumed to keep the cursor aligned; only its
                            // name decides the swap. After the swap, the line and the matching
                            // Points entry are the same object, so changing one changes the other.
                            if (PointsDictionary.ContainsKey(line.End.Name))
                            {
                                line.End = PointsDictionary[line.End.Name]; //直线起点是子图元时会变成子图元的引用
                            }
                            count = ConvertInsertLayer(line.Layer, stringEmp, count);
                            // TempLayer keeps a copy of the layer name that was just read.
                            line.TempLayer = line.Layer.Name;
                            count = ConvertInsertLineType(line.LineType, stringEmp, count);
                            count = ConvertInsertDouble1(line.LineTypeScale, stringEmp, count);
                            // Line weight is a single token converted by ConvertLineWeight. The
                            // cursor is therefore stepped by hand here, unlike the ConvertInsert
                            // helpers, which return the new position.
                            line.LineWeight = ConvertLineWeight(stringEmp[count]);
                            count++;
                            count = ConvertInsertPoint(line.Start, stringEmp, count);
                            if (PointsDictionary.ContainsKey(line.Start.Name))
                            {
                                line.Start = PointsDictionary[line.Start.Name]; //直线起点是子图元时会变成子图元的引用
                            }
                            // View is the last token of the line's own data, and the common
                            // trailer follows it.
                            count = ConvertInsertDouble1(line.View, stringEmp, count);
                            ff.Primitive = line;
                        }
                        break;
                    case "圆":
                        {
                            count++;
                            var circle = new Circle();
                            // Circle order is center, layer, line type, optional hatch, line-type
                            // scale, line weight, radius, view.
                            count = ConvertInsertPoint(circle.Center, stringEmp, count);
                            if (PointsDictionary.ContainsKey(circle.Center.Name))
                            {
                                circle.Center = PointsDictionary[circle.Center.Name]; //直线起点是子图元时会变成子图元的引用
                            }
                            count = ConvertInsertLayer(circle.Layer, stringEmp, count);
                            circle.TempLayer = circle.Layer.Name;
                            count = ConvertInsertLineType(circle.LineType, stringEmp, count);
                            // The marker sense is inverted from what the text suggests: "!NULL"
                            // means the hatch is present and its sub-tokens follow. Any other
                            // token means there is no hatch, and it occupies exactly one position
                            // (see the else branch below).
                            if (stringEmp[count] == "!NULL")
                            {
                                count++;
                                circle.HantchPropertise = new UIData.Hatch();
                                // The hatch header is a chain of markers that only shapes the
                                // object; block, pattern, pattern lines and origin are created
                                // empty here. Example: the tokens "!NULL", "!NULL", "!NULL",
                                // "!NULL", "2", "!NULL" give a hatch with a block, a pattern
                                // holding two blank pattern lines, and an origin, and consume six
                                // tokens. A single non-marker token in the first position gives no
                                // hatch and consumes one.
                                if (stringEmp[count] == "!NULL")
                                {
                                    count++;
                                    circle.HantchPropertise.HatchBlock = new Block();
                                    circle.HantchPropertise.HatchBlock.Origin = new UIData.PointEntry();
                                }
                                else
                                {
                                    circle.HantchPropertise.HatchBlock = null;
                                    count++;
                                }
                                if (stringEmp[count] == "!NULL")
                                {
                                    count++;
                                    circle.HantchPropertise.HatchPattern = new HatchPattern();
                                    if (stringEmp[count] == "!NULL")
                                    {
                                        count++;
                                        // This is the count of pattern lines. The loop adds that
                                        // many blank lines without reading any tokens for them, so
                                        // only the count itself is consumed.
                                        var lllcount = Convert.ToInt32(stringEmp[count]);
                                        count++;
                                        for (int l = 0; l < lllcount; l++)
                                        {
                                            var grPatternLine = new grPatternLine();
                                            grPatternLine.Offset = new UIData.PointEntry();
                                            grPatternLine.Origin = new UIData.PointEntry();
                                            circle.HantchPropertise.HatchPattern.grPatternLines.Add(grPatternLine);
                                        }
                                    }
                                    else
                                    {
                                        circle.HantchPropertise.HatchPattern.grPatternLines = null;
                                        count++;
                                    }
                                }
                                else
                                {
                                    circle.HantchPropertise.HatchPattern = null;
                                    count++;
                                }
                                if (stringEmp[count] == "!NULL")
                                {
                                    count++;
                                    circle.HantchPropertise.HatchOrigin = new UIData.PointEntry();  //一起的
                                }
                                else
                                {
                                    circle.HantchPropertise.HatchOrigin = null;
                                    count++;
                                }

                                // More hatch data follows only when the number at index 1 is
                                // greater than 3. In that case the skeleton built above is passed
                                // with the cursor to ConvertInsertHantchPropertise, which
                                // continues reading from there. For 3 or less, no further hatch
                                // tokens are read and the hatch keeps its freshly created parts.
                                if (Convert.ToDouble(stringEmp[1]) > 3)
                                {
                                    count = ConvertInsertHantchPropertise(readString, circle.HantchPropertise, stringEmp, count);
                                }
                            }
                            else
                            {
                                // The absent-hatch token is skipped, and its value is not checked.
                                circle.HantchPropertise = null;
                                count++;
                            }
                            // Unlike a line, a circle's line-type scale comes after the hatch
                            // section, so the hatch must be fully consumed before this read.
                            count = ConvertInsertDouble1(circle.LineTypeScale, stringEmp, count);
                            circle.LineWeight = ConvertLineWeight(stringEmp[count]);
                            count++;
                            count = ConvertInsertDouble1(circle.Radius, stringEmp, count);
                            count = ConvertInsertDouble1(circle.View, stringEmp, count);
                            ff.Primitive = circle;
                        }
                        break;
                    case "圆弧":
                        {
                            count++;
                            Arc arc = new Arc();
                            // Arc order is center, layer, line type, end angle, optional hatch,
                            // line weight, radius, start angle, view. This layout has no line-type
                            // scale token for an arc.
                            count = ConvertInsertPoint(arc.Center, stringEmp, count);
                            if (PointsDictionary.ContainsKey(arc.Center.Name))
                            {
                                arc.Center = PointsDictionary[arc.Center.Name]; //直线起点是子图元时会变成子图元的引用
                            }
                            count = ConvertInsertLayer(arc.Layer, stringEmp, count);
                            arc.TempLayer = arc.Layer.Name;
                            count = ConvertInsertLineType(arc.LineType, stringEmp, count);
                            count = ConvertInsertDouble1(arc.EndAngle, stringEmp, count);
                            // The hatch section has the same marker layout as the circle's,
                            // including the index-1 check before ConvertInsertHantchPropertise.
                            if (stringEmp[count] == "!NULL")
                            {
                                count++;
                                arc.HantchPropertise = new Hatch();
                                if (stringEmp[count] == "!NULL")
                                {
                                    count++;
                                    arc.HantchPropertise.HatchBlock = new Block();
                                    arc.HantchPropertise.HatchBlock.Origin = new UIData.PointEntry();
                                }
                                else
                                {
                                    arc.HantchPropertise.HatchBlock = null;
                                    count++;
                                }
                                if (stringEmp[count] == "!NULL")
                                {
                                    count++;
                                    arc.HantchPropertise.HatchPattern = new HatchPattern();
                                    if (stringEmp[count] == "!NULL")
                                    {
                                        count++;
                                        var lllcount = Convert.ToInt32(stringEmp[count]);
                                        count++;
                                        for (int l = 0; l < lllcount; l++)
                                        {
                                            var grPatternLine = new grPatternLine();
                                            grPatternLine.Offset = new UIData.PointEntry();
                                            grPatternLine.Origin = new UIData.PointEntry();
                                            arc.HantchPropertise.HatchPattern.grPatternLines.Add(grPatternLine);
                                        }
                                    }
                                    else
                                    {
                                        arc.HantchPropertise.HatchPattern.grPatternLines = null;
                                        count++;
                                    }
                                }
                                else
                                {
                                    arc.HantchPropertise.HatchPattern = null;
                                    count++;
                                }
                                if (stringEmp[count] == "!NULL")
                                {
                                    count++;
                                    arc.HantchPropertise.HatchOrigin = new UIData.PointEntry();  //一起的
                                }
                                else
                                {
                                    arc.HantchPropertise.HatchOrigin = null;
                                    count++;
                                }

                                if (Convert.ToDouble(stringEmp[1]) > 3)
                                {
                                    count = ConvertInsertHantchPropertise(readString, arc.HantchPropertise, stringEmp, count);
                                }
                            }
                            else
                            {
                                arc.HantchPropertise = null;
                                count++;
                            }
                            // Line weight follows the hatch section directly, with no line-type
                            // scale in between.
                            arc.LineWeight = ConvertLineWeight(stringEmp[count]);
                            count++;
                            count = ConvertInsertDouble1(arc.Radius, stringEmp, count);
                            count = ConvertInsertDouble1(arc.StartAngle, stringEmp, count);
                            count = ConvertInsertDouble1(arc.View, stringEmp, count);
                            ff.Primitive = arc;
                        }
                        break;
                    case "多段线":
                        {
                            count++;
                            Polyline polyline = new Polyline();
                            // Shared hatch patterns are looked up by name later in this case.
                            // ToDictionary throws if two patterns share a name, and the dictionary
                            // is rebuilt for every polyline figure read.
                            var HatchPatternDictionary = readString.HatchPatterns.ToDictionary(item => item.Name);
                            // Polyline order is: optional hatch (same layout as the circle's),
                            // closed flag, optional knots, layer, line type, line-type scale, pen
                            // width, spline flag, optional vertices, view. When the number at
                            // index 1 is above 3, a fill section follows.
                            if (stringEmp[count] == "!NULL")
                            {
                                count++;
                                polyline.HantchPropertise = new Hatch();
                                if (stringEmp[count] == "!NULL")
                                {
                                    count++;
                                    polyline.HantchPropertise.HatchBlock = new Block();
                                    polyline.HantchPropertise.HatchBlock.Origin = new UIData.PointEntry();
                                }
                                else
                                {
                                    polyline.HantchPropertise.HatchBlock = null;
                                    count++;
                                }
                                if (stringEmp[count] == "!NULL")
                                {
                                    count++;
                                    polyline.HantchPropertise.HatchPattern = new HatchPattern();
                                    if (stringEmp[count] == "!NULL")
                                    {
                                        count++;
                                        var lllcount = Convert.ToInt32(stringEmp[count]);
                                        count++;
                                        for (int l = 0; l < lllcount; l++)
                                        {
                                            var grPatternLine = new grPatternLine();
                                            grPatternLine.Offset = new UIData.PointEntry();
                                            grPatternLine.Origin = new UIData.PointEntry();
                                            polyline.HantchPropertise.HatchPattern.grPatternLines.Add(grPatternLine);
                                        }
                                    }
                                    else
                                    {
                                        polyline.HantchPropertise.HatchPattern.grPatternLines = null;
                                        count++;
                                    }
                                }
                                else
                                {
                                    polyline.HantchPropertise.HatchPattern = null;
                                    count++;
                                }
                                if (stringEmp[count] == "!NULL")
                                {
                                    count++;
                                    polyline.HantchPropertise.HatchOrigin = new UIData.PointEntry();  //一起的
                                }
                                else
                                {
                                    polyline.HantchPropertise.HatchOrigin = null;
                                    count++;
                                }

                                if (Convert.ToDouble(stringEmp[1]) > 3)
                                {
                                    count = ConvertInsertHantchPropertise(readString, polyline.HantchPropertise, stringEmp, count);
                                }
                            }
                            else
                            {
                                polyline.HantchPropertise = null;
                                count++;
                            }
                            // Convert.ToBoolean accepts "True" or "False" in any letter case and
                            // throws FormatException on anything else.
                            polyline.IsClosed = Convert.ToBoolean(stringEmp[count]);
                            count++;
                            if (stringEmp[count] == "!NULL")
                            {
                                count++;
                                var count0 = Convert.ToInt32(stringEmp[count]);
                                count++;
                                for (int j = 0; j < count0; j++)
                                {
                                    polyline.Knots.Add(Convert.ToDouble(stringEmp[count]));
                                    count++;
                                }
                            }
                            else
                            {
                                // A no-knots slot takes exactly one token, and Knots becomes null.
                                polyline.Knots = null;
                                count++;
                            }
                            count = ConvertInsertLayer(polyline.Layer, stringEmp, count);
                            polyline.TempLayer = polyline.Layer.Name;
                            count = ConvertInsertLineType(polyline.LineType, stringEmp, count);
                            count = ConvertInsertDouble1(polyline.LineTypeScale, stringEmp, count);
                            count = ConvertInsertDouble1(polyline.PenWidth, stringEmp, count);
                            // The spline flag is one token converted by ConvertConstSplineFlag,
                            // with the cursor stepped by hand.
                            polyline.SplineFlag = ConvertConstSplineFlag(stringEmp[count]);
                            count++;
                            // Vertices are stored as a marker, a count, and then for each vertex
                            // its bulge followed by its point.
                            if (stringEmp[count] == "!NULL")
                            {
                                count++;
                                var count0 = Convert.ToInt32(stringEmp[count]);
                                count++;
                                for (int j = 0; j < count0; j++)
                                {
                                    Vertex Vertex = new Vertex();
                                    // The vertex is appended before being filled and then
                                    // addressed as Vertexes[j]. That picks the one just added only
                                    // while the list starts out empty.
                                    polyline.Vertexes.Add(Vertex);
                                    count = ConvertInsertDouble1(polyline.Vertexes[j].Bulge, stringEmp, count);
                                    count = ConvertInsertPoint(polyline.Vertexes[j].Point, stringEmp, count);
                                    // A vertex point whose name matches an existing point becomes
                                    // that shared object, as with the line ends.
                                    if (PointsDictionary.ContainsKey(polyline.Vertexes[j].Point.Name))
                                    {
                                        polyline.Vertexes[j].Point = PointsDictionary[polyline.Vertexes[j].Point.Name]; //直线起点是子图元时会变成子图元的引用
                                    }
                                }
                            }
                            else
                            {
                                polyline.Vertexes = null;
                                count++;
                            }

                            count = ConvertInsertDouble1(polyline.View, stringEmp, count);
                            // The fill section exists only when the number at index 1 is above 3.
                            // For 3 or less, the view token is the polyline's last one and its
                            // fill properties stay as constructed.
                            if (Convert.ToDouble(stringEmp[1]) > 3)
                            {
                                polyline.Fillmode = ConvertConstFill(stringEmp[count]);
                                count++;
                                // When present, the fill pattern is parsed into a new HatchPattern
                                // and renamed from "Default" to "SOLID". If
                                // readString.HatchPatterns holds a pattern of that name, the
                                // parsed object is dropped in favour of the shared one, so edits
                                // through this polyline reach every user of that pattern.
                                if (stringEmp[count] == "!NULL")
                                {

                                    count++;
                                    var hatchPattern = new HatchPattern();
                                    // ConvertInsertHatchPattern1 reads the pattern's fields and
                                    // returns the cursor after them.
                                    count = ConvertInsertHatchPattern1(hatchPattern, stringEmp, count);
                                    polyline.HatchPattern = hatchPattern;
                                    if (polyline.HatchPattern.Name == "Default") polyline.HatchPattern.Name = "SOLID";
                                    if (HatchPatternDictionary.ContainsKey(polyline.HatchPattern.Name))
                                    {
                                        polyline.HatchPattern = HatchPatternDictionary[polyline.HatchPattern.Name];
                                    }
                                }
                                else
                                {
                                    // An absent pattern slot takes one token, and HatchPattern
                                    // becomes null.
                                    count++;
                                    polyline.HatchPattern = null;
                                }
                                // Scale and angle are read before the boundary flag, matching the
                                // write order.
                                count = ConvertInsertDouble1(polyline.HatchScale, stringEmp, count);
                                count = ConvertInsertDouble1(polyline.HatchAngle, stringEmp, count);
                                polyline.DrawBoundary = Convert.ToBoolean(stringEmp[count]);
                                count++;
                                // The background and foreground fill colors each have their own
                                // marker. An absent color takes one token and is set to null.
                                if (stringEmp[count] == "!NULL")
                                {

                                    count++;
                                    count = ConvertInsertColor(polyline.FillBkColor, stringEmp, count);
                                }
                                else
                                {
                                    count++;
                                    polyline.FillBkColor = null;
                                }
                                if (stringEmp[count] == "!NULL")
                                {

                                    count++;
                                    count = ConvertInsertColor(polyline.FillColor, stringEmp, count);
                                }
                                else
                                {
                                    count++;
                                    polyline.FillColor = null;
                                }
                                // IsSelect is the last token of the fill section.
                                polyline.IsSelect = Convert.ToBoolean(stringEmp[count]);
                                count++;
                            }
                            ff.Primitive = polyline;
                        }
                        break;
                    case "文字":
                        {
                            count++;
                            Text text = new Text();
                            // Text order is: horizontal alignment, alignment-point slot, content,
                            // height, insertion point, layer, line type, line-type scale, line
                            // weight, rotation, style, vertical alignment, view, width factor.
                            text.HorizontalAlignment = ConvertHorizontalAlignment(stringEmp[count]);
                            count++;
                            // The alignment-point slot always takes at least one token. For
                            // Aligned or Fit, it is a marker followed, when "!NULL", by the point.
                            // For any other alignment, the single slot token is skipped whatever
                            // it holds, and AlignmentPoint becomes null.
                            if (text.HorizontalAlignment == HorizontalAlignment.Aligned || text.HorizontalAlignment == HorizontalAlignment.Fit)
                            {
                                if (stringEmp[count] == "!NULL")
                                {
                                    count++;
                                    // A new PointEntry is created before parsing, so the point is
                                    // filled into a fresh object and may then be replaced by the
                                    // shared point of the same name.
                                    text.AlignmentPoint = new UIData.PointEntry();
                                    count = ConvertInsertPoint(text.AlignmentPoint, stringEmp, count);
                                    if (PointsDictionary.ContainsKey(text.AlignmentPoint.Name))
                                    {
                                        text.AlignmentPoint = PointsDictionary[text.AlignmentPoint.Name]; //直线起点是子图元时会变成子图元的引用
                                    }
                                }
                                else
                                {
                                    text.AlignmentPoint = null;
                                    count++;
                                }


                            }
                            else
                            {
                                text.AlignmentPoint = null;
                                count++;
                            }

                            // The content string is read through ConvertInsertString1, which
                            // returns the cursor past it.
                            count = ConvertInsertString1(text.Content, stringEmp, count);
                            count = ConvertInsertDouble1(text.Height, stringEmp, count);
                            count = ConvertInsertPoint(text.InsertionPoint, stringEmp, count);
                            if (PointsDictionary.ContainsKey(text.InsertionPoint.Name))
                            {
                                text.InsertionPoint = PointsDictionary[text.InsertionPoint.Name]; //直线起点是子图元时会变成子图元的引用
                            }
                            // The insertion point has already been swapped for a shared point, if
                            // one exists, before the layer is read.
                            count = ConvertInsertLayer(text.Layer, stringEmp, count);
                            text.TempLayer = text.Layer.Name;
                            count = ConvertInsertLineType(text.LineType, stringEmp, count);
                            count = ConvertInsertDouble1(text.LineTypeScale, stringEmp, count);
                            text.LineWeight = ConvertLineWeight(stringEmp[count]);
                            count++;
                            count = ConvertInsertDouble1(text.Rotation, stringEmp, count);
                            // The style is always read into a new TextStyle, with no marker in
                            // front of it.
                            text.Style = new TextStyle();
                            count = ConvertInsertTextStyle(text.Style, stringEmp, count);
                            // Vertical alignment is a single token converted by
                            // ConvertVerticalAlignment.
                            text.VerticalAlignment = ConvertVerticalAlignment(stringEmp[count]);
                            count++;
                            count = ConvertInsertDouble1(text.View, stringEmp, count);
                            count = ConvertInsertDouble1(text.WidthFactor, stringEmp, count);
                            ff.Primitive = text;
                        }
                        break;
                    case "标注":
                        {
                            count++;
                            // A dimension is a long fixed sequence. Plain numbers are read inline
                            // with Convert and the cursor stepped by hand, while points, layer,
                            // line type, style and color go through helpers that return the
                            // cursor.
                            Dimension Dimension = new Dimension();
                            Dimension.ArrowSize = Convert.ToDouble(stringEmp[count]);
                            count++;
                            Dimension.DecimalPrecision = Convert.ToInt32(stringEmp[count]);
                            count++;
                            // The four definition points, and later the line position, are swapped
                            // for shared points by name. The text position further down is not.
                            count = ConvertInsertPoint(Dimension.DefPoint1, stringEmp, count);
                            if (PointsDictionary.ContainsKey(Dimension.DefPoint1.Name))
                            {
                                Dimension.DefPoint1 = PointsDictionary[Dimension.DefPoint1.Name]; //直线起点是子图元时会变成子图元的引用
                            }
                            count = ConvertInsertPoint(Dimension.DefPoint2, stringEmp, count);
                            if (PointsDictionary.ContainsKey(Dimension.DefPoint2.Name))
                            {
                                Dimension.DefPoint2 = PointsDictionary[Dimension.DefPoint2.Name]; //直线起点是子图元时会变成子图元的引用
                            }
                            count = ConvertInsertPoint(Dimension.DefPoint3, stringEmp, count);
                            if (PointsDictionary.ContainsKey(Dimension.DefPoint3.Name))
                            {
                                Dimension.DefPoint3 = PointsDictionary[Dimension.DefPoint3.Name]; //直线起点是子图元时会变成子图元的引用
                            }
                            count = ConvertInsertPoint(Dimension.DefPoint4, stringEmp, count);
                            if (PointsDictionary.ContainsKey(Dimension.DefPoint4.Name))
                            {
                                Dimension.DefPoint4 = PointsDictionary[Dimension.DefPoint4.Name]; //直线起点是子图元时会变成子图元的引用
                            }
                            count = ConvertInsertString1(Dimension.DimText, stringEmp, count);
                            // The zero-suppression setting is one token converted by
                            // ConvertZeroSuppressionLinear.
                            Dimension.DimZin = ConvertZeroSuppressionLinear(stringEmp[count]);
                            count++;
                            Dimension.ExtLineDist1 = Convert.ToDouble(stringEmp[count]);
                            count++;
                            Dimension.ExtLineDist2 = Convert.ToDouble(stringEmp[count]);
                            count++;
                            // The layer sits in the middle of the numeric fields, and moving this
                            // read would shift every field after it.
                            count = ConvertInsertLayer(Dimension.Layer, stringEmp, count);
                            Dimension.TempLayer = Dimension.Layer.Name;
                            Dimension.LinearScaleFactor = Convert.ToDouble(stringEmp[count]);
                            count++;
                            count = ConvertInsertPoint(Dimension.LinePosition, stringEmp, count);
                            if (PointsDictionary.ContainsKey(Dimension.LinePosition.Name))
                            {
                                Dimension.LinePosition = PointsDictionary[Dimension.LinePosition.Name]; //直线起点是子图元时会变成子图元的引用
                            }
                            count = ConvertInsertLineType(Dimension.LineType, stringEmp, count);
                            count = ConvertInsertDouble1(Dimension.LineTypeScale, stringEmp, count);
                            // Line weight is again one token with a manual step.
                            Dimension.LineWeight = ConvertLineWeight(stringEmp[count]);
                            count++;
                            Dimension.Measurement = Convert.ToDouble(stringEmp[count]);
                            count++;
                            count = ConvertInsertDouble1(Dimension.Rotation, stringEmp, count);
                            Dimension.ScaleFactor = Convert.ToDouble(stringEmp[count]);
                            count++;
                            // The dimension style is read into the existing Style object, with no
                            // marker in front of it.
                            count = ConvertInsertDimStyle(Dimension.Style, stringEmp, count);
                            Dimension.Text = stringEmp[count];
                            count++;
                            // The text color is always present here, unlike the optional fill
                            // colors of a polyline.
                            count = ConvertInsertColor(Dimension.TextColor, stringEmp, count);
                            Dimension.TextDist = Convert.ToDouble(stringEmp[count]);
                            count++;
                            Dimension.TextHeight = Convert.ToDouble(stringEmp[count]);
                            count++;
                            Dimension.TextMovement = ConvertDimTextMovement(stringEmp[count]);
                            count++;
                            // The text position is a marker followed by the point, read into the
                            // existing TextPosition object. Otherwise the slot takes one token and
                            // TextPosition becomes null.
                            if (stringEmp[count] == "!NULL")
                            {
                                count++;
                                count = ConvertInsertPoint(Dimension.TextPosition, stringEmp, count);
                            }
                            else
                            {
                                count++;
                                Dimension.TextPosition = null;
                            }
                            // The text style is a marker followed by a new TextStyle filled by
                            // ConvertInsertTextStyle. Otherwise the slot takes one token and
                            // TextStyle becomes null.
                            if (stringEmp[count] == "!NULL")
                            {
                                count++;
                                Dimension.TextStyle = new TextStyle();
                                count = ConvertInsertTextStyle(Dimension.TextStyle, stringEmp, count);
                            }
                            else
                            {
                                Dimension.TextStyle = null;
                                count++;
                            }
                            // Transparency method, dimension type and default-position flag are
                            // each one token.
                            Dimension.TransparencyMethod = ConvertTransparentcyMethod(stringEmp[count]);
                            count++;
                            Dimension.Type = ConvertDimType(stringEmp[count]);
                            count++;
                            Dimension.UsingDefaultTextPosition = Convert.ToBoolean(stringEmp[count]);
                            count++;
                            // View ends the dimension's own tokens.
                            count = ConvertInsertDouble1(Dimension.View, stringEmp, count);
                            ff.Primitive = Dimension;
                        }
                        break;
                    case "矩形阵列":
                        {
                            count++;
                            // Rectangular array order is: angle, column count, column offset,
                            // nested primitive, insertion point (auto-scale flag, X, Y), row
                            // count, row offset, view, then an optional extra block.
                            RectArray RectArray = new RectArray();
                            count = ConvertInsertDouble1(RectArray.ArrayAngle, stringEmp, count);
                            count = ConvertInsertDouble1(RectArray.Column, stringEmp, count);
                            count = ConvertInsertDouble1(RectArray.ColumnOffSet, stringEmp, count);
                            // When the number at index 1 is below 2, the nested primitive's
                            // configuration is read with ConvertConfiguration0; otherwise it is
                            // read with ConvertConfiguration1. The remaining nested sections use
                            // the same readers whatever that number is.
                            if (Convert.ToDouble(stringEmp[1]) < 2)
                            {
                                count = ConvertConfiguration0(RectArray.Primitive, stringEmp, count);
                            }
                            else
                            {
                                count = ConvertConfiguration1(RectArray.Primitive, stringEmp, count);
                            }
                            // The nested primitive's sections must be read in this order. The last
                            // one, ConvertFigure1, recurses into this method on the same cursor
                            // and builds its own point lookup from RectArray.Primitive.Points as
                            // they stand after the sections above, so shared-point swaps inside
                            // the array resolve against the nested primitive's points.
                            count = ConvertModelOther1(RectArray.Primitive, stringEmp, count);
                            count = ConvertParameter1(RectArray.Primitive, stringEmp, count);
                            count = ConvertDouble1(RectArray.Primitive, stringEmp, count);
                            count = ConvertString1(RectArray.Primitive, stringEmp, count);
                            count = ConvertPoint1(RectArray.Primitive, stringEmp, count);
                            count = ConvertLayer(RectArray.Primitive, stringEmp, count);
                            count = ConvertTextStyle(RectArray.Primitive, stringEmp, count);
                            count = ConvertFigure1(RectArray.Primitive, stringEmp, count);
                            // After the nested primitive returns the cursor, the array's own
                            // remaining fields resume with the insertion point's auto-scale flag.
                            RectArray.RecrtInsertPoint.IsAutoScale = Convert.ToBoolean(stringEmp[count]);
                            count++;
                            count = ConvertInsertDouble1(RectArray.RecrtInsertPoint.X, stringEmp, count);
                            count = ConvertInsertDouble1(RectArray.RecrtInsertPoint.Y, stringEmp, count);
                            // Row count and row offset come after the insertion point, even though
                            // the column values came before the nested primitive.
                            count = ConvertInsertDouble1(RectArray.Row, stringEmp, count);
                            count = ConvertInsertDouble1(RectArray.RowOffSet, stringEmp, count);
                            count = ConvertInsertDouble1(RectArray.View, stringEmp, count);
                            // The extra block exists only when the number at index 1 is strictly
                            // between 2 and 6. It is stored as a marker, a count, and then that
                            // many complete primitives. For values of 2 or less, or 6 or more,
                            // nothing further is read for the array.
                            if (Convert.ToDouble(stringEmp[1]) < 6 && Convert.ToDouble(stringEmp[1]) > 2)
                            {
                                if (stringEmp[count] == "!NULL")
                                {
                                    count++;
                                    var count02 = Convert.ToInt32(stringEmp[count]);
                                    count++;
                                    for (int k = 0; k < count02; k++)
                                    {
                                        // Each pass fills a new local ComplexPrimitive, using the
                                        // unsuffixed readers from configuration through figures,
                                        // and the cursor ends past that primitive's last token.
                                        var Primitive = new ComplexPrimitive();
                                        count = ConvertConfiguration(Primitive, stringEmp, count);
                                        count = ConvertModelOther(Primitive, stringEmp, count);
                                        count = ConvertParameter(Primitive, stringEmp, count);
                                        count = ConvertDouble(Primitive, stringEmp, count);
                                        count = ConvertString(Primitive, stringEmp, count);
                                        count = ConvertPoint(Primitive, stringEmp, count);
                                        count = ConvertLayer(Primitive, stringEmp, count);
                                        count = ConvertTextStyle(Primitive, stringEmp, count);
                                        count = ConvertFigure(Primitive, stringEmp, count);
                                    }
                                }
                                else
                                {
                                    count++;
                                }
                            }
                            ff.Primitive = RectArray;
                        }
                        break;
                    case "环形阵列":
                        {
                            count++;
                            // Polar array order is: fill angle, item angle, insertion point
                            // (auto-scale flag, X, Y), nested primitive, method type, total, view,
                            // then the same optional block as the rectangular array. Here the
                            // insertion point comes before the nested primitive, whereas in the
                            // rectangular array it comes after.
                            PolarArray PolarArray = new PolarArray();
                            count = ConvertInsertDouble1(PolarArray.FillAngle, stringEmp, count);
                            count = ConvertInsertDouble1(PolarArray.ItemAngle, stringEmp, count);
                            // The insertion point takes three positions: a boolean auto-scale
                            // flag, then X, then Y.
                            PolarArray.PolarInsertPoint.IsAutoScale = Convert.ToBoolean(stringEmp[count]);
                            count++;
                            count = ConvertInsertDouble1(PolarArray.PolarInsertPoint.X, stringEmp, count);
                            count = ConvertInsertDouble1(PolarArray.PolarInsertPoint.Y, stringEmp, count);
                            // The configuration reader is chosen by the number at index 1 as for
                            // the rectangular array: below 2 uses ConvertConfiguration0, otherwise
                            // ConvertConfiguration1.
                            if (Convert.ToDouble(stringEmp[1]) < 2)
                            {
                                count = ConvertConfiguration0(PolarArray.Primitive, stringEmp, count);
                            }
                            else
                            {
                                count = ConvertConfiguration1(PolarArray.Primitive, stringEmp, count);
                            }
                            count = ConvertModelOther1(PolarArray.Primitive, stringEmp, count);
                            count = ConvertParameter1(PolarArray.Primitive, stringEmp, count);
                            count = ConvertDouble1(PolarArray.Primitive, stringEmp, count);
                            count = ConvertString1(PolarArray.Primitive, stringEmp, count);
                            count = ConvertPoint1(PolarArray.Primitive, stringEmp, count);
                            count = ConvertLayer(PolarArray.Primitive, stringEmp, count);
                            count = ConvertTextStyle(PolarArray.Primitive, stringEmp, count);
                            // The recursive figure read returns the cursor past the nested
                            // figures, so the method-type token that follows belongs to this
                            // array.
                            count = ConvertFigure1(PolarArray.Primitive, stringEmp, count);
                            // The method type is one token converted by ConvertMethodType.
                            PolarArray.Type = ConvertMethodType(stringEmp[count]);
                            count++;
                            count = ConvertInsertDouble1(PolarArray.Total, stringEmp, count);
                            count = ConvertInsertDouble1(PolarArray.View, stringEmp, count);
                            // Same range check and extra-block layout as the rectangular array.
                            if (Convert.ToDouble(stringEmp[1]) < 6 && Convert.ToDouble(stringEmp[1]) > 2)
                            {
                                if (stringEmp[count] == "!NULL")
                                {
                                    count++;
                                    var count02 = Convert.ToInt32(stringEmp[count]);
                                    count++;
                                    for (int k = 0; k < count02; k++)
                                    {
                                        var Primitive = new ComplexPrimitive();
                                        count = ConvertConfiguration(Primitive, stringEmp, count);
                                        count = ConvertModelOther(Primitive, stringEmp, count);
                                        count = ConvertParameter(Primitive, stringEmp, count);
                                        count = ConvertDouble(Primitive, stringEmp, count);
                                        count = ConvertString(Primitive, stringEmp, count);
                                        count = ConvertPoint(Primitive, stringEmp, count);
                                        count = ConvertLayer(Primitive, stringEmp, count);
                                        count = ConvertTextStyle(Primitive, stringEmp, count);
                                        count = ConvertFigure(Primitive, stringEmp, count);
                                    }
                                }
                                else
                                {
                                    count++;
                                }
                            }
                            ff.Primitive = PolarArray;
                        }
                        break;
                    case "子图元":
                        {
                            count++;
                            // The sub-primitive is stored on the figure first and then filled
                            // through the cast reference, so the figure holds the very object
                            // being read into.
                            ff.Primitive = new ComplexPrimitive();
                            var ComplexPrimitive = (ComplexPrimitive)ff.Primitive;
                            // The configuration reader is chosen as for the arrays: below 2 uses
                            // ConvertConfiguration0, otherwise ConvertConfiguration1.
                            if (Convert.ToDouble(stringEmp[1]) < 2)
                            {
                                count = ConvertConfiguration0(ComplexPrimitive, stringEmp, count);
                            }
                            else
                            {
                                count = ConvertConfiguration1(ComplexPrimitive, stringEmp, count);
                            }
                            count = ConvertModelOther1(ComplexPrimitive, stringEmp, count);
                            count = ConvertParameter1(ComplexPrimitive, stringEmp, count);
                            count = ConvertDouble1(ComplexPrimitive, stringEmp, count);
                            count = ConvertString1(ComplexPrimitive, stringEmp, count);
                            count = ConvertPoint1(ComplexPrimitive, stringEmp, count);
                            count = ConvertLayer(ComplexPrimitive, stringEmp, count);
                            count = ConvertTextStyle(ComplexPrimitive, stringEmp, count);
                            // The recursive read returns the cursor past the sub-primitive's
                            // figures, so the outer loop resumes on this figure's common trailer.
                            count = ConvertFigure1(ComplexPrimitive, stringEmp, count);

                        }
                        break;
                    // No type-specific tokens are consumed here, and ff.Primitive keeps whatever
                    // value Figure's constructor gave it.
                    default:
                        break;
                }
                // Every case ends with this common trailer of three tokens: view content, view
                // value parsed as a double, and the figure note. It writes into ff.Primitive.View,
                // so it depends on the primitive set by the case above.
                ff.Primitive.View.Content = stringEmp[count];
                count++;
                ff.Primitive.View.Value = Convert.ToDouble(stringEmp[count]);
                count++;
                ff.Note = stringEmp[count];
                count++;
                // The figure is added only after all of its tokens have been read.
                readString.Figures.Add(ff);
            }
            // The cursor now points just past the last figure, where the caller's next section
            // begins.
            return count;
        }
        #endregion
    }
}
