/*
 * Static bridge that turns geometry primitives into drawing-library entities and adds them to one
 * shared document held in Doc. Doc must be assigned before any member is used. Draw is the usual
 * entry point: it clears the document while keeping the current view, runs a caller-supplied
 * callback that calls the Register overloads, then redraws and raises OnDrawAfter. The active pen
 * color and a stack of line types are document-wide state that apply to entities registered later.
 */
using System;
using System.Collections.Generic;
using Geometry;
using Geometry.Primitive;
using MatrixT;
using MiviTro.Professional.ActionFilters;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Geometry;
using MiviTro.Professional.vdPrimaries;
using CommonT;
using System.Windows.Media.Media3D;

namespace VDHelper
{
    public static class Manager
    {
        public static vdDocument Doc { get; set; }

        /// <summary>
        /// Invoked after every Redraw, so a listener can tell that the screen was refreshed.
        /// </summary>
        public static Action OnDrawAfter; // 画面再描画判定のため

        static Manager()
        {
            _lineTypeStack = new Stack<vdLineType>();
        }

        #region register

        /// <summary>
        /// Binds the entity to Doc and applies the document defaults before adding it. Text styles
        /// go to the style table and everything else goes to the model's entity list.
        /// </summary>
        public static void Register(this vdPrimary primary)
        {
            primary.SetUnRegisterDocument(Doc);
            primary.setDocumentDefaults();
            if (primary is vdTextstyle)
                Doc.TextStyles.AddItem(primary);
            else
                Doc.Model.Entities.AddItem(primary);
        }

        /// <summary>
        /// Type tests run in this order, so ArcVD is matched before Arc. Anything that passes none
        /// of the tests is handled as a PrimitiveCollection.
        /// </summary>
        public static void Register(this IPrimitive primitive)
        {
            if (primitive is Line) Register(primitive as Line);
            else if (primitive is Polyline) Register(primitive as Polyline);
            else if (primitive is ArcVD) Register(primitive as ArcVD);
            else if (primitive is Arc) Register(primitive as Arc);
            else if (primitive is Circle) Register(primitive as Circle);
            else if (primitive is Text) Register(primitive as Text);
            else if (primitive is Geometry.Primitive.Triangle) Register(primitive as Geometry.Primitive.Triangle);
            else if (primitive is Face) Register(primitive as Face);
            else if (primitive is TriangleMesh) Register(primitive as TriangleMesh);
            else Register(primitive as PrimitiveCollection);
        }

        public static void Register(this Line line)
        {
            vdLine vdLine = new vdLine(line.Start.TogPoint(), line.End.TogPoint());

            Register(vdLine);
        }

        /// <summary>
        /// Emits one separate line per consecutive vertex pair, so 4 vertices give 3 lines, and 0
        /// or 1 vertex gives none. The shape is not closed unless the last vertex repeats the
        /// first.
        /// </summary>
        public static void Register(this Polyline line)
        {
            gPoint startPoint = null;

            line.Vertexes.ForAll(vertex =>
            {
                var endPoint = vertex.TogPoint();

                if (startPoint != null)
                {
                    var vdLine = new vdLine(startPoint, endPoint);
                    Register(vdLine);
                }

                startPoint = endPoint;
            });
        }

        public static void Register(this ArcVD arc)
        {
            vdArc vdarc = new vdArc();
            vdarc.Center = arc.Center.TogPoint();
            vdarc.Radius = arc.Radius;
            vdarc.StartAngle = arc.StartAngle;
            vdarc.EndAngle = arc.EndAngle;

            Register(vdarc);
        }

        /// <summary>
        /// The arc is drawn as straight segments through its Vertexes, not as a true arc entity.
        /// </summary>
        public static void Register(this Arc arc)
        {
            new Polyline() { Vertexes = arc.Vertexes }.Register();
        }

        public static void Register(this Circle circle)
        {
            new Polyline() { Vertexes = circle.Vertexes }.Register();
        }

        /// <summary>
        /// Text that is null, empty or whitespace is skipped entirely.
        /// </summary>
        public static void Register(this Text text)
        {
            var str = text.String;

            if (string.IsNullOrWhiteSpace(str))
                return;

            // 回転角の計算
            #region 回転角の計算
            var matrix = text.OToWCS;
            // Picks an in-plane reference direction for the text's normal. World X is used if it
            // is exactly perpendicular to the normal, otherwise world -Y, otherwise Z×normal
            // normalized. For example, a normal of (1,0,0) gives -Y. A normal of (1,1,1)/√3 gives
            // (-1,1,0)/√2.
            var zAxis = matrix.GetZAxis();
            var xAxisSrc = UnitVector.XAxis;
            var yNegAxisSrc = UnitVector.YNegAxis;
            Vector3D xAxisNew;
            if (Vector3D.DotProduct(xAxisSrc, zAxis) == 0)
                xAxisNew = xAxisSrc;
            else if (Vector3D.DotProduct(yNegAxisSrc, zAxis) == 0)
                xAxisNew = yNegAxisSrc;
            else
            {
                xAxisNew = Vector3D.CrossProduct(UnitVector.ZAxis, zAxis);
                xAxisNew.Normalize();
            }

            // The rotation is the angle from that reference to the text's own X axis, measured
            // about the normal.
            var rotate = matrix.GetXAxis().Angle(xAxisNew, zAxis);
            #endregion

            // These set document-wide justification, which stays in effect after this call.
            Doc.ActiveTextHorJustify = text.HorizontalAlignment.ToVdConstHorJust();
            Doc.ActiveTextVerJustify = text.VerticalAlignment.ToVdConstVerJust();

            var vdtext = new vdText()
            {
                TextString = text.String,
                InsertionPoint = matrix.GetOffset().TogPoint(),       // 配置場所
                ExtrusionVector = zAxis.ToVector(),                   // Z軸ベクトル 
                Rotation = rotate,                            // Z回転量度数法
                Height = text.Height,
            };

            Register(vdtext);
        }

        /// <summary>
        /// The first vertex is repeated as the fourth point, so the face is given four vertices.
        /// </summary>
        public static void Register(this Geometry.Primitive.Triangle triangle)
        {
            var pPoints = triangle.Vertexes.TogPoints();

            var gPoints = new gPoints(4);
            gPoints.Add(pPoints[0]);
            gPoints.Add(pPoints[1]);
            gPoints.Add(pPoints[2]);
            gPoints.Add(pPoints[0]);

            var vd3DFace = new vd3DFace();
            vd3DFace.VertexList = gPoints;

            Register(vd3DFace);
        }
        public static void Register(this TriangleMesh mesh)
        {
            // Vertices are converted once. Each triangle holds three indices into that shared
            // list, and again the first index is repeated to fill the fourth slot.
            var vertexes = mesh.Vertexes.TogPoints();

            mesh.Triangles.ForAll(triangle =>
            {
                var gPoints = new gPoints(4);
                gPoints.Add(vertexes[triangle[0]]);
                gPoints.Add(vertexes[triangle[1]]);
                gPoints.Add(vertexes[triangle[2]]);
                gPoints.Add(vertexes[triangle[0]]);

                var vd3DFace = new vd3DFace();
                vd3DFace.VertexList = gPoints;

                Register(vd3DFace);
            });
        }

        /// <summary>
        /// Builds a strip of quads between matching points of the two sides. For example, 3 start
        /// points give 2 quads: (s0,s1,e1,e0) and (s1,s2,e2,e1). EndSides must have at least as
        /// many points as StartSides.
        /// </summary>
        public static void Register(this Face face)
        {
            var start = face.StartSides.TogPoints();
            var end = face.EndSides.TogPoints();

            for (int i = 0; i < start.Count - 1; i++)
            {
                var p = i + 1;
                var gPoints = new gPoints(4);
                gPoints.Add(start[i]);
                gPoints.Add(start[p]);
                gPoints.Add(end[p]);
                gPoints.Add(end[i]);

                var vd3DFace = new vd3DFace();
                vd3DFace.VertexList = gPoints;

                Register(vd3DFace);
            }
        }

        public static void Register(this PrimitiveCollection primitives)
        {
            primitives.ForAll(Register);
        }

        #endregion

        /// <summary>
        /// Doc.New replaces the model layout, so the old view center, view size, world-to-view
        /// matrix and render mode are read first and copied onto the new layout.
        /// </summary>
        public static void Clear()
        {
            #region 新規図面でもとに戻すのはあり得ないので、画面表示のパラメータは退避させておく
            var layout = Doc.Model;
            Matrix matrix = Doc.World2ViewMatrix;
            MiviTro.Render.vdRender.Mode mode = Doc.RenderMode;
            #endregion

            // 新規図面
            Doc.New();
            var newLayout = Doc.Model;
            newLayout.ViewCenter = layout.ViewCenter;
            newLayout.ViewSize = layout.ViewSize;
            Doc.World2ViewMatrix = matrix;
            Doc.RenderMode = mode;
        }

        public static void CancelCommand()
        {
            Doc.CommandAction.Cancel();
        }

        public static void Redraw()
        {
            Doc.Redraw(false);

            if (OnDrawAfter != null) OnDrawAfter(); // 再描画判定のため
        }

        /// <summary>
        /// The parameter shadows the Register methods. It is the caller's callback, run between
        /// clearing and redrawing, and it may be null.
        /// </summary>
        public static void Draw(Action Register)
        {
            Clear();
            if (Register != null) Register();
            Redraw();
        }

        public static void SetPenColor(System.Drawing.Color color)
        {
            Doc.ActivePenColor.SystemColor = color;
        }

        #region 線種に関する操作

        /// <summary>
        /// Its entries are the line types pushed by Push. The top entry is the document's active
        /// line type.
        /// </summary>
        private static Stack<vdLineType> _lineTypeStack;

        public static void Push(vdLineType lineType)
        {
            _lineTypeStack.Push(lineType);
            Doc.ActiveLineType = lineType;
        }

        /// <summary>
        /// Stack.Pop throws InvalidOperationException when the stack is empty. After the last entry
        /// is popped, the active line type stays as the popped one, because there is nothing left
        /// to restore.
        /// </summary>
        public static vdLineType PopLineType()
        {
            var lineType = _lineTypeStack.Pop();

            if (_lineTypeStack.Count > 0)
                Doc.ActiveLineType = _lineTypeStack.Peek();

            return lineType;
        }

        #endregion
    }
}
