/*
 * Builds a tree of RenderObject nodes that mirrors nested complex primitives, and draws that tree
 * into a vdDocument. Initially sets up a ToVDAssist context and fills its TransformationDict, then
 * calls Transform. TransformRender fixes the scales, registers layers, text styles and a dimension
 * style, and then calls Render. Render converts the visible figures of Complex into vd entities
 * placed by the world matrix, collects their handles and recurses into the children. The paper
 * scale sits in the static usePaper.paper. Only the root node (Parent null) writes it, and every
 * nested model reuses it, so the root must be processed before its descendants, which Render's
 * recursion already does.
 */
using CommonT;
using UIData;
using GUIT;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using MiviTro.Geometry;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdDocumentComponents;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;
using Matrix = System.Windows.Media.Matrix;
namespace Renderer
{
    public class RenderObject
    {
        /// <summary>
        /// Null marks the root, which changes how the paper scale, layers and view filtering
        /// behave.
        /// </summary>
        public RenderObject Parent;

        public ComplexPrimitive Complex;

        /// <summary>
        /// Local placement relative to Parent; GetWorldMatrix composes it with the ancestors'
        /// matrices.
        /// </summary>
        public Matrix ObjectMatrix;
        public List<RenderObject> Children;

        public Figure Figure;

        /// <summary>
        /// Ancestors that hold array figures. HandleArrayParents fills this list.
        /// </summary>
        public List<RenderObject> ArrayParents;

        public static vdDocument Doc;

        public RenderObject()
        {
            Children = new List<RenderObject>();
            ArrayParents = new List<RenderObject>();
        }

        /// <summary>
        /// Multiplies the local matrix by the parent's world matrix, so a point is moved by the
        /// local matrix first. Example: local is a translation of (10,0) and the parent scales by
        /// 2. The point (1,0) becomes (11,0), then (22,0).
        /// </summary>
        private Matrix GetWorldMatrix()
        {
            if (Parent != null)
            {
               return  ObjectMatrix * Parent.GetWorldMatrix();
            }
            return ObjectMatrix;
        }

        /// <summary>
        /// Each child gets this node's ArrayParents, plus this node itself when the child's figure
        /// is an IRPArray. The entries are appended, so calling this twice duplicates them.
        /// Children with a null Figure are skipped together with their whole subtree.
        /// </summary>
        public void HandleArrayParents()
        {
            Children.ForAll(child =>
            {
                if (child.Figure != null)
                {
                    var needAdd = child.Figure.Primitive is IRPArray;
                    child.ArrayParents.AddRange(ArrayParents);
                    if (needAdd)
                    {
                        child.ArrayParents.Add(this);
                    }
                    child.HandleArrayParents();
                }
            });
        }

        /// <summary>
        /// Reads ScaleModel and ScalePaper from this node's Complex, not from model, so Complex
        /// must be set before the call.
        /// </summary>
        public void Initially(ComplexPrimitive model, vdDocument doc, int group, double parentScale, bool bOpen)
        {
            var context = new ToVDAssist();
            context.Doc = doc;
            context.Host = model;
            context.Group = group;
            // Fills the TransformationDict, starting from an identity transformation and an empty
            // insert list. Transform then looks model up in it.
            ComplexPrimitiveExtensions.InitInserInforDict(context.Host, context.TransformationDict, new Transformation(), new List<InsertInfo>(), bOpen, Complex.ScaleModel, Complex.ScalePaper);
            Transform(model, context, parentScale, null);
        }

        /// <summary>
        /// Same as Initially, except that the context group is always 1.
        /// </summary>
        public void InitiallyWithoutRedraw(ComplexPrimitive model, vdDocument doc, double parentScale, bool bOpen)
        {
            var context = new ToVDAssist();
            context.Doc = doc;
            context.Host = model;
            context.Group = 1;
            ComplexPrimitiveExtensions.InitInserInforDict(context.Host, context.TransformationDict, new Transformation(), new List<InsertInfo>(), bOpen, Complex.ScaleModel, Complex.ScalePaper);
            Transform(model, context, parentScale, null);
        }

        /// <summary>
        /// A model with no insert info is skipped together with all its children.
        /// </summary>
        private void Transform(ComplexPrimitive model, ToVDAssist context, double parentScale, List<object> parentHandles)
        {
            var info = context.TransformationDict[model];
            if (info.Infos.Count > 0)
            {
                TransformRender(model, context, parentScale, parentHandles);
            }
        }

        /// <summary>
        /// Static state shared by every RenderObject. Only paper is read here; the root sets it and
        /// nested models inherit it.
        /// </summary>
        public class usePaper
        {
            public static double paper;
            public static double sc1;
            public static ComplexPrimitive complex;
        }

        private void TransformRender(ComplexPrimitive model, ToVDAssist context, double parentScale, List<object> parentHandles)
        {
            var doc = context.Doc;
            // Example: parentScale 2 and ScaleInsert 0.5 give 1. This value then becomes sModel
            // and the scale passed on to the children.
            var scaleGenral = parentScale * model.ScaleInsert.Value;

            context.scaleGenral = scaleGenral;
            context.sModel = context.scaleGenral;
            if (Parent == null)
            { RenderObject.usePaper.paper = model.ScalePaper.Value; }
            context.sPaper = usePaper.paper;
            model.ScalePaper.Value = usePaper.paper;
            model.ScalePaper.Content = usePaper.paper.ToString();
            // Point, pen-width and text-height scaling all use the paper scale.
            context.scalePoint = model.ScalePaper.Value;
            context.scalePenWidth = model.ScalePaper.Value;
            context.scaleHeight = model.ScalePaper.Value;

            // Styles are registered before Render, so the context dictionaries already hold this
            // model's entries when its figures are converted.
            Layer(model, context);
            TextStyle(model, context);
            DimStyle(model, context, parentScale);
            Render(model, context, parentScale, parentHandles);
        }

        /// <summary>
        /// Also called directly for array children, where model is the array's inner primitive.
        /// That is why scaleGenral is recomputed here instead of being taken from TransformRender.
        /// </summary>
        private void Render(ComplexPrimitive model, ToVDAssist context, double parentScale, List<object> parentHandles)
        {
            double scaleGenral = parentScale * model.ScaleInsert.Value;
            context.scaleGenral = scaleGenral;
            if (Complex != null)
            {
                var worldMatrix = GetWorldMatrix().TovdMatrix();
                var entities = context.Doc.Model.Entities;
                //Primitive entity to MiviTro entity    
                Complex.Figures.Where(figure => IsShow(figure, context) && figure.Primitive is PrimitiveBase).ForAll(figure =>
                {
                    var primitive = figure.Primitive;
                    var infos = context.TransformationDict[model].Infos;
                    // A figure counts as root only when exactly one insert info leads to this
                    // model.
                    var isRoot = context.TransformationDict[model].Infos.Count == 1;
                    var vdFigure = primitive.ToVdFigure(context, infos, isRoot);
                    vdFigure.Transformby(worldMatrix);
                    entities.AddItem(vdFigure);
                    var handle = vdFigure.Handle;
                    // At the top level each figure keeps its own handle list. Inside a nested
                    // insert, handles are appended to the list passed down, so all entities of
                    // that insert end up on one top-level figure.
                    if (parentHandles == null)
                    {
                        figure.Handles = new List<object> { handle };
                    }
                    else
                    {
                        parentHandles.Add(handle);
                    }
                }
                );
            }

            Children.ForAll(item =>
            {
                var childFigure = item.Figure;
                if (IsShow(childFigure, context))
                {
                    // The first level below the root starts the shared handle list on the child
                    // figure. Deeper levels keep passing the same list.
                    List<Object> relativeHandles = parentHandles;
                    if (parentHandles == null)
                    {
                        if (childFigure.Handles == null)
                        {
                            childFigure.Handles = new List<object>();
                        }
                        relativeHandles = childFigure.Handles;
                    }
                    if (item.Complex != null)
                    {
                        item.Transform(item.Complex, context, scaleGenral, relativeHandles);
                    }
                    // Array children have no Complex of their own. Their inner primitive is
                    // rendered with the context scales and styles left by the enclosing model.
                    if (item.Complex == null && item.Figure.Primitive is RectArray)
                    {
                        item.Render(((RectArray)item.Figure.Primitive).Primitive, context, scaleGenral, relativeHandles);
                    }
                    if (item.Complex == null && item.Figure.Primitive is PolarArray)
                    {
                        item.Render(((PolarArray)item.Figure.Primitive).Primitive, context, scaleGenral, relativeHandles);
                    }
                }
            }
            );
        }

        /// <summary>
        /// Adds to the document only those model layers that have an entry in LayerDictRead.Layers.
        /// The model name is uppercased but the stored name is compared as it is, so only uppercase
        /// stored names can match. LayerDict, keyed by the uppercase name, keeps each layer from
        /// being added twice.
        /// </summary>
        private void Layer(ComplexPrimitive model, ToVDAssist context)
        {
            var doc = context.Doc;
            vdLayers layers = doc.Layers;
            vdLayer vdLayer;
            foreach (Layer item in model.Layers)
            {
                foreach (Layer layer in LayerDictRead.Layers)
                {
                    if (item.Name.ToUpper() == layer.Name)
                    {
                        vdLayer = layer.TovdLayer();
                        if (context.LayerDict.ContainsKey(item.Name.ToUpper()))
                        {
                            break;
                        }
                        layers.Add(vdLayer);
                        context.LayerDict.Add(item.Name.ToUpper(), vdLayer);
                        break;
                    }
                }
            }
            // Nested models also register the layer they were inserted on.
            if (Parent != null)
            {
                foreach (Layer layer in LayerDictRead.Layers)
                {
                    if (model.InsertLayer.Name.ToUpper() == layer.Name)
                    {
                        vdLayer = layer.TovdLayer();
                        if (context.LayerDict.ContainsKey(layer.Name.ToUpper()))
                        {
                            break;
                        }
                        layers.Add(vdLayer);
                        context.LayerDict.Add(layer.Name.ToUpper(), vdLayer);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Matches style names exactly, with case. A matched style is added to the document once.
        /// </summary>
        private void TextStyle(ComplexPrimitive model, ToVDAssist context)
        {
            var doc = context.Doc;
            vdTextstyles textStyles = doc.TextStyles;
            foreach (var textStyle in model.TextStyles)
            {
                foreach (var textStyle_item in LayerDictRead.TextStyles)
                {
                    if (textStyle.Name == textStyle_item.Name)
                    {
                        if (!context.TextStyleDict.ContainsKey(textStyle.Name))
                        {
                            var vdTextstyle = textStyle_item.ToVdTextstyle();
                            textStyles.Add(vdTextstyle);
                            context.TextStyleDict.Add(textStyle.Name, vdTextstyle);
                        }
                    }
                    else if (!LayerDictRead.TextStyles.Any(s => s.Name == textStyle.Name))
                    {
                        textStyle.Name = LayerDictRead.TextStyles[0].Name;
                        if (!context.TextStyleDict.ContainsKey(textStyle.Name))
                        {
                            var vdTextstyle = LayerDictRead.TextStyles[0].ToVdTextstyle();
                            textStyles.Add(vdTextstyle);
                            context.TextStyleDict.Add(vdTextstyle.Name, vdTextstyle);
                        }
                    }
                }
            }
        }

        private void DimStyle(ComplexPrimitive model, ToVDAssist context, double parentScale)
        {
            var doc = context.Doc;
            // Repeats the paper-scale capture from TransformRender, so this method behaves the
            // same if it is called on its own.
            if (Parent == null)
            { RenderObject.usePaper.paper = model.ScalePaper.Value; }
            double c = usePaper.paper;
            model.ScalePaper.Value = usePaper.paper;
            model.ScalePaper.Content = usePaper.paper.ToString();
            vdDimstyles dimStyles = doc.DimStyles;
            // One dimension style exists per model-scale and paper-scale pair. Example: sModel 1
            // and paper 100 give "CYNEVIK-1-100".
            var str_dimstyle_name = "CYNEVIK-" + context.sModel.ToString() + "-" + c.ToString();
            if (!context.DimStyleDict.ContainsKey(str_dimstyle_name.ToUpper()))
            {
                var dimStyle = new DimStyle();
                var newDimStyle = dimStyle.ToVdDimstyle(context.Doc, model, context.sModel, c);
                dimStyles.Add(newDimStyle);
                // The style is stored under the name the converted DimStyle carries, uppercased.
                context.DimStyleDict.Add(dimStyle.Name.ToUpper(), newDimStyle);
            }
        }

        /// <summary>
        /// A null figure, or a node without Complex, is always shown.
        /// </summary>
        private bool IsShow(Figure item, ToVDAssist context)
        {
            if (item == null || Complex == null)
            {
                return true;
            }
            bool hide = false;
            // Math.Round rounds halves to the even number, so 2.5 gives 2 and 3.5 gives 4.
            int viewGroupNumber = (int)System.Math.Round(item.Primitive.View.Value);
            // For an array, the view number is taken from its inner primitive.
            if (item.Primitive is IRPArray)
            {
                viewGroupNumber = (int)System.Math.Round((((IRPArray)item.Primitive).Primitive).View.Value);
            }
            if (!Complex.IsRetainView)
            {
                if (Parent == null)
                {
                    // At the root, view 0 is always shown. Other views are shown only if the
                    // context's view group contains them.
                    if (viewGroupNumber != 0 && !context.ViewGroup().Contains(viewGroupNumber))
                    {
                        hide = true;
                    }
                }
                else
                {
                    // In a nested model that does not retain views, a figure is shown only when
                    // its view equals the model's rounded ViewFiltered. View 0 gets no special
                    // treatment here.
                    if (viewGroupNumber != (int)System.Math.Round(this.Complex.ViewFiltered.Value))
                    {
                        hide = true;
                    }
                }
            }
            else
            {
                if (viewGroupNumber != 0 && !context.ViewGroup().Contains(viewGroupNumber))
                {
                    hide = true;
                }
            }
            return !hide;
        }
    }
}
