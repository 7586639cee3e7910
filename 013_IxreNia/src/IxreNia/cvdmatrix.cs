/*
 * Wraps a MiviTro.Geometry.Matrix for COM as vdmatrix. Transform methods such as RotateX,
 * Translate, ScaleMatrix, Mult and Inverse change the wrapped matrix in place, so the order of
 * calls decides the result, and Init resets it to identity. Element access uses reflection on
 * properties named A followed by the two indices, and enumeration and MatrixProperties copy values
 * out for COM clients.
 */
using System;
using System.Collections.Generic;

using System.Runtime.InteropServices;

using VDrawI5;

namespace IxreNia
{
    [Guid("DA142D0C-8C2B-4a95-BD7C-717A25DBD81A")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(vdmatrix))]
    [ComVisible(true)]
    public class cvdmatrix : vdObject, vdmatrix, System.Collections.IEnumerable
    {

        protected MiviTro.Geometry.Matrix mObj = null;

        /// <summary>
        /// Gives COM clients their own fresh Matrix; the other constructor stores an existing one
        /// by reference, so changes made here show through to its other holders.
        /// </summary>
        public cvdmatrix()
        {
            this.mObj = new MiviTro.Geometry.Matrix();
        }

        internal MiviTro.Geometry.Matrix Wrapper
        {
            get { return mObj; }
        }

        public cvdmatrix(MiviTro.Geometry.Matrix wrapObj)
        {
            this.mObj = wrapObj;
        }

        public object WrapperObject
        {
            get { return this.Wrapper; }
        }

        public int objectptr
        {
            get { return System.Runtime.InteropServices.Marshal.GetIUnknownForObject(Wrapper).ToInt32(); }
        }
        public double this[short Index0, short Index1]
        {
            get
            {
                // Builds the element name from both indices, so [1,2] reads property A12; a pair
                // with no matching property throws.
                string str = "A" + Index0.ToString() + Index1.ToString();
                System.Type type = this.Wrapper.GetType();
                System.Reflection.PropertyInfo property = type.GetProperty(str);
                if (property == null) throw new Exception("Incorrect property parameters");

                // The unboxing cast throws if the property does not hold a double.
                return (double)property.GetValue(this.Wrapper, null);
            }

            set
            {
                string str = "A" + Index0.ToString() + Index1.ToString();
                System.Type type = this.Wrapper.GetType();
                System.Reflection.PropertyInfo property = type.GetProperty(str);
                if (property == null) throw new Exception("Incorrect property parameters");

                property.SetValue(this.Wrapper, value, null);
            }
        }

        public void Init()
        {
            this.Wrapper.IdentityMatrix();
        }

        public void RotateX(double rotvalue)
        {
            this.Wrapper.RotateXMatrix(rotvalue);
        }

        public void RotateY(double rotvalue)
        {
            this.Wrapper.RotateYMatrix(rotvalue);
        }

        public void RotateZ(double rotvalue)
        {
            this.Wrapper.RotateZMatrix(rotvalue);
        }

        public void Translate(double dx, double dy, double dz)
        {
            this.Wrapper.TranslateMatrix(dx, dy, dz);
        }

        public void ScaleMatrix(double xvalue, double yvalue, double zvalue)
        {
            this.Wrapper.ScaleMatrix(xvalue, yvalue, zvalue);
        }

        /// <summary>
        /// mat must be a cvdmatrix; the product replaces this matrix's contents, while mat is only
        /// read.
        /// </summary>
        public void Mult(vdmatrix mat)
        {
            this.Wrapper.Multiply((mat as cvdmatrix).Wrapper);
        }

        public void Inverse()
        {
            this.Wrapper.Invert();
        }

        public vdxyz Rotations
        {
            get
            {
                double x=0.0, y=0.0, z=0.0;
                // Angles are taken from GetInvertion's result rather than from this matrix
                // directly.
                MiviTro.Geometry.Matrix mat = this.Wrapper.GetInvertion();
                MiviTro.Geometry.MatrixProperties.getRotations(mat, out x, out y, out z);
                return new cvdxyz(new MiviTro.Geometry.gPoint(x,y,z));
            }
        }

        public void ExtrudeMatrix(double extrutionX, double extrutionY, double extrutionZ)
        {
            // Applies the ECS-to-WCS transform for the given extrusion vector to this matrix.
            this.Wrapper.ApplyECS2WCS(new MiviTro.Geometry.Vector(extrutionX, extrutionY, extrutionZ));
        }

        public object TransformPt(object point)
        {
            // The point goes in and comes out as a COM variant, converted by Variants.
            MiviTro.Geometry.gPoint p = this.Wrapper.Transform(Variants.Variant2GPoint(point));

            return Variants.GPoint2Variant(p);
        }

        public object MatrixProperties
        {
            get
            {
                // Fixed layout of ten doubles: indices 0 to 2 hold the x, y, z scales, 3 Zangle, 4
                // to 6 Zdir x, y, z, and 7 to 9 Offset x, y, z.
                double[] var = new double[10];
                var[0] = this.Wrapper.Properties.Scales.x;
                var[1] = this.Wrapper.Properties.Scales.y;
                var[2] = this.Wrapper.Properties.Scales.z;
                var[3] = this.Wrapper.Properties.Zangle;
                var[4] = this.Wrapper.Properties.Zdir.x;
                var[5] = this.Wrapper.Properties.Zdir.y;
                var[6] = this.Wrapper.Properties.Zdir.z;
                var[7] = this.Wrapper.Properties.Offset.x;
                var[8] = this.Wrapper.Properties.Offset.y;
                var[9] = this.Wrapper.Properties.Offset.z;
                return var;
            }
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            // Builds a 4x4 copy through the indexer, A00 to A33; the array enumerator yields it
            // row by row (A00, A01 ... A33), and later changes to the matrix are not reflected in
            // it.
            Array mdim = Array.CreateInstance(typeof(double), 4, 4);
            for (short i = 0; i < 4; i++)
            {
                for (short j = 0; j < 4; j++)
                {
                    mdim.SetValue(this[i, j], i, j);
                }
            }

            return mdim.GetEnumerator();
        }

        public string ObjectType
        {
            // Runtime class name of the wrapped matrix in upper case.
            get { return this.Wrapper.GetType().Name.ToUpper(); }
        }

    }
}
