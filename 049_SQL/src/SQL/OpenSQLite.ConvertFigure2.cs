/*
 * Rebuilds the figures of a complex primitive from a flat array of string tokens, walking the
 * array with an integer cursor that every helper takes and returns advanced. For each figure a
 * type tag picks one branch, and that branch reads the figure's fields in a fixed order through
 * the other OpenSQLite converters. Points that the primitive already holds replace freshly read
 * copies with the same name, so figures share those point objects. Array and sub-primitive figures
 * recurse into this method for their nested primitive, and the token at index 1 acts as a format
 * number that switches some fields on or off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using System.Data.SQLite;

using GUIT;
using Analysis;
using UIData;
using CommonT;

namespace SQL
{
    public static partial class OpenSQLite
    {

        /// <summary>
        /// Reads a count followed by that many figures starting at stringEmp[count] and appends
        /// them to readString.Figures; returns the cursor just past the last token consumed, so the
        /// caller can continue reading from there. Tokens must appear in exactly the order this
        /// method reads them, because any extra or missing token shifts every read after it.
        /// </summary>
        public static int ConvertFigure2(this ComplexPrimitive readString, string[] stringEmp, int count)
        {
            // Maps point names to the primitive's existing point objects; ToDictionary throws if
            // two points share a name. Because the map is built here, readString.Points must
            // already be filled before this runs, as the nested calls below do by running
            // ConvertPoint2 before ConvertFigure2.
            Dictionary<string, PointEntry> points = (readString.Points).ToDictionary(item => item.Name);
            // Example: with count = 10 and stringEmp[10] = "2", two figures are read; the first
            // figure's number is then at 11, its name at 12 and its type tag at 13.
            int numFigure = Convert.ToInt32(stringEmp[count]);
            count++;
            for (int h = 0; h < numFigure; h++)
            {
                Figure f = new Figure();
                f.Number = Convert.ToInt32(stringEmp[count]);
                count++;
                f.Name = stringEmp[count];
                count++;
                // Each recognised tag below replaces this with the primitive built from the
                // tokens.
                IPrimitive primitiveEmp = f.Primitive;//临时图元基类
                string judge = stringEmp[count];
                // The tag token is consumed inside each branch, not here, so every branch starts
                // with count++.
                if (judge.Equals("直线"))
                {
                    count++;
                    Line temp = new Line();
                    // The end point is read before the start point, which must match the order the
                    // tokens were written in.
                    count = ConvertInsertPoint2(temp.End, stringEmp, count);
                    // When the name matches a known point, the shared object replaces the copy
                    // just read, so later edits to that point reach this line too.
                    if ((points).ContainsKey(temp.End.Name))
                    {
                        temp.End = points[temp.End.Name];
                    }
                    // The layer helper fills the object in place, so TempLayer is copied only
                    // after the name has been read.
                    count = ConvertInsertLayer(temp.Layer, stringEmp, count);
                    temp.TempLayer = temp.Layer.Name;
                    count = ConvertInsertDouble1(temp.LineTypeScale, stringEmp, count);
                    count = ConvertInsertPoint2(temp.Start, stringEmp, count);
                    if ((points).ContainsKey(temp.Start.Name))
                    {
                        temp.Start = points[temp.Start.Name];
                    }
                    count = ConvertInsertDouble1(temp.View, stringEmp, count);
                    primitiveEmp = temp;
                }
                else if (judge.Equals("圆"))
                {
                    count++;
                    Circle temp = new Circle();
                    count = ConvertInsertPoint2(temp.Center, stringEmp, count);
                    if ((points).ContainsKey(temp.Center.Name))
                    {
                        temp.Center = points[temp.Center.Name];
                    }
                    count = ConvertInsertLayer(temp.Layer, stringEmp, count);
                    temp.TempLayer = temp.Layer.Name;
                    count = ConvertInsertDouble1(temp.LineTypeScale, stringEmp, count);
                    count = ConvertInsertDouble1(temp.Radius, stringEmp, count);
                    count = ConvertInsertDouble1(temp.View, stringEmp, count);
                    primitiveEmp = temp;
                }
                else if (judge.Equals("圆弧"))
                {
                    count++;
                    Arc temp = new Arc();
                    count = ConvertInsertPoint2(temp.Center, stringEmp, count);
                    if ((points).ContainsKey(temp.Center.Name))
                    {
                        temp.Center = points[temp.Center.Name];
                    }
                    count = ConvertInsertLayer(temp.Layer, stringEmp, count);
                    temp.TempLayer = temp.Layer.Name;
                    // Arc angles come in end, radius, start order, unlike the field order a reader
                    // might expect.
                    count = ConvertInsertDouble1(temp.EndAngle, stringEmp, count);
                    count = ConvertInsertDouble1(temp.Radius, stringEmp, count);
                    count = ConvertInsertDouble1(temp.StartAngle, stringEmp, count);
                    count = ConvertInsertDouble1(temp.View, stringEmp, count);
                    primitiveEmp = temp;
                }
                else if (judge.Equals("多段线"))
                {
                    count++;
                    Polyline temp = new Polyline();
                    // Existing hatch patterns keyed by name, built afresh for each polyline;
                    // duplicate names make ToDictionary throw.
                    Dictionary<string, HatchPattern> hatchPatterns = (readString.HatchPatterns).ToDictionary(item => item.Name);
                    // Only "T" means closed; any other token, including "t" or "True", gives
                    // false.
                    if (stringEmp[count] == "T")
                    {
                        temp.IsClosed = true;
                    }
                    else
                    {
                        temp.IsClosed = false;
                    }
                    count++;

                    count = ConvertInsertLayer(temp.Layer, stringEmp, count);
                    temp.TempLayer = temp.Layer.Name;
                    count = ConvertInsertDouble1(temp.LineTypeScale, stringEmp, count);
                    count = ConvertInsertDouble1(temp.PenWidth, stringEmp, count);
                    // A "1" marks that a vertex count and vertex list follow; any other marker is
                    // a single token, skipped in the else branch, and leaves Vertexes null.
                    if (stringEmp[count] == "1")
                    {
                        count++;
                        int num = Convert.ToInt32(stringEmp[count]);
                        count++;
                        for (int h1 = 0; h1 < num; h1++)
                        {
                            Vertex tempVertex = new Vertex();
                            temp.Vertexes.Add(tempVertex);
                            // The vertex is added first and then reached through index h1 so the
                            // helpers can fill its bulge and point in place.
                            count = ConvertInsertDouble1(temp.Vertexes[h1].Bulge, stringEmp, count);
                            count = ConvertInsertPoint2(temp.Vertexes[h1].Point, stringEmp, count);
                            if ((points).ContainsKey(temp.Vertexes[h1].Point.Name))
                            {
                                temp.Vertexes[h1].Point = points[temp.Vertexes[h1].Point.Name];
                            }
                        }
                    }
                    else
                    {
                        temp.Vertexes = null;
                        count++;
                    }
                    count = ConvertInsertDouble1(temp.View, stringEmp, count);
                    // stringEmp[1] is read as the format number: the fill mode, hatch and
                    // selection tokens exist only when it is above 3, and with a lower number the
                    // cursor skips straight past this block.
                    if (Convert.ToDouble(stringEmp[1]) > 3)
                    {
                        temp.Fillmode = ConvertConstFill2(stringEmp[count]);
                        count++;
                        if (stringEmp[count] == "1")
                        {
                            count++;
                            HatchPattern hatchPattern = new HatchPattern();

                            count = ConvertInsertHatchPattern2(hatchPattern, stringEmp, count);
                            temp.HatchPattern = hatchPattern;
                            // A pattern read with the name "Default" is renamed "SOLID" before the
                            // lookup, so it can resolve to an existing solid pattern.
                            if (temp.HatchPattern.Name == "Default")
                            {
                                temp.HatchPattern.Name = "SOLID";
                            }
                            // When the name is known, the shared pattern object replaces the one
                            // just read, and the fresh copy is dropped.
                            if (hatchPatterns.ContainsKey(temp.HatchPattern.Name))
                            {
                                temp.HatchPattern = hatchPatterns[temp.HatchPattern.Name];
                            }
                        }
                        else
                        {
                            // An absent pattern still takes one marker token, which is skipped
                            // here.
                            count++;
                            temp.HatchPattern = null;
                        }
                        count = ConvertInsertDouble1(temp.HatchScale, stringEmp, count);
                        count = ConvertInsertDouble1(temp.HatchAngle, stringEmp, count);
                        // Convert.ToBoolean accepts only "True" or "False" in any letter case and
                        // throws on other text, unlike the "T" flags around it.
                        temp.DrawBoundary = Convert.ToBoolean(stringEmp[count]);
                        count++;
                        if (stringEmp[count] == "T")
                        {
                            temp.IsSelect = true;
                        }
                        else
                        {
                            temp.IsSelect = false;
                        }
                        count++;
                    }
                    primitiveEmp = temp;
                }
                else if (judge.Equals("文字"))
                {
                    count++;
                    Text temp = new Text();
                    temp.HorizontalAlignment = ConvertHorizontalAlignment(stringEmp[count]);
                    count++;
                    // An alignment point marker is present only for Left or Center alignment; for
                    // every other alignment exactly one token is skipped without being read.
                    if (temp.HorizontalAlignment == HorizontalAlignment.Left || temp.HorizontalAlignment == HorizontalAlignment.Center)
                    {
                        if (stringEmp[count] == "1")
                        {
                            count++;
                            temp.AlignmentPoint = new PointEntry();
                            count = ConvertInsertPoint2(temp.AlignmentPoint, stringEmp, count);
                            if ((points).ContainsKey(temp.AlignmentPoint.Name))
                            {
                                temp.AlignmentPoint = points[temp.AlignmentPoint.Name];
                            }
                        }
                        else
                        {
                            temp.AlignmentPoint = null;
                            count++;
                        }
                    }
                    else
                    {
                        // Skips the placeholder token written for alignments that carry no
                        // alignment point.
                        temp.AlignmentPoint = null;
                        count++;
                    }
                    count = ConvertInsertString1(temp.Content, stringEmp, count);
                    count = ConvertInsertDouble1(temp.Height, stringEmp, count);
                    count = ConvertInsertPoint2(temp.InsertionPoint, stringEmp, count);
                    if ((points).ContainsKey(temp.InsertionPoint.Name))
                    {
                        temp.InsertionPoint = points[temp.InsertionPoint.Name];
                    }
                    count = ConvertInsertLayer(temp.Layer, stringEmp, count);
                    temp.TempLayer = temp.Layer.Name;
                    count = ConvertInsertDouble1(temp.LineTypeScale, stringEmp, count);
                    count = ConvertInsertDouble1(temp.Rotation, stringEmp, count);
                    // A new TextStyle is assigned before the helper fills it in place.
                    temp.Style = new TextStyle();
                    count = ConvertInsertTextStyle(temp.Style, stringEmp, count);
                    temp.VerticalAlignment = ConvertVerticalAlignment(stringEmp[count]);
                    count++;
                    count = ConvertInsertDouble1(temp.View, stringEmp, count);
                    count = ConvertInsertDouble1(temp.WidthFactor, stringEmp, count);
                    primitiveEmp = temp;
                }
                else if (judge.Equals("标注"))
                {
                    count++;
                    Dimension temp = new Dimension();
                    count = ConvertInsertPoint2(temp.DefPoint1, stringEmp, count);
                    if ((points).ContainsKey(temp.DefPoint1.Name))
                    {
                        temp.DefPoint1 = points[temp.DefPoint1.Name];
                    }
                    count = ConvertInsertPoint2(temp.DefPoint2, stringEmp, count);
                    if ((points).ContainsKey(temp.DefPoint2.Name))
                    {
                        temp.DefPoint2 = points[temp.DefPoint2.Name];
                    }
                    count = ConvertInsertPoint2(temp.DefPoint3, stringEmp, count);
                    // A dimension's third point may have an empty name; such a point keeps the
                    // values just read and is not looked up in the map.
                    if (!temp.DefPoint3.Name.Equals("") && (points).ContainsKey(temp.DefPoint3.Name))
                    {
                        temp.DefPoint3 = points[temp.DefPoint3.Name];
                    }                    
                    count = ConvertInsertPoint2(temp.DefPoint4, stringEmp, count);
                    if ((points).ContainsKey(temp.DefPoint4.Name))
                    {
                        temp.DefPoint4 = points[temp.DefPoint4.Name];
                    }
                    count = ConvertInsertString1(temp.DimText, stringEmp, count);
                    count = ConvertInsertLayer(temp.Layer, stringEmp, count);
                    temp.TempLayer = temp.Layer.Name;
                    count = ConvertInsertPoint2(temp.LinePosition, stringEmp, count);
                    if ((points).ContainsKey(temp.LinePosition.Name))
                    {
                        temp.LinePosition = points[temp.LinePosition.Name];
                    }
                    count = ConvertInsertDouble1(temp.LineTypeScale, stringEmp, count);
                    count = ConvertInsertDouble1(temp.Rotation, stringEmp, count);
                    count = ConvertInsertDimStyle(temp.Style, stringEmp, count);
                    // A "1" marks that a text style follows; otherwise one marker token is skipped
                    // and TextStyle stays null.
                    if (stringEmp[count] == "1")
                    {
                        count++;
                        temp.TextStyle = new TextStyle();
                        count = ConvertInsertTextStyle(temp.TextStyle, stringEmp, count);
                    }
                    else
                    {
                        temp.TextStyle = null;
                        count++;
                    }
                    // The dimension type is a single token mapped by ConvertDimType, followed by
                    // the view value.
                    temp.Type = ConvertDimType(stringEmp[count]);
                    count++;
                    count = ConvertInsertDouble1(temp.View, stringEmp, count);
                    primitiveEmp = temp;
                }
                else if (judge.Equals("矩形阵列"))
                {
                    count++;
                    RectArray temp = new RectArray();
                    count = ConvertInsertDouble1(temp.ArrayAngle, stringEmp, count);
                    count = ConvertInsertDouble1(temp.Column, stringEmp, count);
                    count = ConvertInsertDouble1(temp.ColumnOffSet, stringEmp, count);

                    // The nested primitive's sections are read in the same order as for a
                    // sub-primitive, except that no text style section is read here.
                    count = ConvertConfiguration2(temp.Primitive, stringEmp, count);
                    count = ConvertModelOther2(temp.Primitive, stringEmp, count);
                    count = ConvertParameter2(temp.Primitive, stringEmp, count);
                    count = ConvertDouble2(temp.Primitive, stringEmp, count);
                    count = ConvertString2(temp.Primitive, stringEmp, count);
                    count = ConvertPoint2(temp.Primitive, stringEmp, count);
                    count = ConvertLayer(temp.Primitive, stringEmp, count);
                    // Recursion: the nested figures resolve their points against temp.Primitive's
                    // own point list, which ConvertPoint2 filled just before.
                    count = ConvertFigure2(temp.Primitive, stringEmp, count);

                    // The insertion point's settings follow after the whole nested primitive has
                    // been read.
                    if (stringEmp[count] == "T")
                    {
                        temp.RecrtInsertPoint.IsAutoScale = true;
                    }
                    else
                    {
                        temp.RecrtInsertPoint.IsAutoScale = false;
                    }
                    count++;

                    count = ConvertInsertDouble1(temp.RecrtInsertPoint.X, stringEmp, count);
                    count = ConvertInsertDouble1(temp.RecrtInsertPoint.Y, stringEmp, count);
                    count = ConvertInsertDouble1(temp.Row, stringEmp, count);
                    count = ConvertInsertDouble1(temp.RowOffSet, stringEmp, count);
                    count = ConvertInsertDouble1(temp.View, stringEmp, count);
                    primitiveEmp = temp;
                }
                else if (judge.Equals("环形阵列"))
                {
                    count++;
                    PolarArray temp = new PolarArray();
                    // In a polar array, the angles and insertion point come before the nested
                    // primitive, the reverse of the rectangular array.
                    count = ConvertInsertDouble1(temp.FillAngle, stringEmp, count);
                    count = ConvertInsertDouble1(temp.ItemAngle, stringEmp, count);
                    if (stringEmp[count] == "T")
                    {
                        temp.PolarInsertPoint.IsAutoScale = true;
                    }
                    else
                    {
                        temp.PolarInsertPoint.IsAutoScale = false;
                    }
                    count++;
                    count = ConvertInsertDouble1(temp.PolarInsertPoint.X, stringEmp, count);
                    count = ConvertInsertDouble1(temp.PolarInsertPoint.Y, stringEmp, count);

                    // No layer or text style section is read for the nested primitive here, so the
                    // token order differs from the rectangular array.
                    count = ConvertConfiguration2(temp.Primitive, stringEmp, count);
                    count = ConvertModelOther2(temp.Primitive, stringEmp, count);
                    count = ConvertParameter2(temp.Primitive, stringEmp, count);
                    count = ConvertDouble2(temp.Primitive, stringEmp, count);
                    count = ConvertString2(temp.Primitive, stringEmp, count);
                    count = ConvertPoint2(temp.Primitive, stringEmp, count);
                    count = ConvertFigure2(temp.Primitive, stringEmp, count);

                    // The method type and total count follow the nested figures.
                    temp.Type = ConvertMethodType(stringEmp[count]);
                    count++;
                    count = ConvertInsertDouble1(temp.Total, stringEmp, count);
                    count = ConvertInsertDouble1(temp.View, stringEmp, count);
                    primitiveEmp = temp;
                }
                else if (stringEmp[count] == "子图元")
                {
                    // This tag is compared through stringEmp[count] rather than judge, which holds
                    // the same token.
                    count++;
                    primitiveEmp = new ComplexPrimitive();
                    ComplexPrimitive temp = (ComplexPrimitive)primitiveEmp;


                    // Files with a format number below 2 store the configuration section in the
                    // older layout that ConvertConfiguration0 reads.
                    if (Convert.ToDouble(stringEmp[1]) < 2)
                    {
                        count = ConvertConfiguration0(temp, stringEmp, count);
                    }
                    else
                    {
                        count = ConvertConfiguration2(temp, stringEmp, count);
                    }

                    count = ConvertModelOther2(temp, stringEmp, count);
                    count = ConvertParameter2(temp, stringEmp, count);
                    count = ConvertDouble2(temp, stringEmp, count);
                    count = ConvertString2(temp, stringEmp, count);
                    count = ConvertPoint2(temp, stringEmp, count);
                    count = ConvertLayer(temp, stringEmp, count);
                    // A sub-primitive also carries its own text styles, read before its figures so
                    // that nested figures find the layers and styles already loaded.
                    count = ConvertTextStyle(temp, stringEmp, count);
                    count = ConvertFigure2(temp, stringEmp, count);
                }
                // Every figure, whatever its type, ends with three trailer tokens: view content,
                // view value and note.
                primitiveEmp.View.Content = stringEmp[count];
                count++;
                primitiveEmp.View.Value = Convert.ToDouble(stringEmp[count]);
                count++;
                f.Primitive = primitiveEmp;
                f.Note = stringEmp[count];
                count++;
                // Figures are appended, so anything already in readString.Figures is kept.
                readString.Figures.Add(f);
            }
            // The returned cursor points at the first token after the last figure's note.
            return count;
        }
    }
}
