/*
 * Rebuilds figures, layers, text styles, dimension styles and their leaf values from a flat array
 * of string tokens, as extension methods on ComplexPrimitive and several UIData value types. Every
 * method takes the array and a cursor, reads a fixed or flag-driven run of tokens in a set order,
 * writes them into the target object, and returns the cursor just past the last token it read, so
 * callers must pass each returned value into the next call. ConvertFigure3 does most of the work:
 * for each figure it reads a type token, runs that type's field sequence through the small
 * ConvertInsert* readers, and calls itself again for arrays and nested primitives. Point, hatch
 * pattern and layer names read for a figure are matched against collections already filled on the
 * same ComplexPrimitive, so those sections must be read before the figures. A single token out of
 * place shifts every later read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UIData;
using System.Data.SQLite;
using GUIT;
using Figure = UIData.Figure;

namespace SQL
{
    public static partial class OpenSQLite
    {
        /// <summary>
        /// 转换24号图元
        /// </summary>
        public static int ConvertFigure3(this UIData.ComplexPrimitive readString, string[] stringEmp, int count)
        {
            // Point names are mapped to the PointEntry objects already in readString.Points, so
            // figures share those instances instead of holding separate ones; Points must be
            // filled before this call, and ToDictionary throws if two points share a name.
            Dictionary<string,PointEntry> points = readString.Points.ToDictionary(item => item.Name);
            // The first token is the figure count; each figure then takes its Number, Name, a type
            // token, the type-specific fields and three trailing tokens (view content, view value,
            // note). A count of 0 reads only this token.
            int F_Count = Convert.ToInt32(stringEmp[count]);
            count++;
            for (int i = 0; i < F_Count; i++)
            {
                // A new Figure is created on every pass and is only appended to readString.Figures
                // after all of its tokens are read.
                UIData.Figure figure = new Figure();

                // Convert.ToInt32 throws FormatException when the token is not an integer, which
                // stops the whole parse.
                figure.Number = Convert.ToInt32(stringEmp[count]);
                count += 1;
                figure.Name = stringEmp[count];
                count += 1;
                // The matching case replaces primitive; the figure receives it only after the
                // shared trailing fields below are read.
                UIData.IPrimitive primitive = figure.Primitive;
                // The type token picks the primitive class to build; each case first steps past
                // that token, then reads fields in the exact order the writer produced them.
                switch (stringEmp[count])
                {
                    case "直线":
                        count++;
                        // A line takes 7 tokens after the type token: End name 1, Layer 1,
                        // LineTypeScale 2, Start name 1, View 2.
                        UIData.Line line = new UIData.Line();
                        // ConvertInsertPoint2 reads only a name into the fresh PointEntry; when
                        // the name matches a known point the shared instance replaces it,
                        // otherwise the name-only entry is kept.
                        count = ConvertInsertPoint2(line.End, stringEmp, count);
                        if (points.ContainsKey(line.End.Name))
                        {
                            line.End = points[line.End.Name];
                        }
                        // This call resolves to the Layer overload, which renames through
                        // ConvertLayerNameToChinese but, unlike the ComplexPrimitive overload,
                        // adds nothing to readString.Layers.
                        count = ConvertInsertLayer(line.Layer, stringEmp, count);
                        // TempLayer keeps the converted layer name as a plain string beside the
                        // Layer object.
                        line.TempLayer = line.Layer.Name;
                        // Each ConvertInsertDouble1 call consumes two tokens, the expression text
                        // and its numeric value, with no result state.
                        count = ConvertInsertDouble1(line.LineTypeScale, stringEmp, count);
                        count = ConvertInsertPoint2(line.Start, stringEmp, count);
                        if (points.ContainsKey(line.Start.Name))
                        {
                            line.Start = points[line.Start.Name];
                        }
                        count = ConvertInsertDouble1(line.View, stringEmp, count);
                        primitive = line;
                        break;
                    case "圆":
                        count++;
                        // A circle takes 8 tokens after the type token: Center 1, Layer 1,
                        // LineTypeScale 2, Radius 2, View 2.
                        UIData.Circle circle = new UIData.Circle();
                        count = ConvertInsertPoint2(circle.Center, stringEmp, count);
                        if (points.ContainsKey(circle.Center.Name))
                        {
                            circle.Center = points[circle.Center.Name];
                        }
                        count = ConvertInsertLayer(circle.Layer, stringEmp, count);
                        circle.TempLayer = circle.Layer.Name;
                        count = ConvertInsertDouble1(circle.LineTypeScale, stringEmp, count);
                        count = ConvertInsertDouble1(circle.Radius, stringEmp, count);
                        count = ConvertInsertDouble1(circle.View, stringEmp, count);
                        primitive = circle;
                        break;
                    case "脚本":
                        count++;
                        UIData.ScriptPrimitive scriptPrimitive = new UIData.ScriptPrimitive();
                        // The whole script sits in one token; each "§" in it becomes a CRLF line
                        // break.
                        scriptPrimitive.Script = stringEmp[count].Replace("§", "\r\n");
                        count += 1;
                        primitive = scriptPrimitive;
                        break;
                    case "椭圆":
                        count++;
                        // An ellipse takes 12 tokens after the type token, or 16 when the angle
                        // pair below is present.
                        UIData.Ellipse ellipse = new UIData.Ellipse();
                        count = ConvertInsertPoint2(ellipse.Center, stringEmp, count);
                        if (points.ContainsKey(ellipse.Center.Name))
                        {
                            ellipse.Center = points[ellipse.Center.Name];
                        }
                        count = ConvertInsertLayer(ellipse.Layer, stringEmp, count);
                        ellipse.TempLayer = ellipse.Layer.Name;
                        count = ConvertInsertDouble1(ellipse.LineTypeScale, stringEmp, count);
                        // StartAngle and EndAngle are in the stream only when _fileVersion is
                        // above 40; otherwise they are not read and the ellipse's angle fields are
                        // left untouched.
                        if (_fileVersion > 40)
                        {
                            count = ConvertInsertDouble1(ellipse.StartAngle, stringEmp, count);
                            count = ConvertInsertDouble1(ellipse.EndAngle, stringEmp, count);
                        }
                        count = ConvertInsertDouble1(ellipse.MajorAngle, stringEmp, count);
                        count = ConvertInsertDouble1(ellipse.MajorLength, stringEmp, count);
                        count = ConvertInsertDouble1(ellipse.MijorLength, stringEmp, count);
                        count = ConvertInsertDouble1(ellipse.View, stringEmp, count);
                        primitive = ellipse;
                        break;
                    case "圆弧":
                        count++;
                        // An arc takes 10 tokens after the type token: Center 1, Layer 1, then
                        // four two-token values EndAngle, Radius, StartAngle and View.
                        UIData.Arc arc = new UIData.Arc();
                        count = ConvertInsertPoint2(arc.Center, stringEmp, count);
                        if (points.ContainsKey(arc.Center.Name))
                        {
                            arc.Center = points[arc.Center.Name];
                        }
                        count = ConvertInsertLayer(arc.Layer, stringEmp, count);
                        arc.TempLayer = arc.Layer.Name;
                        count = ConvertInsertDouble1(arc.EndAngle, stringEmp, count);
                        count = ConvertInsertDouble1(arc.Radius, stringEmp, count);
                        count = ConvertInsertDouble1(arc.StartAngle, stringEmp, count);
                        count = ConvertInsertDouble1(arc.View, stringEmp, count);
                        primitive = arc;
                        break;
                    case "多段线":
                        count++;
                        UIData.Polyline polyline = new UIData.Polyline();
                      // Built for each polyline from readString.HatchPatterns, so hatch patterns
                      // must already be loaded and must have unique names or ToDictionary throws.
                      Dictionary<string,UIData.HatchPattern> patterns = readString.HatchPatterns.ToDictionary(item=>item.Name);

                        #region 读取多段线
                        // Only the exact token "T" marks the outline closed; any other token,
                        // including "True", gives false.
                        if (stringEmp[count] == "T")
                        {
                            polyline.IsClosed = true;
                        }
                        else
                        {
                            polyline.IsClosed = false;
                        }
                        count += 1;
                        count = ConvertInsertLayer(polyline.Layer, stringEmp, count);
                        polyline.TempLayer = polyline.Layer.Name;
                        count = ConvertInsertDouble1(polyline.LineTypeScale, stringEmp, count);
                        count = ConvertInsertDouble1(polyline.PenWidth, stringEmp, count);
                        // Flag "1" means a vertex list follows: a count, then for each vertex a
                        // bulge expression (two tokens) and a point name (one token). With a count
                        // of 2 this branch consumes 1 + 1 + 2×3 = 8 tokens. Any other flag sets
                        // Vertexes to null and skips only the flag.
                        if (stringEmp[count] == "1")
                        {
                            count++;
                            int vCount = Convert.ToInt32(stringEmp[count]);
                            count++;
                            for (int j = 0; j < vCount; j++)
                            {
                                Vertex vertex = new Vertex();
                                // Indexing with j assumes the new polyline's Vertexes list starts
                                // empty, so Vertexes[j] is the vertex just added.
                                polyline.Vertexes.Add(vertex);
                                count = ConvertInsertDouble1(polyline.Vertexes[j].Bulge, stringEmp, count);

                                count = ConvertInsertPoint2(polyline.Vertexes[j].Point, stringEmp, count);
                                if (points.ContainsKey(polyline.Vertexes[j].Point.Name))
                                {
                                    polyline.Vertexes[j].Point = points[polyline.Vertexes[j].Point.Name];
                                }

                            }
                        }
                        else
                        {
                            polyline.Vertexes = null;
                            count++;
                        }
                        // The View pair comes after the vertex data and before the fill section.
                        count = ConvertInsertDouble1(polyline.View, stringEmp, count);
                        //数据库版本号大于3
                        if (Convert.ToDouble(stringEmp[1]) > 3 )
                        {
                            #region 数据库版本号大于3
                            // Fill mode takes a single token.
                            polyline.Fillmode = ConvertConstFill2(stringEmp[count]);
                            count++;
                            // Flag "1" means a hatch pattern record follows, read by
                            // ConvertInsertHatchPattern2; any other flag sets the pattern to null
                            // and skips only the flag.
                            if (stringEmp[count] == "1")
                            {
                                count++;
                                HatchPattern hatchPattern = new HatchPattern();
                                count = ConvertInsertHatchPattern2(hatchPattern, stringEmp, count);
                                polyline.HatchPattern = hatchPattern;
                                // A stored name "Default" becomes "SOLID" before the lookup, so it
                                // resolves to the document's SOLID pattern when one exists; an
                                // unmatched name keeps the freshly read pattern object.
                                if (polyline.HatchPattern.Name == "Default")
                                {
                                    polyline.HatchPattern.Name = "SOLID";
                                }
                                if (patterns.ContainsKey(polyline.HatchPattern.Name))
                                {
                                    polyline.HatchPattern = patterns[polyline.HatchPattern.Name];
                                }
                                
                            }
                            else
                            {
                                count++;
                                polyline.HatchPattern = null;
                            }
                           
                            count = ConvertInsertDouble1(polyline.HatchScale, stringEmp, count);
                            count = ConvertInsertDouble1(polyline.HatchAngle, stringEmp, count);
                            // Convert.ToBoolean accepts only "True" or "False" in any letter case,
                            // unlike the "T" flags around it, and throws FormatException for other
                            // text.
                            polyline.DrawBoundary = Convert.ToBoolean(stringEmp[count]);
                            count++;
                            // Only the exact token "T" sets IsSelect; the flag is consumed right
                            // after.
                            if (stringEmp[count] == "T")
                            {
                                polyline.IsSelect = true;
                            }
                            else
                            {
                                polyline.IsSelect = false;
                            }
                            count++;
                            #endregion
                        }
                        primitive = polyline;
                        #endregion
                        break;
                    case "文字":
                        count++;
                        UIData.Text text = new UIData.Text();
                        // Horizontal alignment is one token and decides whether the alignment
                        // point flag below is examined.
                        text.HorizontalAlignment = ConvertHorizontalAlignment(stringEmp[count]);
                        count++;
                        // The alignment point flag is examined only for Left or Center alignment;
                        // for any other alignment one token is skipped without being inspected, so
                        // the stream still holds a token in that slot.
                        if (text.HorizontalAlignment == HorizontalAlignment.Left || text.HorizontalAlignment == HorizontalAlignment.Center)
                        {
                            // Flag "1" means a point name follows and is resolved against the
                            // shared points; any other flag leaves AlignmentPoint null and skips
                            // only the flag.
                            if (stringEmp[count] == "1")
                            {
                                count++;
                                text.AlignmentPoint = new PointEntry();

                                count = ConvertInsertPoint2(text.AlignmentPoint, stringEmp, count);
                                if (points.ContainsKey(text.AlignmentPoint.Name))
                                {
                                    text.AlignmentPoint = points[text.AlignmentPoint.Name];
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
                        // Content is read as a two-token string expression: text and value.
                        count = ConvertInsertString1(text.Content, stringEmp, count);
                        count = ConvertInsertDouble1(text.Height, stringEmp, count);
                        count = ConvertInsertPoint2(text.InsertionPoint, stringEmp, count);
                        if (points.ContainsKey(text.InsertionPoint.Name))
                        {
                            text.InsertionPoint = points[text.InsertionPoint.Name];
                        }
                        count = ConvertInsertLayer(text.Layer, stringEmp, count);
                        text.TempLayer = text.Layer.Name;
                        count = ConvertInsertDouble1(text.LineTypeScale, stringEmp, count);
                        count = ConvertInsertDouble1(text.Rotation, stringEmp, count);
                        // A new TextStyle is created and only its name is read; it is not matched
                        // against readString.TextStyles.
                        text.Style = new TextStyle();
                        count = ConvertInsertTextStyle(text.Style, stringEmp, count);
                        // Vertical alignment is a single token, so the cursor is moved on by hand
                        // after it.
                        text.VerticalAlignment = ConvertVerticalAlignment(stringEmp[count]);
                        count = count + 1;
                        count = ConvertInsertDouble1(text.View, stringEmp, count);
                        count = ConvertInsertDouble1(text.WidthFactor, stringEmp, count);
                        primitive = text;
                        break;
                    case "标注":
                        count++;
                        UIData.Dimension dim = new UIData.Dimension();
                        // A dimension reads four definition points, its text, layer, line
                        // position, scale, rotation and style in this order; each point name is
                        // swapped for a shared point when one matches.
                        count = ConvertInsertPoint2(dim.DefPoint1, stringEmp, count);
                        if (points.ContainsKey(dim.DefPoint1.Name))
                        {
                            dim.DefPoint1 = points[dim.DefPoint1.Name];
                        }
                        count = ConvertInsertPoint2(dim.DefPoint2, stringEmp, count);
                        if (points.ContainsKey(dim.DefPoint2.Name))
                        {
                            dim.DefPoint2 = points[dim.DefPoint2.Name];
                        }
                        count = ConvertInsertPoint2(dim.DefPoint3, stringEmp, count);
                        // DefPoint3 is looked up only when its name is non-empty, so an empty name
                        // always keeps the name-only entry.
                        if (dim.DefPoint3.Name != "" && points.ContainsKey(dim.DefPoint3.Name))
                        {
                            dim.DefPoint3 = points[dim.DefPoint3.Name];
                        }
                        count = ConvertInsertPoint2(dim.DefPoint4, stringEmp, count);
                        if (points.ContainsKey(dim.DefPoint4.Name))
                        {
                            dim.DefPoint4 = points[dim.DefPoint4.Name];
                        }
                        count = ConvertInsertString1(dim.DimText, stringEmp, count);
                        count = ConvertInsertLayer(dim.Layer, stringEmp, count);
                        dim.TempLayer = dim.Layer.Name;
                        count = ConvertInsertPoint2(dim.LinePosition, stringEmp, count);
                        if (points.ContainsKey(dim.LinePosition.Name))
                        {
                            dim.LinePosition = points[dim.LinePosition.Name];
                        }
                        count = ConvertInsertDouble1(dim.LineTypeScale, stringEmp, count);
                        count = ConvertInsertDouble1(dim.Rotation, stringEmp, count);
                        count = ConvertInsertDimStyle(dim.Style, stringEmp, count);
                        // Flag "1" means a text style name follows; any other flag sets TextStyle
                        // to null and skips only the flag.
                        if (stringEmp[count] == "1")
                        {
                            count++;
                            dim.TextStyle = new TextStyle();
                            count = ConvertInsertTextStyle(dim.TextStyle, stringEmp, count);
                        }
                        else
                        {
                            dim.TextStyle = null;
                            count++;
                        }
                        // The dimension type is one token, converted by ConvertDimType.
                        dim.Type = ConvertDimType(stringEmp[count]);
                        count = count + 1;
                        count = ConvertInsertDouble1(dim.View, stringEmp, count);
                        primitive = dim;
                        break;
                    case "矩形阵列":
                        count++;
                        UIData.RectArray rectArray = new UIData.RectArray();
                        // The array's own angle and column values come first; the nested content
                        // follows.
                        count = ConvertInsertDouble1(rectArray.ArrayAngle, stringEmp, count);
                        count = ConvertInsertDouble1(rectArray.Column, stringEmp, count);
                        count = ConvertInsertDouble1(rectArray.ColumnOffSet, stringEmp, count);

                        // The nested content is read into rectArray.Primitive with the same
                        // section sequence a primitive uses, ending in a recursive ConvertFigure3
                        // call that reads the nested figure count and figures; the returned cursor
                        // then carries on with the array's insert point and row fields.
                        count = ConvertConfiguration2(rectArray.Primitive, stringEmp, count);
                        count = ConvertModelOther2(rectArray.Primitive, stringEmp, count);
                        count = ConvertParameter2(rectArray.Primitive, stringEmp, count);
                        count = ConvertDouble2(rectArray.Primitive, stringEmp, count);
                        count = ConvertString2(rectArray.Primitive, stringEmp, count);
                        count = ConvertPoint2(rectArray.Primitive, stringEmp, count);
                        count = ConvertLayer(rectArray.Primitive, stringEmp, count);
                        // Points and layers are read into rectArray.Primitive just before this
                        // call, so nested figures resolve their point names against the nested
                        // Points, not the outer ones.
                        count = ConvertFigure3(rectArray.Primitive, stringEmp, count);
                        // Only "T" sets IsAutoScale; the flag token is consumed just after the
                        // branch.
                        if (stringEmp[count] == "T")
                        {
                            rectArray.RecrtInsertPoint.IsAutoScale = true;
                        }
                        else
                        {
                            rectArray.RecrtInsertPoint.IsAutoScale = false;
                        }
                        count++;
                        count = ConvertInsertDouble1(rectArray.RecrtInsertPoint.X, stringEmp, count);
                        count = ConvertInsertDouble1(rectArray.RecrtInsertPoint.Y, stringEmp, count);
                        count = ConvertInsertDouble1(rectArray.Row, stringEmp, count);
                        count = ConvertInsertDouble1(rectArray.RowOffSet, stringEmp, count);
                        count = ConvertInsertDouble1(rectArray.View, stringEmp, count);
                        primitive = rectArray;
                        break;
                    case "环形阵列":
                        count++;
                        UIData.PolarArray polarArray = new UIData.PolarArray();
                        count = ConvertInsertDouble1(polarArray.FillAngle, stringEmp, count);
                        count = ConvertInsertDouble1(polarArray.ItemAngle, stringEmp, count);
                        // The polar array reads its insert point before its nested content, the
                        // reverse of the rectangular array.
                        if (stringEmp[count] == "T")
                        {
                            polarArray.PolarInsertPoint.IsAutoScale = true;
                        }
                        else
                        {
                            polarArray.PolarInsertPoint.IsAutoScale = false;
                        }
                        count++;
                        count = ConvertInsertDouble1(polarArray.PolarInsertPoint.X, stringEmp, count);
                        count = ConvertInsertDouble1(polarArray.PolarInsertPoint.Y, stringEmp, count);

                        // No ConvertLayer section is read for the polar array's nested primitive,
                        // so its figure section follows the points directly.
                        count = ConvertConfiguration2(polarArray.Primitive, stringEmp, count);
                        count = ConvertModelOther2(polarArray.Primitive, stringEmp, count);
                        count = ConvertParameter2(polarArray.Primitive, stringEmp, count);
                        count = ConvertDouble2(polarArray.Primitive, stringEmp, count);
                        count = ConvertString2(polarArray.Primitive, stringEmp, count);
                        count = ConvertPoint2(polarArray.Primitive, stringEmp, count);
                        count = ConvertFigure3(polarArray.Primitive, stringEmp, count);
                        // The method type is one token, converted by ConvertMethodType.
                        polarArray.Type = ConvertMethodType(stringEmp[count]);
                        count++;
                        count = ConvertInsertDouble1(polarArray.Total, stringEmp, count);
                        count = ConvertInsertDouble1(polarArray.View, stringEmp, count);
                        primitive = polarArray;
                        break;
                    case "子图元":
                        count++;
                        // A nested ComplexPrimitive is built and reads the full section sequence,
                        // including layers and text styles, before recursing into its own figures.
                        primitive = new ComplexPrimitive();
                        ComplexPrimitive cpt = (ComplexPrimitive)primitive;
                        #region 子图元
                        // The configuration reader depends on the numeric value of the array's
                        // second token: below 2 uses ConvertConfiguration0, otherwise
                        // ConvertConfiguration2; the test consumes nothing.
                        if (Convert.ToDouble(stringEmp[1]) < 2)
                        {
                            count = ConvertConfiguration0(cpt, stringEmp, count);
                        }
                        else
                        {
                            count = ConvertConfiguration2(cpt, stringEmp, count);
                        }
                        count = ConvertModelOther2(cpt, stringEmp, count);
                        count = ConvertParameter2(cpt, stringEmp, count);
                        count = ConvertDouble2(cpt, stringEmp, count);
                        count = ConvertString2(cpt, stringEmp, count);
                        count = ConvertPoint2(cpt, stringEmp, count);
                        count = ConvertLayer(cpt, stringEmp, count);
                        count = ConvertTextStyle(cpt, stringEmp, count);
                        count = ConvertFigure3(cpt, stringEmp, count);
                        // The script sections are read only when that second token is above 21,
                        // and they must be read in this order.
                        if (Convert.ToDouble(stringEmp[1]) > 21)
                        {
                            count = ConvertpreScript(cpt, stringEmp, count);
                            count = ConvertpostScript(cpt, stringEmp, count);
                            count = ConvertmapScript(cpt, stringEmp, count);
                            count = ConvertScript2(cpt, stringEmp, count);
                            count = ConvertScript6(cpt, stringEmp, count);
                            count = ConvertScript8(cpt, stringEmp, count);
                            count = ConvertScript10(cpt, stringEmp, count);
                        }
                        #endregion
                        // This case reads no View pair of its own, so the trailing pair after the
                        // switch is its only view data.
                        break;
                }
                
                ////--------------------图元----------------
                primitive.View.Content = stringEmp[count];
                // Shared trailing fields: the token just stored as view content, the next as view
                // value parsed with the current culture, then the note. For cases that already
                // read View inside the switch, these values replace the ones read there.
                count++;
                primitive.View.Value = Convert.ToDouble(stringEmp[count]);
                count++;
                figure.Primitive = primitive;
                figure.Note = stringEmp[count];
                count += 1;
                // Figures are appended in stream order, after any nested figures they contain have
                // been read.
                readString.Figures.Add(figure);
            }
            // The returned cursor points at the first token after the last figure, where the
            // caller's next section begins.
            return count;

        }
        /// <summary>
        /// 转换11号图元
        /// </summary>
        public static int ConvertLayer(this UIData.ComplexPrimitive readString, string[] stringEmp, int count)
        {
            Dictionary<string ,LineType> lineTypeDict = readString.LineTypes.ToDictionary(item=>item.Name.ToUpper());
            // Layer section: a count, then one name token per layer, each passed through
            // ConvertLayerNameToChinese before being appended; a count of 0 reads only the count
            // token.
            int L_Count = Convert.ToInt32(stringEmp[count]);
            count++;
            for (int i = 0; i < L_Count; i++)
            {
                UIData.Layer layer = new Layer();
                layer.Name = stringEmp[count];
                layer.Name = ConvertLayerNameToChinese(layer.Name);
                count += 1;
                readString.Layers.Add(layer);
            }
            return count;
        }
        /// <summary>
        /// 转换7号图元
        /// </summary>
        public static int ConvertTextStyle(this UIData.ComplexPrimitive readString, string[] stringEmp, int count)
        {
            // Text style section: a count, then one name token per style, appended without
            // renaming and without checking for duplicates.
            int T_Count = Convert.ToInt32(stringEmp[count]);
            count++;
            for (int i = 0; i < T_Count; i++)
            {
                UIData.TextStyle textStyle = new TextStyle();
                textStyle.Name = stringEmp[count];
                count += 1;
                readString.TextStyles.Add(textStyle);
            }
            return count;
        }

        /// <summary>
        /// 转换COUNT标注样式数量
        /// 2015-10-7
        /// </summary>
        public static int ConvertDimStyle(this UIData.ComplexPrimitive readString, string[] stringEmp, int count)
        {
            // Same layout as the text style section: a count followed by one name token per
            // dimension style.
            int D_Count = Convert.ToInt32(stringEmp[count]);
            count++;
            for (int i = 0; i < D_Count; i++)
            {
                DimStyle dim = new DimStyle();
                dim.Name = stringEmp[count];
                count = count + 1;
                readString.DimStyles.Add(dim);
            }
            return count;
        }
        /// <summary>
        /// 插入当前层
        /// </summary>
        public static int ConvertInsertLayer(this UIData.ComplexPrimitive readString, string[] stringEmp, int count)
        {
            // Reads one layer name, renames it, appends it to Layers and makes the same object
            // InsertLayer, so the current layer is also in the list; no existing layer of that
            // name is looked up.
            Layer layer = new Layer();
            layer.Name = stringEmp[count];
            layer.Name = ConvertLayerNameToChinese(layer.Name);
            count = count + 1;
            readString.Layers.Add(layer);
            readString.InsertLayer = layer;
            return count;
        }

        /// <summary>
        /// 和颜色匹配
        /// </summary>
        public static int ConvertInsertColor(this UIData.Color color, string[] stringEmp, int count)
        {
            // Reads five tokens in the order A, B, G, R, type, which is not ARGB order, so writer
            // and reader must agree on it; Convert.ToByte throws OverflowException for values
            // outside 0 to 255.
            color.A = Convert.ToByte(stringEmp[count]);
            count++;
            color.B = Convert.ToByte(stringEmp[count]);
            count++;
            color.G = Convert.ToByte(stringEmp[count]);
            count++;
            color.R = Convert.ToByte(stringEmp[count]);
            count++;
            color.Type = ConvertColorType(stringEmp[count]);
            count = count + 1;
            return count;
        }
        /// <summary>
        /// 专用点坐标
        /// </summary>
        public static int ConvertInsertPoint(this UIData.PointEntry point, string[] stringEmp, int count)
        {
            // Two tokens: the name, then an integer number; ConvertInsertPoint2 below is the
            // one-token form.
            point.Name = stringEmp[count];
            count = count + 1;
            point.Number = Convert.ToInt32(stringEmp[count]);
            count = count + 1;
            return count;
        }
        /// <summary>
        /// 专用点坐标2
        /// </summary>
        public static int ConvertInsertPoint2(this UIData.PointEntry point, string[] stringEmp, int count)
        {
            // One token: only the name is set and the point's number is left untouched; callers
            // look the name up afterwards.
            point.Name = stringEmp[count];
            count = count + 1;
            return count;
        }
        /// <summary>
        /// 图元匹配
        /// </summary>
        public static int ConvertInsertPointEntry(this UIData.Point point, string[] stringEmp, int count)
        {
            // Seven tokens: a boolean auto-scale flag, then X and Y as three-token expressions
            // (text, result state, value).
            point.IsAutoScale = Convert.ToBoolean(stringEmp[count]);
            count = count + 1;
            count = ConvertInsertDouble(point.X, stringEmp, count);
            count = ConvertInsertDouble(point.Y, stringEmp, count);
            return count;
        }
        /// <summary>
        /// 图元匹配1
        /// </summary>
        public static int ConvertInsertPointEntry1(this UIData.Point point, string[] stringEmp, int count)
        {
            // Five tokens: the flag, then X and Y as two-token expressions without result state.
            point.IsAutoScale = Convert.ToBoolean(stringEmp[count]);
            count = count + 1;
            count = ConvertInsertDouble1(point.X, stringEmp, count);
            count = ConvertInsertDouble1(point.Y, stringEmp, count);
            return count;
        }



        /// <summary>
        /// 参数
        /// </summary>
        public static int ConvertInsertParameter(this UIData.Parameter parameter, string[] stringEmp, int count)
        {
            // Five fixed tokens (type, advanced flag, group, column count, name), then a marker.
            // When it equals "!NULL", a count follows and then three tokens per subparameter
            // (checked flag, name, value); any other marker sets Subparameters to null and skips
            // only the marker. With 2 subparameters the marker branch consumes 1 + 1 + 6 = 8
            // tokens.
            parameter.Type = stringEmp[count];
            count++;
            parameter.IsAdvanced = Convert.ToBoolean(stringEmp[count]);
            count++;
            parameter.Group = stringEmp[count];
            count = count + 1;
            parameter.CountCol = Convert.ToInt32(stringEmp[count]);
            count = count + 1;
            parameter.Name = stringEmp[count];
            count = count + 1;
            if (stringEmp[count] == "!NULL")
            {
                count = count + 1;
                int pCount = Convert.ToInt32(stringEmp[count]);
                count = count + 1;
                for (int i = 0; i < pCount; i++)
                {
                    UIData.Subparameter subparameter = new Subparameter();
                    subparameter.IsChecked = Convert.ToBoolean(stringEmp[count]);
                    count = count + 1;
                    subparameter.Name = stringEmp[count];
                    count = count + 1;
                    subparameter.Value = stringEmp[count];
                    count = count + 1;
                    parameter.Subparameters.Add(subparameter);
                }
            }
            else
            {
                parameter.Subparameters = null;
                count = count + 1;
            }
            return count;
        }
        /// <summary>
        /// 类型转换
        /// </summary>
        public static int ConvertInsertDouble(this UIData.Expression<double> put,string[] stringEmp,int count)
        {
            put.Content = stringEmp[count];
            count = count + 1;
            put.ResultState = ConvertResultState(stringEmp[count]);
            count = count + 1;
            put.Value = Convert.ToDouble(stringEmp[count]);
            count = count + 1;
            return count;
        }
        /// <summary>
        /// 类型转换1
        /// </summary>
        public static int ConvertInsertDouble1(this UIData.Expression<double> put, string[] stringEmp, int count)
        {
            // Two-token form without result state; ConvertFigure3 reads every numeric field this
            // way.
            put.Content = stringEmp[count];
            count = count + 1;
            put.Value = Convert.ToDouble(stringEmp[count]);
            count = count + 1;
            return count;
        }

        /// <summary>
        /// 类型转换
        /// </summary>
        public static int ConvertInsertDoubleEntry(this UIData.ExpressionEntry<double> put, string[] stringEmp, int count)
        {
            // Six tokens in the order content, name, note, integer number, result state, numeric
            // value.
            put.Content = stringEmp[count];
            count = count + 1;
            put.Name = stringEmp[count];
            count = count + 1;
            put.Note = stringEmp[count];
            count = count + 1;
            put.Number = Convert.ToInt32(stringEmp[count]);
            count = count + 1;
            put.ResultState = ConvertResultState(stringEmp[count]);
            count = count + 1;
            put.Value = Convert.ToDouble(stringEmp[count]);
            count = count + 1;
            return count;
        }

        /// <summary>
        /// 类型转换
        /// </summary>
        public static int ConvertInsertExpressionEntry(this UIData.ExpressionEntry<string> put, string[] stringEmp, int count)
        {
            // Same six-token layout as the double entry, with the value kept as text.
            put.Content = stringEmp[count];
            count = count + 1;
            put.Name = stringEmp[count];
            count = count + 1;
            put.Note = stringEmp[count];
            count = count + 1;
            put.Number = Convert.ToInt32(stringEmp[count]);
            count = count + 1;
            put.ResultState = ConvertResultState(stringEmp[count]);
            count = count + 1;
            put.Value = stringEmp[count];
            count = count + 1;
            return count;
        }

        /// <summary>
        /// 类型转换
        /// </summary>
        public static int ConvertInsertString(this UIData.Expression<string> put, string[] stringEmp, int count)
        {
            // Three tokens: content, result state and a value kept as text.
            put.Content = stringEmp[count];
            count = count + 1;
            put.ResultState = ConvertResultState(stringEmp[count]);
            count = count + 1;
            put.Value = stringEmp[count];
            count = count + 1;
            return count;
        }
        /// <summary>
        /// 类型转换1
        /// </summary>
        public static int ConvertInsertString1(this UIData.Expression<string> put, string[] stringEmp, int count)
        {
            // Two tokens: content and a text value, with no result state.
            put.Content = stringEmp[count];
            count = count + 1;
            put.Value = stringEmp[count];
            count = count + 1;
            return count;
        }

        /// <summary>
        /// 插入当前文字样式
        /// </summary>
        public static int ConvertInsertTextStyle(this UIData.TextStyle textStyle, string[] stringEmp, int count)
        {
            // One token: only the style name is read.
            textStyle.Name = stringEmp[count];
            count = count + 1;
            return count;
        }

        /// <summary>
        /// 插入当前图层
        /// </summary>
        public static int ConvertInsertLayer(this UIData.Layer layer, string[] stringEmp, int count)
        {
            // One token, renamed through ConvertLayerNameToChinese and added to no collection; the
            // figure readers use this overload on each primitive's Layer.
            layer.Name = stringEmp[count];
            layer.Name = ConvertLayerNameToChinese(layer.Name);
            count = count + 1;
            return count;
        }
        /// <summary>
        /// 转换图层名称ChineseName
        /// </summary>
        public static string ConvertLayerNameToChinese(this string ChineseName)
        {
            // Scans LayerDictRead.Layers and returns the Name of the first layer whose Mean equals
            // the input; when none matches, the input is returned unchanged.
            foreach (Layer item in LayerDictRead.Layers)
            {
                if (item.Mean == ChineseName)
                {
                    ChineseName = item.Name;
                    break;
                }
            }
            return ChineseName;
        }

        /// <summary>
        /// 插入当前线型
        /// </summary>
        public static int ConvertInsertLineType(this UIData.LineType lineType, string[] stringEmp, int count)
        {
            // One token: only the line type name is read.
            lineType.Name = stringEmp[count];
            count = count + 1;
            return count;
        }
    }

}
