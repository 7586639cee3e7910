using System;

namespace IxreNia
{
    /// <summary>
    /// Conversions between geometry collections and the plain arrays a scripting host exchanges.
    /// Rejected shapes or element types throw a plain Exception with a fixed message, and the inner
    /// cause is dropped.
    /// </summary>
    public static class Variants
    {
        #region vertexes
        /// <summary>
        /// Converts vertexes to a variant type, this function is useful to 
        /// exchange a vertexes object with the scripting enviroment
        /// </summary>
        /// <param name="pts">vertexes</param>
        /// <returns>output value of vertexes converted to a variant type</returns>
        public static object Vertexes2Variant(MiviTro.Geometry.Vertexes pts)
        {
            // Null or empty input gives null rather than an empty array. Otherwise the result is a
            // double[Count,3] with one row per vertex, so two vertices give a 2x3 array.
            if (pts == null || pts.Count == 0)
                return null;
            System.Array arr = Array.CreateInstance(typeof(double), pts.Count, 3);
            int index = 0;
            foreach (MiviTro.Geometry.Vertex pt in pts)
            {
                arr.SetValue(pt.x, index, 0);
                arr.SetValue(pt.y, index, 1);
                arr.SetValue(pt.z, index, 2);
                index++;
            }
            return arr;
        }

        /// <summary>
        /// Converts a variant type to a vertexes type.
        /// Supported variant types are: variant type arrays of double, gpoint, or gpoint
        /// </summary>
        /// <param name="value">variant value to convert to Vertexes type</param>
        /// <returns>output value of variant value converted to Vertexes type</returns>
        public static MiviTro.Geometry.Vertexes Variant2Vertexes(object value)
        {
            // Null gives an empty collection, not null. A non-array, or an array of rank above 2,
            // throws.
            MiviTro.Geometry.Vertexes retVertexes = new MiviTro.Geometry.Vertexes();
            if (value == null)
                return retVertexes;
            if (!value.GetType().IsArray)
                throw new Exception("wrong input value");
            System.Array arr = (Array)value;
            if (arr.Rank == 2)
            {
                // Each row is one point of 2 or 3 columns. Columns are read at indexes 0..2, so
                // the second dimension must start at 0; otherwise GetValue throws and the input is
                // rejected.
                if ((arr.GetUpperBound(1) - arr.GetLowerBound(1) + 1) < 2 ||
                    (arr.GetUpperBound(1) - arr.GetLowerBound(1) + 1) > 3)
                    throw new Exception("wrong input value");
                try
                {
                    // Two columns give x,y with z set to 0.0. The (double) casts unbox, so every
                    // cell must hold a boxed double; an int or float cell throws, and the whole
                    // input is rejected.
                    if ((arr.GetUpperBound(1) - arr.GetLowerBound(1) + 1) == 2)
                    {
                        for (int i = arr.GetLowerBound(0); i <= arr.GetUpperBound(0); i++)
                            retVertexes.Add(new MiviTro.Geometry.Vertex((double)arr.GetValue(i, 0), (double)arr.GetValue(i, 1), 0.0));
                    }
                    else
                    {
                        for (int i = arr.GetLowerBound(0); i <= arr.GetUpperBound(0); i++)
                            retVertexes.Add(new MiviTro.Geometry.Vertex((double)arr.GetValue(i, 0), (double)arr.GetValue(i, 1), (double)arr.GetValue(i, 2)));
                    }
                }
                catch 
                {
                    throw new Exception("wrong input value");
                }
            }
            else if (arr.Rank == 1)
            {
                try
                {
                    // First try reads each element as its own 2- or 3-value array. A plain number
                    // element makes Variant2Vertex throw, which switches to the flat reading
                    // below. A null element yields a default Vertex rather than an error.
                    for (int i = arr.GetLowerBound(0); i <= arr.GetUpperBound(0); i++)
                        retVertexes.Add(Variant2Vertex(arr.GetValue(i)));
                }
                catch
                {
                    // Fallback for a flat array of numbers, read as x,y,z triples: {1,2,3,4,5,6}
                    // gives (1,2,3) and (4,5,6). The count must be a positive multiple of 3, so
                    // flat x,y pairs are rejected here.
                    MiviTro.Geometry.DoubleArray doubles = Variant2Doubles(arr);
                    if(doubles.Count > 2 && doubles.Count % 3 == 0)
                    {
                        for (int i = 0; i < doubles.Count; i+=3)
                            retVertexes.Add(new MiviTro.Geometry.gPoint(doubles[i], doubles[i + 1], doubles[i + 2]));
                    }
                    else
                        throw new Exception("wrong input value");
                }
            }
            else
                throw new Exception("wrong input value");
            return retVertexes;
        }

        /// <summary>
        /// Converts Vertex to a variant type, this function is useful to 
        /// exchange a Vertex with the scripting enviroment
        /// </summary>
        /// <param name="pt">vertex</param>
        /// <returns>output value of vertex converted to a variant type</returns>
        public static object Vertex2Variant(MiviTro.Geometry.Vertex pt)
        {
            if (pt == null)
                return null;
            double[] arr = new double[3];
            arr[0] = pt.x;
            arr[1] = pt.y;
            arr[2] = pt.z;
            return arr;
        }

        private static double ParseValueAsDouble(object value)
        {
            // Doubles and floats are round-tripped through text in the Activator number format. So
            // 0.1f comes back as 0.1 rather than the 0.100000001490116 a direct widening gives.
            if (value is double)
                return System.Double.Parse(((double)value).ToString(MiviTro.Serialize.Activator.GetNumberFormat()), MiviTro.Serialize.Activator.GetNumberFormat());
            else if (value is float)
                return System.Double.Parse(((float)value).ToString(MiviTro.Serialize.Activator.GetNumberFormat()), MiviTro.Serialize.Activator.GetNumberFormat());
            // Any other value, strings included, is parsed from ToString with that same format, so
            // its decimal separator must match. A null value throws here, and every caller catches
            // that.
            return System.Double.Parse(value.ToString(), MiviTro.Serialize.Activator.GetNumberFormat());
        }
        /// <summary>
        /// Converts a variant type to a vertex type.
        /// Supported variant types are: variant type arrays of double, gpoint, or gpoint
        /// </summary>
        /// <param name="value">variant value to convert to Vertex type</param>
        /// <returns>output value of variant value converted to Vertex type</returns>
        public static MiviTro.Geometry.Vertex Variant2Vertex(object value)
        {
            // Null gives a new default Vertex, unlike Variant2GPoint, which returns null. With two
            // values, z keeps whatever the Vertex constructor set.
            MiviTro.Geometry.Vertex retVertex = new MiviTro.Geometry.Vertex();
            if (value == null)
                return retVertex;
            if (!value.GetType().IsArray)
                throw new Exception("wrong input value");
            System.Array arr = (Array)value;
            if (arr.Rank != 1)
                throw new Exception("wrong input value");
            // Elements are read at indexes 0..2 below, so the array must start at index 0.
            int size = (arr.GetUpperBound(0) - arr.GetLowerBound(0) + 1);
            if (size < 2 || size > 3)
                throw new Exception("wrong input value");
            try
            {
                retVertex.x = ParseValueAsDouble(arr.GetValue(0));
                retVertex.y = ParseValueAsDouble(arr.GetValue(1));
                if (size == 3)
                    retVertex.z = ParseValueAsDouble(arr.GetValue(2));
            }
            catch
            {
                throw new Exception("wrong input value");
            }
            return retVertex;
        }
        #endregion vertexes
        #region gpoints
        /// <summary>
        /// Converts points to a variant type, this function is useful to 
        /// exchange a gPoints object with the scripting enviroment
        /// </summary>
        /// <param name="pts">gpoints</param>
        /// <returns>output value of points converted to a variant type</returns>
        public static object GPoints2Variant(MiviTro.Geometry.gPoints pts)
        {
            if (pts == null || pts.Count == 0)
                return null;
            System.Array arr = Array.CreateInstance(typeof(double), pts.Count, 3);
            int index = 0;
            foreach (MiviTro.Geometry.gPoint pt in pts)
            {
                arr.SetValue(pt.x, index, 0);
                arr.SetValue(pt.y, index, 1);
                arr.SetValue(pt.z, index, 2);
                index++;
            }
            return arr;
        }

        /// <summary>
        /// Converts a variant type to a gPoints type.
        /// Supported variant types are: variant type arrays of double, gpoint, or gpoint
        /// </summary>
        /// <param name="value">variant value to convert to gPoints type</param>
        /// <returns>output value of variant value converted to gPoints type</returns>
        public static MiviTro.Geometry.gPoints Variant2GPoints(this object value)
        {
            // Same shape rules as Variant2Vertexes, except that two-column rows use the
            // two-argument gPoint constructor. Being an extension on object, it can be called on
            // any value.
            MiviTro.Geometry.gPoints retPoints = new MiviTro.Geometry.gPoints();
            if (value == null)
                return retPoints;
            if (!value.GetType().IsArray)
                throw new Exception("wrong input value");
            System.Array arr = (Array)value;
            if (arr.Rank == 2)
            {
                if ((arr.GetUpperBound(1) - arr.GetLowerBound(1) + 1) < 2 ||
                    (arr.GetUpperBound(1) - arr.GetLowerBound(1) + 1) > 3)
                    throw new Exception("wrong input value");
                try
                {
                    if ((arr.GetUpperBound(1) - arr.GetLowerBound(1) + 1) == 2)
                    {
                        for (int i = arr.GetLowerBound(0); i <= arr.GetUpperBound(0); i++)
                            retPoints.Add(new MiviTro.Geometry.gPoint((double)arr.GetValue(i, 0), (double)arr.GetValue(i, 1)));
                    }
                    else
                    {
                        for (int i = arr.GetLowerBound(0); i <= arr.GetUpperBound(0); i++)
                            retPoints.Add(new MiviTro.Geometry.gPoint((double)arr.GetValue(i, 0), (double)arr.GetValue(i, 1), (double)arr.GetValue(i, 2)));
                    }
                }
                catch 
                {
                    throw new Exception("wrong input value");
                }
            }
            else if (arr.Rank == 1)
            {
                try
                {
                    for (int i = arr.GetLowerBound(0); i <= arr.GetUpperBound(0); i++)
                        retPoints.Add(Variant2GPoint(arr.GetValue(i)));
                }
                catch
                {
                    // Same flat x,y,z fallback as in Variant2Vertexes.
                    MiviTro.Geometry.DoubleArray doubles = Variant2Doubles(arr);
                    if (doubles.Count > 2 && doubles.Count % 3 == 0)
                    {
                        for (int i = 0; i < doubles.Count; i += 3)
                            retPoints.Add(new MiviTro.Geometry.gPoint(doubles[i], doubles[i + 1], doubles[i + 2]));
                    }
                    else
                        throw new Exception("wrong input value");
                }
            }
            else
                throw new Exception("wrong input value");
            return retPoints;
        }

        /// <summary>
        /// Converts point to a variant type, this function is useful to 
        /// exchange a point with the scripting enviroment
        /// </summary>
        /// <param name="pt">point</param>
        /// <returns>output value of points converted to a variant type</returns>
        public static object GPoint2Variant(this MiviTro.Geometry.gPoint pt)
        {
            if (pt == null)
                return null;
            double[] arr = new double[3];
            arr[0] = pt.x;
            arr[1] = pt.y;
            arr[2] = pt.z;
            return arr;
        }

        /// <summary>
        /// Converts a variant type to a gPoint type.
        /// Supported variant types are: variant type arrays of double, gpoint, or gpoint
        /// </summary>
        /// <param name="value">variant value to convert to gPoint type</param>
        /// <returns>output value of variant value converted to gPoint type</returns>
        public static MiviTro.Geometry.gPoint Variant2GPoint(this object value)
        {
            // Null gives null here, not a default point.
            if (value == null) return null;
            MiviTro.Geometry.gPoint retPoint = new MiviTro.Geometry.gPoint();
            if (!value.GetType().IsArray)
                throw new Exception("wrong input value");
            System.Array arr = (Array)value;
            if (arr.Rank != 1)
                throw new Exception("wrong input value");
            int size = (arr.GetUpperBound(0) - arr.GetLowerBound(0) + 1);
            if (size < 2 || size > 3)
                throw new Exception("wrong input value");
            try
            {
                if (size > 1)
                {
                    retPoint.x = ParseValueAsDouble(arr.GetValue(0));
                    retPoint.y = ParseValueAsDouble(arr.GetValue(1));
                }
                if (size == 3)
                    retPoint.z = ParseValueAsDouble(arr.GetValue(2));
            }
            catch
            {
                throw new Exception("wrong input value");
            }
            return retPoint;
        }
        #endregion gpoints

        #region box
        /// <summary>
        /// Converts a box to a variant type, this function is useful to 
        /// exchange a box object with the scripting enviroment
        /// </summary>
        /// <param name="box"></param>
        /// <returns>output value of box converted to a variant type</returns>
        public static object Box2variant(MiviTro.Geometry.Box box)
        {
            if (box == null)
                return null;
            
            // Layout is [Left, Bottom, Right, Top, ZMin, ZMax]; Variant2Box reads the same order
            // back.
            double[] coords = new double[6];
            coords[0] = box.Left;
            coords[1] = box.Bottom;
            coords[2] = box.Right;
            coords[3] = box.Top;
            coords[4] = box.ZMin;
            coords[5] = box.ZMax;

            return coords;
        }

        /// <summary>
        /// Converts a variant type to a Box type.
        /// Supported variant types are: variant type arrays of doubles, vertices or points
        /// </summary>
        /// <param name="value">variant value to convert to Box type</param>
        /// <returns>output value of variant value converted to Box type</returns>
        public static MiviTro.Geometry.Box Variant2Box(object value)
        {
            // Four values give a box from corners (v0,v1) and (v2,v3), so {0,0,10,5} spans (0,0)
            // to (10,5). Six values add z, with v4 on the first corner and v5 on the second. Null
            // gives an empty list and so throws, and unparsable entries arrive as 0.
            MiviTro.Geometry.DoubleArray darr = Variant2Doubles(value);
            if (darr.Count == 4)
                return new MiviTro.Geometry.Box(new MiviTro.Geometry.gPoint(darr[0], darr[1]), new MiviTro.Geometry.gPoint(darr[2], darr[3]));
            if (darr.Count == 6)
                return new MiviTro.Geometry.Box(new MiviTro.Geometry.gPoint(darr[0], darr[1], darr[4]), new MiviTro.Geometry.gPoint(darr[2], darr[3], darr[5]));
            throw new Exception("Wrong input value");
        }
        #endregion box

        #region byte

        /// <summary>
        /// Converts bytes array to a variant type, this function is useful to 
        /// exchange a bytes array object with the scripting enviroment
        /// </summary>
        /// <param name="bytes">byteArray</param>
        /// <returns>output value of bytes array converted to a variant type</returns>
        public static object BytesArray2Variant(MiviTro.Geometry.ByteArray bytes)
        {
            // Null or empty gives null, not a zero-length array.
            if (bytes == null || bytes.Count == 0)
                return null;
            System.Array arr = Array.CreateInstance(typeof(byte), bytes.Count);
            int index = 0;
            foreach(byte b in bytes)
            {
                arr.SetValue(b, index);
                index++;
            }
            return arr;
        }

        /// <summary>
        /// Converts a variant type to a ByteArray type.
        /// Supported variant types are: variant type arrays of bytes.
        /// </summary>
        /// <param name="value">variant value to convert to ByteArray type</param>
        /// <returns>output value of variant value converted to ByteArray type</returns>
        public static MiviTro.Geometry.ByteArray Variant2Bytes(object value)
        {
            MiviTro.Geometry.ByteArray bytes = new MiviTro.Geometry.ByteArray();
            if (value == null) 
                return bytes;
            if (!value.GetType().IsArray)
                throw new Exception("wrong input value");
            System.Array arr = (Array)value;
            if (arr.Rank != 1)
                throw new Exception("wrong input value");
            try
            {
                // Each element is unboxed to byte, so an int or double array throws and is
                // rejected as a whole.
                foreach (byte d in arr)
                    bytes.AddItem(d);
            }
            catch 
            {
                throw new Exception("wrong input value");
            }
            return bytes;
        }
        #endregion bytes

        #region Doubles
        /// <summary>
        /// Converts doubles array to a variant type, this function is useful to 
        /// exchange a doubles array object with the scripting enviroment
        /// </summary>
        /// <param name="doubles">doublesArray</param>
        /// <returns>output value of doubles array converted to a variant type</returns>
        public static object DoublesArray2Variant(MiviTro.Geometry.DoubleArray doubles)
        {
            if (doubles == null || doubles.Count == 0)
                return null;
            System.Array arr = Array.CreateInstance(typeof(double), doubles.Count);
            int index = 0;
            foreach(double b in doubles)
            {
                arr.SetValue(b, index);
                index++;
            }
            return arr;
        }

        /// <summary>
        /// Converts a variant type to a DoubleArray type.
        /// Supported variant types are: variant type arrays of doubles.
        /// </summary>
        /// <param name="value">variant value to convert to DoubleArray type</param>
        /// <returns>output value of variant value converted to DoubleArray type</returns>
        public static MiviTro.Geometry.DoubleArray Variant2Doubles(object value)
        {
            MiviTro.Geometry.DoubleArray doubles = new MiviTro.Geometry.DoubleArray();
            if (value == null) 
                return doubles;
            if (!value.GetType().IsArray)
                throw new Exception("wrong input value");
            System.Array arr = (Array)value;
            if (arr.Rank != 1)
                throw new Exception("wrong input value");
            try
            {
                double result;
                foreach (object d in arr)
                {
                    // A value that cannot be parsed becomes 0.0 instead of failing, so {2, "abc",
                    // null} gives {2, 0, 0}. The outer catch only guards the enumeration itself.
                    result = 0.0;
                    try
                    {
                        result = ParseValueAsDouble(d);
                    }
                    catch 
                    {
                        result = 0.0;
                    }
                    doubles.Add(result);
                }
            }
            catch 
            {
                throw new Exception("wrong input value");
            }
            return doubles;
        }
        #endregion doubles

        #region strings

        public static object StringsArray2Variant(MiviTro.Professional.vdCollections.StringArray strings)
        {
            if (strings == null || strings.Count == 0)
                return null;
            System.Array arr = Array.CreateInstance(typeof(string), strings.Count);
            int index = 0;
            foreach(string str in strings)
            {
                arr.SetValue(str, index);
                index++;
            }
            return arr;
        }

        public static MiviTro.Professional.vdCollections.StringArray Variant2StringsArray(object value)
        {
            MiviTro.Professional.vdCollections.StringArray strings 
                = new MiviTro.Professional.vdCollections.StringArray();
            if (value == null) 
                return strings;
            if (!value.GetType().IsArray)
                throw new Exception("wrong input value");
            System.Array arr = (Array)value;
            if (arr.Rank != 1)
                throw new Exception("wrong input value");
            try
            {
                // Elements must be strings: any other element type throws and rejects the whole
                // input, while null elements pass the cast.
                foreach (string d in arr)
                    strings.AddItem(d);
            }
            catch
            {
                throw new Exception("wrong input value");
            }
            return strings;
        }
        #endregion strings

        #region Int32Array

        public static object Int32Array2Variant(this MiviTro.Geometry.Int32Array ints)
        {
            if (ints == null || ints.Count == 0)
                return null;
            System.Array arr = Array.CreateInstance(typeof(System.Int32), ints.Count);
            int index = 0;
            foreach(int z in ints)
            {
                arr.SetValue(z, index);
                index++;
            }
            return arr;
        }

        public static MiviTro.Geometry.Int32Array Variant2Int32Array(this object value)
        {
            MiviTro.Geometry.Int32Array ints = new MiviTro.Geometry.Int32Array();
            if (value == null) return ints;
            if (!value.GetType().IsArray)
                throw new Exception("wrong input value");
            System.Array arr = (Array)value;
            if (arr.Rank != 1)
                throw new Exception("wrong input value");
            try
            {
                // Each element goes through ToString and int.Parse, so 5, 5.0 and "5" all give 5,
                // but 2.5 rejects the whole input.
                foreach (object ob in arr)
                    ints.AddItem(int.Parse(ob.ToString()));
            }
            catch 
            {
                throw new Exception("wrong input value");
            }
            return ints;
        }
        #endregion Int32Array
    }
}
