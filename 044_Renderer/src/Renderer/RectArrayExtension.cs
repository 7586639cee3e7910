/*
 * Expands a rectangular array into a tree of render objects. A parent node with no complex holds
 * one child per grid cell, and each child is the array's primitive rendered with its insert matrix
 * combined with that cell's matrix. Cell matrices go row by row: the column and row offsets are
 * scaled by sc2/sc1, the offset vector is rotated by the array angle, and the result is added to a
 * translation to the insert point.
 */
using System.Collections.Generic;
using UIData;
using UIData.Resources.Extensions;
using System.Windows.Media;
using CommonT;
namespace Renderer
{
    internal static class RectArrayExtensions
    {
        public static void Adapt(this RectArray rect, ToVDAssist context, double parentScale)
        {
        }

        /// <summary>
        /// objectMatrix is stored only on the parent, while children get their own primMatrix*cell
        /// matrices. With WPF's row-vector convention, the primitive's insert matrix is applied
        /// first and the cell placement second.
        /// </summary>
        public static RenderObject ToRenderObject(this RectArray rect, Matrix objectMatrix,
            RenderObject parent, double sc1, double sc2)
        {
            var renderObject = new RenderObject();
            renderObject.Parent = parent;
            renderObject.Complex = null;
            renderObject.ObjectMatrix = objectMatrix;
            var primitive=rect.Primitive;
            var primMatrix=primitive.GetInsertMatrix();
            GetMatrixes(rect,sc1,sc2).ForAll(delegate(Matrix matrix)
                {
                    var child=primitive.ToRenderObject(primMatrix*matrix,renderObject,sc1,sc2);
                    renderObject.Children.Add(child);
                }
                );

            return renderObject;
        }

        private static List<Matrix> GetMatrixes(this RectArray rect,double sc1,double sc2)
        {
            var point = rect.RecrtInsertPoint;
            // Offsets are rescaled by sc2/sc1; with equal scales they pass through unchanged.
            var rectColumn = rect.ColumnOffSet.Value * sc2 / sc1;
            var rectRow = rect.RowOffSet.Value * sc2 / sc1;

            Matrix rotate = Matrix.Identity; 
            // WPF Matrix.Rotate takes degrees, so ArrayAngle is used in degrees here.
            rotate.Rotate(rect.ArrayAngle.Value);
                 
            Matrix tran = Matrix.Identity;
            tran.Translate(point.X.Value, point.Y.Value);

            var matrixs = new List<Matrix>();
            // Cells go in row-major order, and 2 rows by 3 columns give 6 matrices. A count of
            // zero or less gives no cells, and a fractional count rounds up, so 2.5 gives 3.
            for (int i = 0; i < rect.Row.Value; i++)
            {
                for (int j = 0; j < rect.Column.Value; j++)
                {
                    var vector = new System.Windows.Point(j * rectColumn,
                        i * rectRow);

                    // Rotating the offset turns the grid about the insert point: at 90°, the cell
                    // at j=1 with a column offset of 10 moves from (10,0) to about (0,10).
                    vector = rotate.Transform(vector);
                    // Matrix is a struct, so this copies the base translation and each cell starts
                    // from the insert point.
                    var matrix = tran;
                    matrix.Translate(vector.X, vector.Y);
                    matrixs.Add(matrix);              
                }
            }

            return matrixs;
        }
    }
}
