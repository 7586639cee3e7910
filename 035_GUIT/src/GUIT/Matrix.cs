/*
 * Holds a coordinate frame as three axis tuples plus an origin, and reports each replacement of a
 * whole tuple through NotifyPropertyChanged. Serialization is written by hand. GetObjectData
 * stores a version number and the four tuples under fixed keys, and the protected constructor
 * checks the version and reads the tuples back by the same keys. The parameterless constructor
 * starts with unit axes along x, y and z.
 */
using System;
using System.Runtime.Serialization;
using CommonT;

namespace GUIT
{
    [Serializable]
    public class Matrix : BusinessBase
    {
        /// <summary>
        /// Written under "Version" on save and passed to CheckVersion on load.
        /// </summary>
        private const Int32 _version = 0;

        private ThreeTuple<Double> _xAxis;
        private ThreeTuple<Double> _yAxis;
        private ThreeTuple<Double> _zAxis;
        private ThreeTuple<Double> _origin;

        public Matrix(ThreeTuple<Double> xAxis, ThreeTuple<Double> yAxis, ThreeTuple<Double> zAxis, ThreeTuple<Double> origin)
        {
            _xAxis = xAxis;
            _yAxis = yAxis;
            _zAxis = zAxis;
            _origin = origin;
        }

        public Matrix()
            : this(new ThreeTuple<Double>(1, 0, 0), new ThreeTuple<Double>(0, 1, 0), new ThreeTuple<Double>(0, 0, 1), new ThreeTuple<Double>())
        {
        }

        protected Matrix(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The version is checked before any field is read.
            CheckVersion(info, "Version", _version);
            info.GetValue("_xAxis", ref _xAxis);
            info.GetValue("_yAxis", ref _yAxis);
            info.GetValue("_zAxis", ref _zAxis);
            info.GetValue("_origin", ref _origin);
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("Version", _version);
            info.AddValue("_xAxis", _xAxis);
            info.AddValue("_yAxis", _yAxis);
            info.AddValue("_zAxis", _zAxis);
            info.AddValue("_origin", _origin);
        }

        /// <summary>
        /// Each tuple goes through its own Clone() rather than being passed along as is.
        /// </summary>
        public Matrix Clone()
        {
            return new Matrix(_xAxis.Clone(), _yAxis.Clone(), _zAxis.Clone(), _origin.Clone());
        }

        /// <summary>
        /// Prints the four tuples, each in parentheses, in the order x axis, y axis, z axis,
        /// origin.
        /// </summary>
        public override string ToString()
        {
            return String.Format("({0}), ({1}), ({2}), ({3})", _xAxis, _yAxis, _zAxis, _origin);
        }
        public ThreeTuple<Double> XAxis
        {
            get
            {
                return _xAxis;
            }
            // Notification happens only when a different tuple is assigned here. The setter never
            // sees an edit to a component of the tuple it already holds, and the same holds for
            // the other three axes.
            set
            {
                if (_xAxis != value)
                {
                    _xAxis = value;
                    NotifyPropertyChanged("XAxis");
                }
            }
        }
        public ThreeTuple<Double> YAxis
        {
            get
            {
                return _yAxis;
            }
            set
            {
                if (_yAxis != value)
                {
                    _yAxis = value;
                    NotifyPropertyChanged("YAxis");
                }
            }
        }
        public ThreeTuple<Double> ZAxis
        {
            get
            {
                return _zAxis;
            }
            set
            {
                if (_zAxis != value)
                {
                    _zAxis = value;
                    NotifyPropertyChanged("ZAxis");
                }
            }
        }

        public ThreeTuple<Double> Origin
        {
            get
            {
                return _origin;
            }
            set
            {
                if (_origin != value)
                {
                    _origin = value;
                    NotifyPropertyChanged("Origin");
                }
            }
        }
    }
}
