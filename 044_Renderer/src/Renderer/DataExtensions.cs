/*
 * Converts drawing data in both directions between the UIData model (Vertex, Line, PrimitiveBase,
 * ComplexPrimitive) and the MiviTro vd document objects, and builds a RenderObject tree from a
 * ComplexPrimitive. Going to vd, conversions read scale factors and a layer dictionary from a
 * ToVDAssist, plus a list of InsertInfo entries with one entry per nesting level.
 * InitInserInforDict builds lists of that shape for each nested ComplexPrimitive. Coming from vd,
 * vdDocument.Adapt clears and refills the model's layers, styles, line types, expression tables,
 * points and figures, then converts each model-space entity through a FromVDAssist that those
 * earlier steps filled. The value and point helpers keep numbered tables in the model and reuse an
 * entry when an equal value is already stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UIData;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdFigures;
using MiviTro.Geometry;
using GUIT;
using CommonT;
using MiviTro.Professional.ComponentModel;
using MiviTro.Professional.vdCollections;
using System.Windows.Media;
using System.Windows;
using MiviTro.Serialize;
using MiviTro.Render;
using MiviTro.Professional.Constants;
using static MiviTro.Geometry.LUnits;
using static MiviTro.Geometry.AUnits;
using Point = UIData.Point;
using Vertex = UIData.Vertex;
using Matrix = System.Windows.Media.Matrix;

namespace Renderer
{
    /// <summary>
    /// Moves a vertex's point and bulge between the two vertex types. Toward vd it writes plain
    /// coordinates; from vd it registers a shared point entry in the model.
    /// </summary>
    internal static class VertexExtension
    {
        /// <summary>
        /// Copies into an existing vd vertex. Auto-scaled points are multiplied by scalePoint and
        /// divided by scaleGenral, so X = 10 with scalePoint 2 and scaleGenral 4 gives x = 5. Other
        /// points are copied unchanged.
        /// </summary>
        public static void Adapt(this Vertex Vertex, MiviTro.Geometry.Vertex vdVertex, ToVDAssist context,List<InsertInfo> Infos)
        {
            if (Vertex.Point.IsAutoScale)
            {
                vdVertex.x = Vertex.Point.X.Value * context.scalePoint / context.scaleGenral;
                vdVertex.y = Vertex.Point.Y.Value * context.scalePoint / context.scaleGenral;
            }
            else
            {
                vdVertex.x = Vertex.Point.X.Value;
                vdVertex.y = Vertex.Point.Y.Value;
            }
            // Bulge is copied unscaled in both branches.
            vdVertex.Bulge = Vertex.Bulge.Value;
        }

        public static MiviTro.Geometry.Vertex ToVdVertex(this Vertex Vertex, ToVDAssist context,List<InsertInfo> Infos)
        {
            MiviTro.Geometry.Vertex result = new MiviTro.Geometry.Vertex();
            Vertex.Adapt(result,context,Infos);
            return result;
        }

        /// <summary>
        /// Fills a UIData vertex from a vd vertex. The point goes through the model's AddPoint,
        /// which scales it by scalePoint and reuses an existing point entry with equal coordinates,
        /// so vertices at the same spot share one PointEntry.
        /// </summary>
        public static void Adapt(this MiviTro.Geometry.Vertex vdVertex, Vertex vertex, FromVDAssist context)
        {
            vertex.Point = context.Model.AddPoint(vdVertex.VertexPoint, context.scalePoint);
            // Bulge becomes a valid expression whose Content is the number's default ToString
            // text.
            vertex.Bulge = vdVertex.Bulge.ToExpression();
        }

        public static Vertex ToVertex(this MiviTro.Geometry.Vertex vdVertex, FromVDAssist context)
        {
            Vertex result = new Vertex();
            vdVertex.Adapt(result, context);
            return result;
        }
    }

    /// <summary>
    /// Copies the common appearance properties (line weight, layer, pen color, line type and its
    /// scale) between a primitive and a vd figure.
    /// </summary>
    internal static class PrimitiveBaseExtensions
    {
        public static void AdaptTo(this PrimitiveBase primitive, vdFigure vdFigure, ToVDAssist context,List<InsertInfo> Infos)
        {
            // Infos holds one InsertInfo per nesting level, and a count of one is treated as a
            // primitive sitting directly in the root model.
            bool bRoot = Infos.Count == 1;
            
            vdFigure.LineWeight = primitive.LineWeight.ToVdLineWeight();
            // For nested primitives, TempLayer starts as the primitive's own layer name. While it
            // equals the default-layer name, each insert level whose upper-cased InsertLayerName
            // is in LayerDict replaces it, so the primitive takes that insert's layer. Once
            // TempLayer holds another name, later passes only look that name up again.
            if (!bRoot)//需要处理所有图原的图层信息
            {
                primitive.TempLayer = primitive.Layer.Name;
                // The loop runs from the last Infos entry back to index 0; when the list comes
                // from InitInserInforDict, index 0 is the root, whose InsertLayerName is the
                // default-layer name itself.
                for (int i = Infos.Count - 1; i >= 0; i--)//从最外层到最内层依次处理
                {
                    if (primitive.TempLayer == "默认图层")
                    {
                        if (context.LayerDict.ContainsKey(Infos[i].InsertLayerName.ToUpper()))
                        {
                            primitive.TempLayer = Infos[i].InsertLayerName.ToUpper();
                            vdFigure.Layer = context.LayerDict[Infos[i].InsertLayerName.ToUpper()];
                        }
                        else
                        {
                            // When the insert's layer is not in LayerDict, a fresh vd layer is
                            // built from the primitive's own layer.
                            vdFigure.Layer = primitive.Layer.TovdLayer();
                        }
                    }
                    else
                    {
                        //参照时修改图层颜色为对应图层颜色
                        if (context.LayerDict.ContainsKey(primitive.TempLayer.ToUpper()))
                        {
                            vdFigure.Layer = context.LayerDict[primitive.TempLayer.ToUpper()];
                        }
                        else
                        {
                            vdFigure.Layer = primitive.Layer.TovdLayer();
                        }
                    }
                }
            }
            else if (context.LayerDict.ContainsKey(primitive.Layer.Name.ToUpper()))
            {
                vdFigure.Layer  =context.LayerDict[primitive.Layer.Name.ToUpper()];
            }
            else
            {
                vdFigure.Layer = primitive.Layer.TovdLayer();
            }
            // The pen color is taken from the chosen layer after the layer is set, so the
            // primitive's own color is not written to the figure here.
            vdFigure.PenColor = vdFigure.Layer.PenColor;
            vdFigure.LineType = primitive.LineType.ToVdLineType();
            vdFigure.LineTypeScale = primitive.LineTypeScale.Value;
        }

        /// <summary>
        /// Reverse direction. The layer is looked up in vdLayerDict by the vd layer's upper-cased
        /// name; unknown names fall back to the entry keyed "0", and a dictionary without that key
        /// makes the indexer throw KeyNotFoundException.
        /// </summary>
        public static void AdaptFrom(this PrimitiveBase primitive, vdFigure vdFigure, FromVDAssist context)
        {
            primitive.LineWeight = vdFigure.LineWeight.ToLineWeight();
            if (context.vdLayerDict.ContainsKey(vdFigure.Layer.Name.ToUpper()))
            {
                primitive.Layer = context.vdLayerDict[vdFigure.Layer.Name.ToUpper()];
            }
            else
            {
                primitive.Layer = context.vdLayerDict["0"];
            }
            // Color flows from the vd pen color into the primitive's existing Color object.
            vdFigure.PenColor.Adapt(primitive.Color);

            // Line types are matched by exact, case-sensitive name against Model.LineTypes. The
            // last match wins, and with no match the primitive keeps its current line type.
            // vdDocument.Adapt fills LineTypes before it converts entities, so the list is ready
            // here.
            for (int i = 0; i < context.Model.LineTypes.Count; i++)
            {
                if (vdFigure.LineType.Name == context.Model.LineTypes[i].Name)
                {
                    primitive.LineType = context.Model.LineTypes[i];
                }
            }
            
            primitive.LineTypeScale = new Expression<double>() { Content = vdFigure.LineTypeScale.ToString(), ResultState = ExpressionResultState.Valid, Value = vdFigure.LineTypeScale };
        }
    }


    /// <summary>
    /// Line conversions: shared appearance properties go through PrimitiveBaseExtensions, then the
    /// two end points are converted.
    /// </summary>
    internal static class LineExtensions
    {
        public static void Adapt(this Line line, vdLine vdLine, ToVDAssist context, List<InsertInfo> Infos, bool isRoot)
        {
            line.AdaptTo(vdLine, context, Infos);
            // Start and End are cast to UIData.Point and converted through TogPoints with the same
            // context.
            vdLine.StartPoint = ((Point)line.Start).TogPoints(context);
            vdLine.EndPoint = ((Point)line.End).TogPoints(context);
        }


        /// <summary>
        /// Creates a vd line attached to context.Doc without registering it and applies the
        /// document defaults. It adapts the line only after that, so the line's own values
        /// overwrite those defaults.
        /// </summary>
        public static vdLine ToVdLine(this Line line, ToVDAssist context, List<InsertInfo> Infos, bool isRoot)
        {
            vdLine result = new vdLine();
            result.SetUnRegisterDocument(context.Doc);
            result.setDocumentDefaults();
            line.Adapt(result, context, Infos, isRoot);
            return result;
        }

        /// <summary>
        /// Each end point goes through Model.AddPoint scaled by scalePoint, so a line that shares
        /// an end with another entity reuses that PointEntry.
        /// </summary>
        public static void Adapt(this vdLine vdLine, Line line, FromVDAssist context)
        {
            line.AdaptFrom(vdLine, context);
            var Model = context.Model;
            line.Start = Model.AddPoint(vdLine.StartPoint, context.scalePoint);
            line.End = Model.AddPoint(vdLine.EndPoint, context.scalePoint);
        }

        public static Line ToLine(this vdLine vdLine, FromVDAssist context)
        {
            Line result = new Line();
            vdLine.Adapt(result, context);
            return result;
        }
    }

    /// <summary>
    /// Maps linear dimension units in both directions, with the windesk member paired with
    /// MicroStationDecimal. Any value outside the listed cases is cast by its underlying number, so
    /// both methods keep unknown values numerically unchanged.
    /// </summary>
    internal static class DimLunitExtensions
    {
        public static LUnitType ToVdDimLunit(this LinearUnit LinearUnit)
        {
            switch (LinearUnit)
            {
                case LinearUnit.Engineering:
                    return LUnitType.Engineering;
                case LinearUnit.Fractional:
                    return LUnitType.Fractional;
                case LinearUnit.Architectural:
                    return LUnitType.Architectural;
                case LinearUnit.Scientific:
                    return LUnitType.Scientific;
                case LinearUnit.Decimal:
                    return LUnitType.Decimal;
                case LinearUnit.windesk:
                    return LUnitType.MicroStationDecimal;
                default:
                    break;
            }
            return (LUnitType)LinearUnit;
        }

        public static LinearUnit ToDimLunit(this LUnitType LunitType)
        {
            switch (LunitType)
            {
                case LUnitType.Engineering:
                    return LinearUnit.Engineering;
                case LUnitType.Fractional:
                    return LinearUnit.Fractional;
                case LUnitType.Architectural:
                    return LinearUnit.Architectural;
                case LUnitType.Scientific:
                    return LinearUnit.Scientific;
                case LUnitType.Decimal:
                    return LinearUnit.Decimal;
                case LUnitType.MicroStationDecimal:
                    return LinearUnit.windesk;
                default:
                    break;
            }
            return (LinearUnit)LunitType;
        }
    }

    /// <summary>
    /// Same pattern for angular units: five fixed pairings, each mirrored by ToDimAunit, and a
    /// numeric cast for any other value.
    /// </summary>
    internal static class DimAunitExtensions
    {
        public static AUnitType ToVdDimAunit(this AnglarDimensionUnit AnglarDimensionUnit)
        {
            switch (AnglarDimensionUnit)
            {
                case AnglarDimensionUnit.Decdegrees:
                    return AUnitType.DecimalDegree;
                case AnglarDimensionUnit.Degrees:
                    return AUnitType.DegreesMinutesSeconds;
                case AnglarDimensionUnit.Gradians:
                    return AUnitType.CenTesimalDegree;
                case AnglarDimensionUnit.Radians:
                    return AUnitType.NewGrade;
                case AnglarDimensionUnit.Surveyor:
                    return AUnitType.Mill;
                default:
                    break;
            }
            return (AUnitType)AnglarDimensionUnit;
        }

        public static AnglarDimensionUnit ToDimAunit(this AUnitType AunitType)
        {
            switch (AunitType)
            {
                case AUnitType.DecimalDegree:
                    return AnglarDimensionUnit.Decdegrees;
                case AUnitType.DegreesMinutesSeconds:
                    return AnglarDimensionUnit.Degrees;
                case AUnitType.CenTesimalDegree:
                    return AnglarDimensionUnit.Gradians;
                case AUnitType.NewGrade:
                    return AnglarDimensionUnit.Radians;
                case AUnitType.Mill:
                    return AnglarDimensionUnit.Surveyor;
                default:
                    break;
            }
            return (AnglarDimensionUnit)AunitType;
        }
    }







    /// <summary>
    /// Keeps the numbered tables inside a ComplexPrimitive, converts a whole vd document into one,
    /// and builds insert-transform and render data for nested complex primitives.
    /// </summary>
    public static class ComplexPrimitiveExtensions
    {
        
        /// <summary>
        /// Stores a number as a named double expression and returns its name. The value is rounded
        /// to 12 decimals through an "F12" string and parsed back, so 0.1 + 0.2 becomes 0.3 and
        /// matches a stored 0.3. A match returns the existing name and undoes the counter
        /// increment.
        /// </summary>
        private static string AddDoubleExpression(this ComplexPrimitive model, double contentValue)
        {
            int number = model.NextNumberDoubleExpressions++;
            var expressions = model.DoubleExpressions;

            var exp = new ExpressionEntry<double>();
            // With an empty table, the name comes from the counter, so after a reset to zero the
            // first entry is b1.
            if(expressions.Count==0)
            {
                exp.Number = number;
                exp.Name = string.Format("b{0}", number + 1);
                exp.Content = Convert.ToDouble(contentValue.ToString("F12")).ToString();
                exp.Value = Convert.ToDouble(contentValue.ToString("F12"));
            }
            else
            {
                // Every stored value is compared in turn, and the new entry is kept only after all
                // of them differ. Its name comes from the last pass, which is b plus the table
                // count plus one; for example, it is b3 when two entries exist.
                for (int i = 0; i < expressions.Count; i++)
                {
                    if (Convert.ToDouble(contentValue.ToString("F12")) == Convert.ToDouble(expressions[i].Value.ToString("F12")))
                    {
                        model.NextNumberDoubleExpressions--;
                        return expressions[i].Name;
                    }
                    else
                    {
                        exp.Number = number;
                        exp.Name = string.Format("b{0}", i + 2);
                        exp.Content = Convert.ToDouble(contentValue.ToString("F12")).ToString();
                        exp.Value = Convert.ToDouble(contentValue.ToString("F12"));
                    }
                }
            }
            model.DoubleExpressions.Add(exp);
            return exp.Name;
        }

        /// <summary>
        /// Same scheme for strings. Exact ordinal equality finds a duplicate, and Content wraps the
        /// text in single quotes, so abc is stored with Content 'abc'. Names run s1, s2 and so on,
        /// from the counter when the table is empty and from the table count otherwise.
        /// </summary>
        public static string AddStringExpression(this ComplexPrimitive model, string contentValue)
        {
            var expressions = model.StringExpressions;
            var exp = new ExpressionEntry<string>();
            int number = model.NextNumberStringExpressions++;
            if(expressions.Count == 0)
            {
                exp.Number = number;
                exp.Name = string.Format("s{0}", number+1);
                exp.Content = "'" + contentValue + "'";
                exp.Value = contentValue;
            }
            else
            {
                for (int i = 0; i < expressions.Count; i++)
                {
                    if (contentValue == expressions[i].Value)
                    {
                        model.NextNumberStringExpressions--;
                        return expressions[i].Name;
                    }
                    else
                    {
                        exp.Number = number;
                        exp.Name = string.Format("s{0}", i+2);
                        exp.Content = "'" + contentValue + "'";
                        exp.Value = contentValue;
                    }
                }
            }
            model.StringExpressions.Add(exp);
            return exp.Name;
        }

        /// <summary>
        /// Wraps a number as an already valid expression whose Content is the default ToString
        /// text.
        /// </summary>
        public static Expression<double> ToExpression(this double value)
        {
            return new Expression<double> { Content = value.ToString(), ResultState = ExpressionResultState.Valid, Value = value };
        }

        /// <summary>
        /// Item1 becomes the expression text and Item2 its value, so a point coordinate can refer
        /// by name to a double expression such as b1.
        /// </summary>
        private static Expression<double> ToExpression(this Tuple<string, double> xOrY)
        {
            return new Expression<double> { Content = xOrY.Item1, ResultState = ExpressionResultState.Valid, Value = xOrY.Item2 };
        }

        /// <summary>
        /// Finds or adds a point by exact double comparison of both coordinates against each stored
        /// PointEntry. A match returns that entry and undoes the counter increment. A new point is
        /// named p plus the table count plus one, or p1 for an empty table after a counter reset.
        /// </summary>
        public static PointEntry AddPoint(this ComplexPrimitive model, Tuple<string, double> x, Tuple<string, double> y)
        {
            int number = model.NextNumberPoints++;
            var points = model.Points;

            PointEntry point = new PointEntry();
            if (points.Count == 0)
            {
                point.Number= number;
                    point.Name = string.Format("p{0}", number+1);
                    point.X = x.ToExpression();
                    point.Y = y.ToExpression();
            }
            else
            {
                for(int i=0;i<points.Count;i++)
                {
                    if ((x.Item2 == points[i].X.Value) && (y.Item2 == points[i].Y.Value))
                    {
                        model.NextNumberPoints--;
                        return points[i];
                    }
                    else
                    {
                        point.Number = number;
                        point.Name = string.Format("p{0}", i + 2);
                        point.X = x.ToExpression();
                        point.Y = y.ToExpression();
                    }
                }
            }
            model.Points.Add(point);
            return point;
        }

        /// <summary>
        /// Scales a vd point, registers each coordinate in the double table, then finds or adds the
        /// point. With gPoint (3, 4) and scale 2, the coordinates 6 and 8 get b names, and an
        /// existing point at (6, 8) is returned instead of a new one. The coordinate names are
        /// registered even when the point itself is reused.
        /// </summary>
        public static PointEntry AddPoint(this ComplexPrimitive model, gPoint gPoint, double scale)
        {
            var points = model.Points;
            var x = gPoint.x * scale;
            var y = gPoint.y * scale;
            var xName = model.AddDoubleExpression(x);
            var yName = model.AddDoubleExpression(y);
            return model.AddPoint(Tuple.Create(xName, x), Tuple.Create(yName, y));
        }

        /// <summary>
        /// Appends each primitive as a new Figure named f plus the table count plus one, with no
        /// duplicate check. It returns the primitive's PrimitiveType rather than the figure name.
        /// </summary>
        public static string AddFigure(this ComplexPrimitive model, IPrimitive primitive)
        {
            int number = model.NextNumberFigures++;
            var figures = model.Figures;
            var figure = new Figure();
            if (figures.Count == 0)
            {
                figure.Number = number;
                    figure.Name = string.Format("f{0}", number+1);
                    figure.Primitive = primitive;
            }
            else
            {
                for (int i = 0; i < figures.Count; i++)
                {
                    figure.Number = number;
                    figure.Name = string.Format("f{0}",i+2);
                    figure.Primitive = primitive;
                }
            }
            model.Figures.Add(figure);
            return figure.Primitive.PrimitiveType;
        }



        /// <summary>
        /// Walks a ComplexPrimitive tree depth first and records for each node a Transformation
        /// whose Infos is the chain of InsertInfo from the root down to that node. The root is
        /// recognised by an empty parentStack.
        /// </summary>
        public static void InitInserInforDict(this ComplexPrimitive model, Dictionary<ComplexPrimitive, Transformation> transformationDict,
            Transformation tran, List<InsertInfo> parentStack, bool bOpen, Expression<double> sModel, Expression<double> sPaper)
        {
            bool bRoot = parentStack.Count == 0;
             
            // The root records no offset, its own rotationAngle, its BasePoint as center and the
            // default-layer name. A nested node records the insert offset InsertingPoint minus
            // BasePoint, its InsertRotationAngle, InsertingPoint as center and its insert layer
            // name; for example, insert (10, 5) with base (2, 1) gives deltas 8 and 4.
            InsertInfo tmpInsert = new InsertInfo
            {
                XDelta = bRoot ? 0 : model.InsertingPoint.X.Value - model.BasePoint.X.Value,
                YDelta = bRoot ? 0 : model.InsertingPoint.Y.Value - model.BasePoint.Y.Value,
                Ratation = bRoot ? model.rotationAngle.Value : model.InsertRotationAngle.Value,
                XCenter = bRoot ? model.BasePoint.X.Value : model.InsertingPoint.X.Value,
                YCenter = bRoot ? model.BasePoint.Y.Value : model.InsertingPoint.Y.Value,
                 InsertLayerName= bRoot? "默认图层":model.InsertLayer.Name
            };
            

            // The parent's list is copied before appending, so each sibling subtree extends its
            // own chain and never sees the others' entries.
            List<InsertInfo> stack = new List<InsertInfo>(parentStack);
            stack.Add(tmpInsert);

            Transformation tmpTran = new Transformation { Infos = stack };
            // Dictionary.Add throws ArgumentException if the same ComplexPrimitive object is
            // reached twice, so each instance may occur only once in the tree.
            transformationDict.Add(model, tmpTran);

            tran = tmpTran;

            // Nested complex primitives and the inner primitives of rectangular and polar arrays
            // are visited with the extended stack, while bOpen, sModel and sPaper pass down
            // unchanged.
            foreach (var figure in model.Figures)
            {
                var cp = figure.Primitive as ComplexPrimitive;
                if (cp != null)
                {
                    cp.InitInserInforDict(transformationDict, tran, stack, bOpen, sModel, sPaper);
                }

                var ra = figure.Primitive as RectArray;
                if (ra != null)
                {
                    ra.Primitive.InitInserInforDict(transformationDict, tran, stack, bOpen, sModel, sPaper);
                }

                var pa = figure.Primitive as PolarArray;
                if (pa != null)
                {
                    pa.Primitive.InitInserInforDict(transformationDict, tran, stack, bOpen, sModel, sPaper);
                }
            }

        }



        /// <summary>
        /// Rebuilds model from doc. scalePoint is scaleModel / scalePaper, so 100 and 2 give 50,
        /// while height and pen width scale by 1 / scalePaper. Layers, text styles, dimension
        /// styles and line types are loaded before the entities, because entity conversion looks
        /// them up through context and Model.LineTypes.
        /// </summary>
        public static void Adapt(this MiviTro.Professional.vdObjects.vdDocument doc, ComplexPrimitive model, double scaleModel, double scalePaper)
        {
            FromVDAssist context = new FromVDAssist();
            context.Model = model;
            context.scalePoint = scaleModel / scalePaper;
            context.scaleHeight = 1 / scalePaper;
            context.scalePenWidth = 1 / scalePaper;
            var Layers = model.Layers;
            Layers.Clear();
            #region 读取默认图层
            // The default layer set is reloaded and each entry is keyed by both its Mean and its
            // Name. Dictionary.Add throws if any key repeats, including a Mean equal to some Name.
            LayerDictRead.LayerDictReadNew();
            context.vdLayerDict.Clear();
            LayerDictRead.LayersNew.ForAll(item =>//添加默认图层
            {
                context.vdLayerDict.Add(item.Mean, item);
                context.vdLayerDict.Add(item.Name, item);
            });
            #endregion



            // Document layers whose upper-cased name is not a default-layer key are replaced by
            // the "0" entry. A layer is added only if its name is not yet in Layers, and
            // ToDictionary throws ArgumentException if Layers already holds two layers with the
            // same name.
            foreach (vdLayer layer in doc.Layers)
            {
                var newLayer = layer.ToLayer();
                ///判断已存在图层类型，若为默认图层则读取默认图层属性
                if (context.vdLayerDict.ContainsKey(layer.Name.ToUpper()) == false)
                {
                    newLayer = context.vdLayerDict["0"];
                    if (!Layers.ToDictionary(item1 => item1.Name).ContainsKey(newLayer.Name.ToUpper()))
                    {
                        Layers.Add(newLayer);
                    }
                }
                else
                {
                    if (!Layers.ToDictionary(item1 => item1.Name).ContainsKey(newLayer.Name.ToUpper()))//判断当前类型存在性，删除相同类型
                    {
                        Layers.Add(newLayer);
                    }
                }
                
            }

            // Text styles, dimension styles and line types each keep only the first item per
            // upper-cased name and record it in the matching context dictionary for later lookups.
            var textstyles = model.TextStyles;
            textstyles.Clear();
            foreach (vdTextstyle item in doc.TextStyles)
            {
                var textstyle = item.ToTextStyle();
                if (!context.vdTextStyleDict.ContainsKey(item.Name.ToUpper()))
                {
                    textstyles.Add(textstyle);
                    context.vdTextStyleDict.Add(item.Name.ToUpper(), textstyle);
                }
            }

            var dimStyles = model.DimStyles;
            dimStyles.Clear();
            foreach (vdDimstyle item in doc.DimStyles)
            {
                var dimStyle = item.ToDimStyle();
                if (!context.vdDimStyleDict.ContainsKey(item.Name.ToUpper()))
                {
                    dimStyles.Add(dimStyle);
                    context.vdDimStyleDict.Add(item.Name.ToUpper(), dimStyle);
                }
            }

            var lineTypes = model.LineTypes;
            lineTypes.Clear();
            foreach (vdLineType item in doc.LineTypes)
            {
                var lineType = item.ToLineType();
                if (!context.vdLineTypeDict.ContainsKey(item.Name.ToUpper()))
                {
                    lineTypes.Add(lineType);
                    context.vdLineTypeDict.Add(item.Name.ToUpper(), lineType);
                }
            }




            // Both scales are stored as a value together with matching text.
            model.ScaleModel.Value = scaleModel;
            model.ScaleModel.Content = scaleModel.ToString();
            model.ScalePaper.Value = scalePaper;
            model.ScalePaper.Content = scalePaper.ToString();

            // Counters reset to zero before the tables are cleared and refilled, so new entries
            // are named from b1, s1, p1 and f1 onward.
            model.NextNumberDoubleExpressions = 0;
            model.NextNumberPoints = 0;
            model.NextNumberStringExpressions = 0;
            model.NextNumberFigures = 0;

            var doubleExpressions = model.DoubleExpressions;
            doubleExpressions.Clear();
            var stringExpressions = model.StringExpressions;
            stringExpressions.Clear();
            var points = model.Points;
            points.Clear();
            var figures = model.Figures;
            figures.Clear();


            // Only model-space entities are converted, and an entity for which ToPrimitve returns
            // null is dropped without adding a figure.
            var modelEntities = doc.Model.Entities;
            foreach (vdFigure entity in modelEntities)
            {
                IPrimitive primitive = entity.ToPrimitve(context);
                if (primitive != null)
                {
                    model.AddFigure(primitive);
                }
            }
        }

        /// <summary>
        /// Starts a render tree at the root with no parent. The object matrix is the identity
        /// unless IsRotate is set, in which case it rotates about BasePoint.
        /// </summary>
        public static RenderObject ToRenderObject(this ComplexPrimitive primitive, double parentScale, double sc2)
        {

            return primitive.ToRenderObject(primitive.GetMatrix(), null, parentScale, sc2);
        }

        /// <summary>
        /// Builds one RenderObject and recurses. scaleGenral multiplies the parent scale by
        /// ScaleInsert (2 and 0.5 give 1) and is handed to each child. Nested complex primitives
        /// get their insert matrix, arrays get the identity matrix, and other primitives produce no
        /// child; sc2 is passed through unchanged.
        /// </summary>
        internal static RenderObject ToRenderObject(this ComplexPrimitive primitive, Matrix objectMatrix, RenderObject parent, double parentScale, double sc2)
        {
            var obj = new RenderObject();
            obj.Parent = parent;
            obj.Complex = primitive;
            obj.ObjectMatrix = objectMatrix;
            var scaleGenral = parentScale * primitive.ScaleInsert.Value;

            var matrix = Matrix.Identity;
            primitive.Figures.ForAll(figrue =>
            {
                bool add = true;
                var instance = figrue.Primitive;
                if (instance is ComplexPrimitive)
                {
                    var comp = (ComplexPrimitive)instance;
                    obj.Children.Add(comp.ToRenderObject(comp.GetInsertMatrix(), obj, scaleGenral, sc2));
                }
                else if (instance is RectArray)
                {
                    obj.Children.Add(((RectArray)instance).ToRenderObject(matrix, obj, scaleGenral, sc2));
                }
                else if (instance is PolarArray)
                {
                    obj.Children.Add(((PolarArray)instance).ToRenderObject(matrix, obj, scaleGenral, sc2));
                }
                else
                {
                    add = false;
                }

                // Each added child is linked back to the Figure it came from.
                if (add)
                {
                    obj.Children.Last();
                    obj.Children.Last().Figure = figrue;
                }
            });
            return obj;
        }

        /// <summary>
        /// WPF Matrix.RotateAt takes degrees, so rotationAngle is read as degrees about the base
        /// point.
        /// </summary>
        private static Matrix GetMatrix(this ComplexPrimitive primitive)
        {
            var matrix = Matrix.Identity;
            if (primitive.IsRotate)
            {
                var basePoint = primitive.BasePoint;
                matrix.RotateAt(primitive.rotationAngle.Value, basePoint.X.Value, basePoint.Y.Value);
            }
            return matrix;
        }

        /// <summary>
        /// Rotates about the base point when IsInsertRotate is set, then appends a translation from
        /// the base point to the insert point. With base (0, 0), insert (10, 5) and 90 degrees, the
        /// point (1, 0) turns to (0, 1) and lands at (10, 6).
        /// </summary>
        public static Matrix GetInsertMatrix(this ComplexPrimitive primitive)
        {
            var matrix = Matrix.Identity;
            var basePoint = primitive.BasePoint;
            var insertPoint = primitive.InsertingPoint;
            var xb = basePoint.X.Value;
            var yb = basePoint.Y.Value;

            if (primitive.IsInsertRotate)
            {
                matrix.RotateAt(primitive.InsertRotationAngle.Value, xb, yb);
            }
            matrix.Translate(insertPoint.X.Value - xb, insertPoint.Y.Value - yb);
            return matrix;
        }
    }
}
