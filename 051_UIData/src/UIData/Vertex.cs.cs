/*
 * Defines a serializable polyline vertex: a point entry plus a bulge expression, both
 * change-notifying. Custom serialization writes a version number and both fields, and the
 * protected constructor reads them back under the same keys.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using CommonT;
using GUIT;

namespace UIData
{
    [Serializable]
    public class Vertex : BusinessBase
    {
        /// <summary>
        /// Written under "Version" and passed to CheckVersion when reading, so stored data carries
        /// the layout number it was written with.
        /// </summary>
        private const int _version = 0;
        private PointEntry _point;
        private Expression<double> _bulge;

        /// <summary>
        /// A new vertex starts with an empty point entry and a bulge already evaluated: content
        /// "0", state Valid, value 0.
        /// </summary>
        public Vertex()
        {
            _bulge = new Expression<double>() 
            { Content = "0", ResultState = ExpressionResultState.Valid, Value = 0 };
            _point = new PointEntry();
        }

        #region serialization

        /// <summary>
        /// Runs CheckVersion on the stored version before reading. It then reads the fields under
        /// the same keys that GetObjectData writes, so renaming a key on one side breaks the other.
        /// </summary>
        protected Vertex(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            CheckVersion(info, "Version", _version);

            info.GetValue("_point", out _point);
            info.GetValue("_bulge", out _bulge);
        }

        /// <summary>
        /// Writes the base state first, then the version and both fields, matching the order the
        /// protected constructor reads them.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("Version", _version);
            info.AddValue("_point", _point);
            info.AddValue("_bulge", _bulge);
        }

        #endregion
        #region properties

        public PointEntry Point
        {
            get { return _point; }
            set
            {
                if (_point != value)
                {
                    _point = value;
                    NotifyPropertyChanged("Point");
                }
            }
        }

        public Expression<double> Bulge
        {
            get { return _bulge; }
            set
            {
                if (_bulge != value)
                {
                    _bulge = value;
                    NotifyPropertyChanged("Bulge");
                }
            }
        }

        #endregion
        #region NotWell

        /// <summary>
        /// True only if a point entry exists and both the point and the bulge report IsValid.
        /// </summary>
        public bool IsVaild  => _point != null && _point.IsValid && _bulge.IsValid;

        #endregion

    }
}
