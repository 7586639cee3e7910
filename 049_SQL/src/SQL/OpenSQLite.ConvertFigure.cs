/*
 * Rebuilds the figures of a composite primitive from a flat array of string tokens, reading them
 * in a fixed order with one index that every step advances and hands back. ConvertFigure reads a
 * figure count, then for each figure its number, name and a type tag. The tag decides which
 * primitive type is built and which fields follow. Three view values and a note close each figure,
 * and the figure is then appended to the parent's Figures. Array and sub-primitive figures call
 * back into the sibling Convert readers and into ConvertFigure itself, so a single cursor walks
 * nested data depth-first. Points and polyline hatch patterns whose names already exist in the
 * parent are swapped in for freshly read copies, and the number held in stringEmp[1] decides which
 * optional sections are present.
 */
#region Using directives

using System;
using System.Linq;
using System.Data.SQLite;

using GUIT;
using UIData;

#endregion

namespace SQL
{
    public static partial class OpenSQLite
    {

        /// <summary>
        /// 转换【图例】信息。
        /// </summary>
        /// <param name="readString">复合图元</param>
        /// <param name="stringEmp">string列表</param>
        /// <param name="count">数量</param>
        /// <returns>累加数字</returns>
        public static int ConvertFigure(this ComplexPrimitive readString, string[] stringEmp, int count)
        {
            // Lookup of the parent's points by name, built once before any figure is read.
            // ToDictionary throws ArgumentException if two points share a name, and throws if a
            // name is null. When a freshly parsed point has a name found here, the parsed object
            // is replaced by the parent's entry. In a recursive call the lookup is built from the
            // nested primitive, so only what the preceding readers placed into that primitive's
            // Points can be matched by its figures.
            var dicPoint = readString.Points.ToDictionary(item => item.Name);   //添加字典

            // The first token at the cursor is how many figures follow. Convert.ToInt32 throws
            // FormatException on non-numeric text, and a count of 0 or less skips the loop, so the
            // method returns count + 1. Example: with count 10 and tokens "2","7","A",… quantity
            // is 2, and the first figure's number is read from index 11.
            var quantity = Convert.ToInt32(stringEmp[count]);

            // From here count always points at the next unread token. Every helper below returns
            // the index just past what it consumed, and that index must be assigned back;
            // otherwise the next read would reuse the same token.
            count++;

            for (int i = 0; i < quantity; i++)
            {
                var figure = new Figure();

                // Each figure starts with a header of number, then name, then the type tag. The
                // tag is consumed inside the matching case, not here.
                figure.Number = Convert.ToInt32(stringEmp[count]);
                count++;

                figure.Name = stringEmp[count];
                count++;

                // Fallback value: if the tag matches none of the cases, primitive keeps the
                // figure's existing Primitive. The cursor is then still on the tag, so the shared
                // tail below reads the tag as View.Content.
                IPrimitive primitive = figure.Primitive;

                // The tag selects one of nine layouts. Each case first steps past the tag and then
                // reads its fields in a fixed order. That order is the token layout, so moving any
                // call shifts every later field.
                switch (stringEmp[count])
                {
                    case "直线":
                        {
                            count++;

                            var line = new Line();

                            // ConvertInsertPoint receives the line's existing End object and
                            // returns the advanced index. The name left on End is what the parent
                            // lookup below is matched against.
                            count = ConvertInsertPoint(line.End, stringEmp, count);

                            // Example: if the parent holds a point named P1 and the parsed end is
                            // also named P1, End is replaced by the parent's P1 entry instead of
                            // keeping the parsed object.
                            if (dicPoint.ContainsKey(line.End.Name) == true)
                            {
                                line.End = dicPoint[line.End.Name];
                            }

                            // The layer is read after the end point, and TempLayer then records
                            // the layer name just read.
                            count = ConvertInsertLayer(line.Layer, stringEmp, count);

                            line.TempLayer = line.Layer.Name;

                            count = ConvertInsertLineType(line.LineType, stringEmp, count);

                            count = ConvertInsertDouble(line.LineTypeScale, stringEmp, count);

                            // Line weight is a single token mapped by ConvertLineWeight, so the
                            // cursor is advanced by hand right after it.
                            line.LineWeight = ConvertLineWeight(stringEmp[count]);
                            count++;

                            // The start point comes after the weight and is linked to a parent
                            // point by name, the same way as End.
                            count = ConvertInsertPoint(line.Start, stringEmp, count);

                            if (dicPoint.ContainsKey(line.Start.Name) == true)
                            {
                                line.Start = dicPoint[line.Start.Name];
                            }

                            // View is the last line-specific field; the shared tail follows right
                            // after it.
                            count = ConvertInsertDouble(line.View, stringEmp, count);

                            primitive = line;
                        }
                        break;

                    // Circle layout: center, layer, line type, an optional hatch block, line type
                    // scale, weight, radius and view, in that order.
                    case "圆":
                        {
                            count++;

                            var circle = new Circle();

                            count = ConvertInsertPoint(circle.Center, stringEmp, count);

                            if (dicPoint.ContainsKey(circle.Center.Name) == true)
                            {
                                circle.Center = dicPoint[circle.Center.Name];
                            }

                            count = ConvertInsertLayer(circle.Layer, stringEmp, count);

                            circle.TempLayer = circle.Layer.Name;

                            count = ConvertInsertLineType(circle.LineType, stringEmp, count);

                            // Hatch marker: the token "!NULL" means a hatch follows, and one is
                            // created. Any other token is a single placeholder that is skipped,
                            // leaving HantchPropertise null. Every optional block in this method
                            // uses the same convention.
                            if (stringEmp[count] == "!NULL")
                            {
                                count++;

                                circle.HantchPropertise = new Hatch();

                                // Inside a hatch, the block, the pattern and the origin each have
                                // their own marker. A present block gets a new Block with a new
                                // origin point, but no further tokens are consumed for it here.
                                if (stringEmp[count] == "!NULL")
                                {
                                    count++;

                                    circle.HantchPropertise.HatchBlock = new Block();
                                    circle.HantchPropertise.HatchBlock.Origin = new PointEntry();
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

                                    // Pattern lines follow their own marker with a count n. n
                                    // pattern lines, each with new offset and origin points, are
                                    // appended without reading any more tokens for them. Example:
                                    // "!NULL","3" consumes two tokens and adds three lines.
                                    if (stringEmp[count] == "!NULL")
                                    {
                                        count++;

                                        var num = Convert.ToInt32(stringEmp[count]);

                                        count++;

                                        for (int j = 0; j < num; j++)
                                        {
                                            var patternLine = new grPatternLine();

                                            patternLine.Offset = new PointEntry();
                                            patternLine.Origin = new PointEntry();

                                            circle.HantchPropertise.HatchPattern.grPatternLines.Add(patternLine);
                                        }
                                    }
                                    else
                                    {
                                        // Without the inner marker the pattern object still
                                        // exists, but its line list is set to null and one token
                                        // is skipped.
                                        circle.HantchPropertise.HatchPattern.grPatternLines = null;
                                        count++;
                                    }
                                }
                                else
                                {
                                    circle.HantchPropertise.HatchPattern = null;
                                    count++;
                                }

                                // The hatch origin is the last marker-guarded piece; a present
                                // origin is a new point with no tokens of its own.
                                if (stringEmp[count] == "!NULL")
                                {
                                    count++;

                                    circle.HantchPropertise.HatchOrigin = new PointEntry();
                                }
                                else
                                {
                                    circle.HantchPropertise.HatchOrigin = null;
                                    count++;
                                }

                                if (Convert.ToDouble(stringEmp[1]) > 3)
                                {
                                    count = ConvertInsertHantchPropertise(readString, circle.HantchPropertise, stringEmp, count);
                                }
                            }
                            else
                            {
                                // No hatch: one placeholder token is skipped and HantchPropertise
                                // is null.
                                circle.HantchPropertise = null;
                                count++;
                            }

                            // After the hatch block come the line type scale and the single weight
                            // token, followed by radius and view.
                            count = ConvertInsertDouble(circle.LineTypeScale, stringEmp, count);

                            circle.LineWeight = ConvertLineWeight(stringEmp[count]);
                            count++;

                            count = ConvertInsertDouble(circle.Radius, stringEmp, count);

                            count = ConvertInsertDouble(circle.View, stringEmp, count);

                            primitive = circle;
                        }
                        break;


                    // Arc layout: center, layer, line type, end angle, an optional hatch block,
                    // weight, radius, start angle and view. The end angle sits before the hatch,
                    // and there is no line type scale read.
                    case "圆弧":
                        {
                            count++;

                            var arc = new Arc();

                            count = ConvertInsertPoint(arc.Center, stringEmp, count);

                            if (dicPoint.ContainsKey(arc.Center.Name) == true)
                            {
                                arc.Center = dicPoint[arc.Center.Name];
                            }

                            count = ConvertInsertLayer(arc.Layer, stringEmp, count);

                            arc.TempLayer = arc.Layer.Name;

                            count = ConvertInsertLineType(arc.LineType, stringEmp, count);

                            count = ConvertInsertDouble(arc.EndAngle, stringEmp, count);

                            // The hatch block uses the same markers, empty placeholder objects and
                            // stringEmp[1] > 3 gate as in the circle case.
                            if (stringEmp[count] == "!NULL")
                            {
                                count++;

                                arc.HantchPropertise = new Hatch();

                                if (stringEmp[count] == "!NULL")
                                {
                                    count++;

                                    arc.HantchPropertise.HatchBlock = new Block();
                                    arc.HantchPropertise.HatchBlock.Origin = new PointEntry();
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

                                        var num = Convert.ToInt32(stringEmp[count]);

                                        count++;

                                        for (int j = 0; j < num; j++)
                                        {
                                            var patternLine = new grPatternLine();

                                            patternLine.Offset = new PointEntry();
                                            patternLine.Origin = new PointEntry();

                                            arc.HantchPropertise.HatchPattern.grPatternLines.Add(patternLine);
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
                                    arc.HantchPropertise.HatchOrigin = new PointEntry();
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

                            // Weight, radius, start angle and view close the arc's own fields.
                            arc.LineWeight = ConvertLineWeight(stringEmp[count]);
                            count++;

                            count = ConvertInsertDouble(arc.Radius, stringEmp, count);

                            count = ConvertInsertDouble(arc.StartAngle, stringEmp, count);

                            count = ConvertInsertDouble(arc.View, stringEmp, count);

                            primitive = arc;
                        }
                        break;

                    // Polyline layout: hatch block, closed flag, knots, layer, line type, line
                    // type scale, pen width, spline flag, vertices and view, then a fill section
                    // gated by stringEmp[1].
                    case "多段线":
                        {
                            count++;

                            var polyline = new Polyline();

                            // Lookup of the parent's hatch patterns by name, used at the end of
                            // this case to share a pattern instead of a parsed copy. Like the
                            // point lookup, it throws on duplicate names. It is rebuilt for every
                            // polyline figure.
                            var readString_HantchPatternsDic = readString.HatchPatterns.ToDictionary(item => item.Name); //添加读入字典 


                            #region 填充属性

                            // Same optional hatch block as for circles and arcs: marker, block,
                            // pattern with lines, origin, then the detailed read for values above
                            // 3.
                            if (stringEmp[count] == "!NULL")
                            {
                                count++;

                                polyline.HantchPropertise = new Hatch();

                                if (stringEmp[count] == "!NULL")
                                {
                                    count++;

                                    polyline.HantchPropertise.HatchBlock = new Block();
                                    polyline.HantchPropertise.HatchBlock.Origin = new PointEntry();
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

                                        var num = Convert.ToInt32(stringEmp[count]);

                                        count++;

                                        for (int j = 0; j < num; j++)
                                        {
                                            var patternLine = new grPatternLine();

                                            patternLine.Offset = new PointEntry();
                                            patternLine.Origin = new PointEntry();

                                            polyline.HantchPropertise.HatchPattern.grPatternLines.Add(patternLine);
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
                                    polyline.HantchPropertise.HatchOrigin = new PointEntry();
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

                            #endregion

                            // Convert.ToBoolean accepts only "True" or "False" text, ignoring
                            // case, and throws FormatException for anything else.
                            polyline.IsClosed = Convert.ToBoolean(stringEmp[count]);
                            count++;
                            // Knots: a marker, a count, then that many doubles, one token each.
                            // Example: "!NULL","2","0","1" adds knots 0 and 1 and moves count by
                            // four. A non-marker token sets Knots to null and moves count by one.
                            if (stringEmp[count] == "!NULL")
                            {
                                count++;

                                var num = Convert.ToInt32(stringEmp[count]);
                                count++;
                                for (int j = 0; j < num; j++)
                                {
                                    polyline.Knots.Add(Convert.ToDouble(stringEmp[count]));
                                    count++;

                                }
                            }
                            else
                            {
                                polyline.Knots = null;
                                count++;
                            }

                            // Layer, line type, scale and pen width follow the knots; TempLayer
                            // again copies the layer name.
                            count = ConvertInsertLayer(polyline.Layer, stringEmp, count);

                            polyline.TempLayer = polyline.Layer.Name;

                            count = ConvertInsertLineType(polyline.LineType, stringEmp, count);

                            count = ConvertInsertDouble(polyline.LineTypeScale, stringEmp, count);

                            count = ConvertInsertDouble(polyline.PenWidth, stringEmp, count);

                            // The spline flag is one token mapped by ConvertConstSplineFlag.
                            polyline.SplineFlag = ConvertConstSplineFlag(stringEmp[count]);
                            count++;
                            // Vertices: a marker and a count, then a bulge and a point for each
                            // vertex. Each Vertex is appended before it is filled and then
                            // addressed as Vertexes[j]. That index refers to the new vertex only
                            // while the list starts empty.
                            if (stringEmp[count] == "!NULL")
                            {
                                count++;

                                var num = Convert.ToInt32(stringEmp[count]);
                                count++;
                                for (int j = 0; j < num; j++)
                                {
                                    var vertex = new Vertex();
                                    polyline.Vertexes.Add(vertex);
                                    count = ConvertInsertDouble(polyline.Vertexes[j].Bulge, stringEmp, count);

                                    count = ConvertInsertPoint(polyline.Vertexes[j].Point, stringEmp, count);

                                    // Vertex points are linked to the parent's points by name,
                                    // like every other point in this method.
                                    if (dicPoint.ContainsKey(polyline.Vertexes[j].Point.Name) == true)
                                    {
                                        polyline.Vertexes[j].Point = dicPoint[polyline.Vertexes[j].Point.Name];
                                    }
                                }
                            }
                            else
                            {
                                polyline.Vertexes = null;
                                count++;
                            }

                            // View is read before the fill section, so it sits at the same place
                            // whatever value stringEmp[1] holds.
                            count = ConvertInsertDouble(polyline.View, stringEmp, count);

                            #region 填充内容

                            // The fill section exists only when the number in stringEmp[1] exceeds
                            // 3. For lower values none of these tokens are present, and the cursor
                            // moves straight to the shared tail.
                            if (Convert.ToDouble(stringEmp[1]) > 3)
                            {
                                // Fill mode is one token mapped by ConvertConstFill, followed by
                                // the optional pattern.
                                polyline.Fillmode = ConvertConstFill(stringEmp[count]);
                                count++;
                                if (stringEmp[count] == "!NULL")
                                {
                                    count++;

                                    var hatchPattern = new HatchPattern();
                                    // ConvertInsertHatchPattern fills the new pattern from the
                                    // tokens after the marker and returns the index past them.
                                    count = ConvertInsertHatchPattern(hatchPattern, stringEmp, count);

                                    polyline.HatchPattern = hatchPattern;

                                    // A pattern named "Default" is renamed "SOLID" before the
                                    // lookup, so it can match a parent pattern of that name.
                                    if (polyline.HatchPattern.Name == "Default")
                                    {
                                        polyline.HatchPattern.Name = "SOLID";
                                    }

                                    // If the parent already has a pattern of the same name, that
                                    // instance replaces the parsed one, and the parsed values are
                                    // dropped.
                                    if (readString_HantchPatternsDic.ContainsKey(polyline.HatchPattern.Name) == true)
                                    {
                                        polyline.HatchPattern = readString_HantchPatternsDic[polyline.HatchPattern.Name];
                                    }
                                }
                                else
                                {
                                    count++;
                                    polyline.HatchPattern = null;
                                }

                                // Hatch scale and angle follow the pattern slot whether or not a
                                // pattern was present.
                                count = ConvertInsertDouble(polyline.HatchScale, stringEmp, count);

                                count = ConvertInsertDouble(polyline.HatchAngle, stringEmp, count);

                                // The boundary flag comes next, followed by two optional colors,
                                // each behind its own marker, and finally the selection flag.
                                polyline.DrawBoundary = Convert.ToBoolean(stringEmp[count]);
                                count++;

                                // A present background color is read into the existing FillBkColor
                                // object. When absent, the placeholder is skipped and FillBkColor
                                // is set to null.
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

                                // Fill color follows the same marker rule as the background color.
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

                                // The selection flag is the last token of the fill section.
                                polyline.IsSelect = Convert.ToBoolean(stringEmp[count]);
                                count++;
                            }

                            #endregion

                            primitive = polyline;
                        }
                        break;

                    // Text layout: horizontal alignment, an alignment-point slot, content, height,
                    // insertion point, layer, line type, scale, weight, rotation, style, vertical
                    // alignment, view and width factor.
                    case "文字":
                        {
                            count++;

                            var text = new Text();

                            text.HorizontalAlignment = ConvertHorizontalAlignment(stringEmp[count]);
                            count++;

                            // The alignment-point slot always takes at least one token. Only for
                            // Aligned or Fit is it checked for the marker and, if present,
                            // followed by a point. For any other alignment the slot token is
                            // skipped and AlignmentPoint set to null, even when that token is
                            // "!NULL".
                            if (text.HorizontalAlignment == HorizontalAlignment.Aligned ||
                                    text.HorizontalAlignment == HorizontalAlignment.Fit)
                            {
                                if (stringEmp[count] == "!NULL")
                                {
                                    count++;

                                    // A new point is created before reading here, whereas the
                                    // insertion point below is read into the object the Text
                                    // already holds.
                                    text.AlignmentPoint = new PointEntry();

                                    count = ConvertInsertPoint(text.AlignmentPoint, stringEmp, count);

                                    if (dicPoint.ContainsKey(text.AlignmentPoint.Name) == true)
                                    {
                                        text.AlignmentPoint = dicPoint[text.AlignmentPoint.Name];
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

                            // Content and height come right after the alignment slot.
                            count = ConvertInsertString(text.Content, stringEmp, count);

                            count = ConvertInsertDouble(text.Height, stringEmp, count);

                            count = ConvertInsertPoint(text.InsertionPoint, stringEmp, count);

                            // The insertion point is linked to a parent point by name.
                            if (dicPoint.ContainsKey(text.InsertionPoint.Name) == true)
                            {
                                text.InsertionPoint = dicPoint[text.InsertionPoint.Name];
                            }

                            count = ConvertInsertLayer(text.Layer, stringEmp, count);

                            text.TempLayer = text.Layer.Name;

                            count = ConvertInsertLineType(text.LineType, stringEmp, count);

                            count = ConvertInsertDouble(text.LineTypeScale, stringEmp, count);

                            text.LineWeight = ConvertLineWeight(stringEmp[count]);
                            count++;

                            count = ConvertInsertDouble(text.Rotation, stringEmp, count);

                            // Style gets a fresh TextStyle, which ConvertInsertTextStyle fills
                            // before the vertical alignment token.
                            text.Style = new TextStyle();

                            count = ConvertInsertTextStyle(text.Style, stringEmp, count);

                            // Vertical alignment is one token, followed by view and width factor,
                            // which end the text fields.
                            text.VerticalAlignment = ConvertVerticalAlignment(stringEmp[count]);
                            count++;

                            count = ConvertInsertDouble(text.View, stringEmp, count);

                            count = ConvertInsertDouble(text.WidthFactor, stringEmp, count);

                            primitive = text;
                        }
                        break;

                    // Dimension layout: arrow size, precision, four definition points, dimension
                    // text, zero suppression, two extension distances, layer, linear scale, line
                    // position, line type, scale, weight, measurement, rotation, scale factor,
                    // style, text, color, distance, height, movement, optional position and style,
                    // transparency, type, default-position flag and view.
                    case "标注":
                        {
                            count++;

                            var dimension = new Dimension();

                            // ArrowSize and DecimalPrecision are parsed inline from one token
                            // each; non-numeric text throws FormatException.
                            dimension.ArrowSize = Convert.ToDouble(stringEmp[count]);
                            count++;

                            dimension.DecimalPrecision = Convert.ToInt32(stringEmp[count]);
                            count++;

                            count = ConvertInsertPoint(dimension.DefPoint1, stringEmp, count);

                            if (dicPoint.ContainsKey(dimension.DefPoint1.Name) == true)
                            {
                                dimension.DefPoint1 = dicPoint[dimension.DefPoint1.Name];
                            }

                            count = ConvertInsertPoint(dimension.DefPoint2, stringEmp, count);

                            if (dicPoint.ContainsKey(dimension.DefPoint2.Name) == true)
                            {
                                dimension.DefPoint2 = dicPoint[dimension.DefPoint2.Name];
                            }

                            count = ConvertInsertPoint(dimension.DefPoint3, stringEmp, count);

                            // DefPoint3 is linked only when its name is non-empty. The other
                            // definition points are looked up by name with no such check.
                            if (dimension.DefPoint3.Name != "" && dicPoint.ContainsKey(dimension.DefPoint3.Name) == true)
                            {
                                dimension.DefPoint3 = dicPoint[dimension.DefPoint3.Name];
                            }

                            count = ConvertInsertPoint(dimension.DefPoint4, stringEmp, count);

                            if (dicPoint.ContainsKey(dimension.DefPoint4.Name) == true)
                            {
                                dimension.DefPoint4 = dicPoint[dimension.DefPoint4.Name];
                            }

                            count = ConvertInsertString(dimension.DimText, stringEmp, count);

                            // Zero suppression is one token mapped by
                            // ConvertZeroSuppressionLinear, followed by the two extension-line
                            // distances parsed inline.
                            dimension.DimZin = ConvertZeroSuppressionLinear(stringEmp[count]);
                            count++;

                            dimension.ExtLineDist1 = Convert.ToDouble(stringEmp[count]);
                            count++;

                            dimension.ExtLineDist2 = Convert.ToDouble(stringEmp[count]);
                            count++;

                            count = ConvertInsertLayer(dimension.Layer, stringEmp, count);

                            dimension.TempLayer = dimension.Layer.Name;

                            // The linear scale factor follows the layer, and the line position
                            // point follows that.
                            dimension.LinearScaleFactor = Convert.ToDouble(stringEmp[count]);
                            count++;


                            count = ConvertInsertPoint(dimension.LinePosition, stringEmp, count);

                            if (dicPoint.ContainsKey(dimension.LinePosition.Name) == true)
                            {
                                dimension.LinePosition = dicPoint[dimension.LinePosition.Name];
                            }

                            count = ConvertInsertLineType(dimension.LineType, stringEmp, count);

                            count = ConvertInsertDouble(dimension.LineTypeScale, stringEmp, count);

                            dimension.LineWeight = ConvertLineWeight(stringEmp[count]);
                            count++;

                            dimension.Measurement = Convert.ToDouble(stringEmp[count]);
                            count++;

                            count = ConvertInsertDouble(dimension.Rotation, stringEmp, count);

                            dimension.ScaleFactor = Convert.ToDouble(stringEmp[count]);
                            count++;

                            // The dimension style is read into the existing Style object by
                            // ConvertInsertDimStyle.
                            count = ConvertInsertDimStyle(dimension.Style, stringEmp, count);

                            // Text is taken verbatim from one token and is separate from the
                            // DimText read earlier.
                            dimension.Text = stringEmp[count];
                            count++;

                            // TextColor has no marker, so its tokens are always expected here.
                            count = ConvertInsertColor(dimension.TextColor, stringEmp, count);

                            dimension.TextDist = Convert.ToDouble(stringEmp[count]);
                            count++;

                            dimension.TextHeight = Convert.ToDouble(stringEmp[count]);
                            count++;

                            dimension.TextMovement = ConvertDimTextMovement(stringEmp[count]);
                            count++;

                            // Text position is optional. With the marker it is read into the
                            // existing TextPosition object; otherwise TextPosition becomes null
                            // after the placeholder is skipped.
                            if (stringEmp[count] == "!NULL")
                            {
                                count++;

                                count = ConvertInsertPoint(dimension.TextPosition, stringEmp, count);
                            }
                            else
                            {
                                count++;
                                dimension.TextPosition = null;
                            }

                            // Text style is optional as well; when present, a new TextStyle is
                            // filled.
                            if (stringEmp[count] == "!NULL")
                            {
                                count++;

                                dimension.TextStyle = new TextStyle();
                                count = ConvertInsertTextStyle(dimension.TextStyle, stringEmp, count);
                            }
                            else
                            {
                                dimension.TextStyle = null;
                                count++;
                            }

                            // Transparency method, type and the default-position flag are one
                            // token each, and view closes the dimension.
                            dimension.TransparencyMethod = ConvertTransparentcyMethod(stringEmp[count]);
                            count++;

                            dimension.Type = ConvertDimType(stringEmp[count]);
                            count++;

                            dimension.UsingDefaultTextPosition = Convert.ToBoolean(stringEmp[count]);
                            count++;

                            count = ConvertInsertDouble(dimension.View, stringEmp, count);

                            primitive = dimension;
                        }
                        break;

                    // Rectangular array layout: array angle, column count and offset, a complete
                    // inner composite primitive, the insertion point, row count and offset, and
                    // view, optionally followed by nested figures.
                    case "矩形阵列":
                        {
                            count++;

                            var rectarray = new RectArray();

                            count = ConvertInsertDouble(rectarray.ArrayAngle, stringEmp, count);

                            count = ConvertInsertDouble(rectarray.Column, stringEmp, count);

                            count = ConvertInsertDouble(rectarray.ColumnOffSet, stringEmp, count);

                            // When stringEmp[1] is below 2, the inner primitive's configuration is
                            // read by ConvertConfiguration0; otherwise ConvertConfiguration is
                            // used. The sections after it are read the same way in both cases.
                            if (Convert.ToDouble(stringEmp[1]) < 2)
                            {
                                count = ConvertConfiguration0(rectarray.Primitive, stringEmp, count);
                            }
                            else
                            {
                                count = ConvertConfiguration(rectarray.Primitive, stringEmp, count);
                            }

                            // The inner primitive is read section by section in this order. Points
                            // are read before the recursive ConvertFigure, because that call
                            // builds its lookup from the inner primitive's Points when it starts.
                            count = ConvertModelOther(rectarray.Primitive, stringEmp, count);

                            count = ConvertParameter(rectarray.Primitive, stringEmp, count);

                            count = ConvertDouble(rectarray.Primitive, stringEmp, count);

                            count = ConvertString(rectarray.Primitive, stringEmp, count);

                            count = ConvertPoint(rectarray.Primitive, stringEmp, count);

                            count = ConvertLayer(rectarray.Primitive, stringEmp, count);

                            count = ConvertTextStyle(rectarray.Primitive, stringEmp, count);

                            // The recursive call consumes every inner figure, including nested
                            // arrays, and returns the cursor at the array's auto-scale flag.
                            count = ConvertFigure(rectarray.Primitive, stringEmp, count);

                            // Insertion point: auto-scale flag, then X and Y, followed by row
                            // count, row offset and view.
                            rectarray.RecrtInsertPoint.IsAutoScale = Convert.ToBoolean(stringEmp[count]);
                            count++;

                            count = ConvertInsertDouble(rectarray.RecrtInsertPoint.X, stringEmp, count);

                            count = ConvertInsertDouble(rectarray.RecrtInsertPoint.Y, stringEmp, count);

                            count = ConvertInsertDouble(rectarray.Row, stringEmp, count);

                            count = ConvertInsertDouble(rectarray.RowOffSet, stringEmp, count);

                            count = ConvertInsertDouble(rectarray.View, stringEmp, count);

                            // When stringEmp[1] is strictly between 2 and 6, a marker and a count
                            // of nested composite figures follow. Each one is read in the same
                            // section order as the inner primitive, always with
                            // ConvertConfiguration, since these values exceed 2.
                            if (Convert.ToDouble(stringEmp[1]) < 6 && Convert.ToDouble(stringEmp[1]) > 2)
                            {

                                if (stringEmp[count] == "!NULL")
                                {

                                    count++;
                                    var num = Convert.ToInt32(stringEmp[count]);
                                    count++;
                                    for (int j = 0; j < num; j++)
                                    {
                                        var nestingFigure = new ComplexPrimitive();

                                        count = ConvertConfiguration(nestingFigure, stringEmp, count);

                                        count = ConvertModelOther(nestingFigure, stringEmp, count);

                                        count = ConvertParameter(nestingFigure, stringEmp, count);

                                        count = ConvertDouble(nestingFigure, stringEmp, count);

                                        count = ConvertString(nestingFigure, stringEmp, count);

                                        count = ConvertPoint(nestingFigure, stringEmp, count);

                                        count = ConvertLayer(nestingFigure, stringEmp, count);

                                        count = ConvertTextStyle(nestingFigure, stringEmp, count);

                                        count = ConvertFigure(nestingFigure, stringEmp, count);
                                    }

                                }
                                else
                                {
                                    // Without the marker, only the placeholder token is skipped.
                                    count++;
                                }

                            }

                            primitive = rectarray;

                        }
                        break;

                    // Polar array layout: fill angle, item angle and the insertion point come
                    // before the inner composite primitive. Method type, total and view come after
                    // it, followed by the same optional nested block as the rectangular array.
                    case "环形阵列":
                        {
                            count++;

                            var polarArray = new PolarArray();

                            count = ConvertInsertDouble(polarArray.FillAngle, stringEmp, count);

                            count = ConvertInsertDouble(polarArray.ItemAngle, stringEmp, count);

                            polarArray.PolarInsertPoint.IsAutoScale = Convert.ToBoolean(stringEmp[count]);
                            count++;

                            count = ConvertInsertDouble(polarArray.PolarInsertPoint.X, stringEmp, count);

                            count = ConvertInsertDouble(polarArray.PolarInsertPoint.Y, stringEmp, count);

                            // The choice between ConvertConfiguration0 and ConvertConfiguration
                            // uses the same below-2 threshold as the rectangular array.
                            if (Convert.ToDouble(stringEmp[1]) < 2)
                            {
                                count = ConvertConfiguration0(polarArray.Primitive, stringEmp, count);
                            }
                            else
                            {
                                count = ConvertConfiguration(polarArray.Primitive, stringEmp, count);
                            }

                            count = ConvertModelOther(polarArray.Primitive, stringEmp, count);

                            count = ConvertParameter(polarArray.Primitive, stringEmp, count);

                            count = ConvertDouble(polarArray.Primitive, stringEmp, count);

                            count = ConvertString(polarArray.Primitive, stringEmp, count);

                            count = ConvertPoint(polarArray.Primitive, stringEmp, count);

                            count = ConvertLayer(polarArray.Primitive, stringEmp, count);

                            count = ConvertTextStyle(polarArray.Primitive, stringEmp, count);

                            // The recursive call returns the cursor at the method type token,
                            // which is read right after the inner figures.
                            count = ConvertFigure(polarArray.Primitive, stringEmp, count);

                            polarArray.Type = ConvertMethodType(stringEmp[count]);
                            count++;

                            count = ConvertInsertDouble(polarArray.Total, stringEmp, count);

                            count = ConvertInsertDouble(polarArray.View, stringEmp, count);

                            // The same 2 < value < 6 nested block as in the rectangular array
                            // case, with a marker, a count and per-figure sections.
                            if (Convert.ToDouble(stringEmp[1]) < 6 && Convert.ToDouble(stringEmp[1]) > 2)
                            {

                                if (stringEmp[count] == "!NULL")
                                {
                                    count++;
                                    var num = Convert.ToInt32(stringEmp[count]);
                                    count++;
                                    for (int j = 0; j < num; j++)
                                    {
                                        var nestingFigure = new ComplexPrimitive();

                                        count = ConvertConfiguration(nestingFigure, stringEmp, count);

                                        count = ConvertModelOther(nestingFigure, stringEmp, count);

                                        count = ConvertParameter(nestingFigure, stringEmp, count);

                                        count = ConvertDouble(nestingFigure, stringEmp, count);

                                        count = ConvertString(nestingFigure, stringEmp, count);

                                        count = ConvertPoint(nestingFigure, stringEmp, count);

                                        count = ConvertLayer(nestingFigure, stringEmp, count);

                                        count = ConvertTextStyle(nestingFigure, stringEmp, count);

                                        count = ConvertFigure(nestingFigure, stringEmp, count);
                                    }
                                }
                                else
                                {
                                    count++;
                                }

                            }

                            primitive = polarArray;

                        }
                        break;

                    // A sub-primitive is a full composite primitive, read with the same section
                    // sequence as an array's inner primitive. It ends in a recursive ConvertFigure
                    // that appends to the new primitive's own Figures.
                    case "子图元":
                        {
                            count++;

                            // primitive is assigned before reading, so the shared tail below
                            // writes its View data onto this new composite.
                            primitive = new ComplexPrimitive();

                            var complexPrimitive = (ComplexPrimitive)primitive;

                            // Below 2 the older configuration reader is used, matching the array
                            // cases.
                            if (Convert.ToDouble(stringEmp[1]) < 2)
                            {
                                count = ConvertConfiguration0(complexPrimitive, stringEmp, count);
                            }
                            else
                            {
                                count = ConvertConfiguration(complexPrimitive, stringEmp, count);
                            }

                            count = ConvertModelOther(complexPrimitive, stringEmp, count);

                            count = ConvertParameter(complexPrimitive, stringEmp, count);

                            count = ConvertDouble(complexPrimitive, stringEmp, count);

                            count = ConvertString(complexPrimitive, stringEmp, count);

                            count = ConvertPoint(complexPrimitive, stringEmp, count);

                            count = ConvertLayer(complexPrimitive, stringEmp, count);

                            count = ConvertTextStyle(complexPrimitive, stringEmp, count);

                            count = ConvertFigure(complexPrimitive, stringEmp, count);
                        }
                        break;
                }

                // Shared tail for every case: content, result state and value are read into
                // primitive.View after the type-specific fields. Each case must therefore leave
                // count exactly on the content token.
                primitive.View.Content = stringEmp[count];
                count++;

                // The result state is one token mapped by ConvertResultState, and the value after
                // it is parsed inline as a double.
                primitive.View.ResultState = ConvertResultState(stringEmp[count]);
                count++;

                primitive.View.Value = Convert.ToDouble(stringEmp[count]);
                count++;

                // The primitive is attached only after the tail has been read. For an unmatched
                // tag, this assigns the figure's own original Primitive back to it.
                figure.Primitive = primitive;

                // Note is the last token of a figure; the next iteration starts at the following
                // figure's number.
                figure.Note = stringEmp[count];
                count++;

                // Figures are appended to this primitive's Figures in the order their tokens
                // appear.
                readString.Figures.Add(figure);

            }

            // The returned index is the first token after the last figure, and the caller
            // continues reading from it. In the recursive calls above, it lands on the array's or
            // sub-primitive's next field.
            return count;
        }

    }
}
