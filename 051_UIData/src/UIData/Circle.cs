/*
 * Circle primitive built from a center point, a radius expression and an optional hatch, exposed
 * as change-notifying properties and persisted through custom serialization. The deserializing
 * constructor and GetObjectData use the same keys plus a "Version" entry checked against the class
 * constant. Renaming a key or raising the version needs matching changes in the reader. Each
 * setter assigns and notifies only when the new value differs from the stored one.
 */
namespace UIData
{
    using System;
    using System.Security.Permissions;
    using CommonT;
    using GUIT;

    [Serializable]
    public class Circle : PrimitiveBase, IPrimitive, IDetail
    {
        private const Int32 _version = 0;
        private PointEntry _center;
        private Expression<double> _radius;
        /// <summary>
        /// Neither constructor creates this, so it stays null until assigned. IsVaild does not look
        /// at it.
        /// </summary>
        private Hatch _hatchproperties;

        public Circle()
            : base()
        {
            // Both members exist from construction, so a new circle's IsVaild can read them at
            // once. The deserializing constructor takes them from stored data instead.
            _radius = new Expression<double>();
            _center = new PointEntry();
        }

        protected Circle(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            // Base state has already been read by the chained constructor. The version entry is
            // checked before any of this class's keys are read.
            CheckVersion(info, "Version", _version);
            info.GetValue("_center", out _center);
            info.GetValue("_radius", out _radius);
            info.GetValue("_hatchproperties", out _hatchproperties);
        }

        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Base data is written first, mirroring the constructor that reads base data before
            // this class's keys.
            base.GetObjectData(info, context);
            info.AddValue("Version", _version);
            info.AddValue("_center", _center);
            info.AddValue("_radius", _radius);
            info.AddValue("_hatchproperties", this._hatchproperties);
        }

        public PointEntry Center
        {
            get { return _center; }
            set
            {
                if (_center != value)
                {
                    this._center = value;
                    this.NotifyPropertyChanged("Center");
                }
            }
        }

        public Expression<double> Radius
        {
            get { return _radius; }
            set
            {
                if (_radius != value)
                {
                    this._radius = value;
                    this.NotifyPropertyChanged("Radius");
                }
            }
        }

        public Hatch HantchPropertise
        {
            get { return _hatchproperties; }
            set
            {
                if (_hatchproperties != value)
                {
                    this._hatchproperties = value;
                    this.NotifyPropertyChanged("HantchPropertise");
                }
            }
        }

        #region IPrimitive 成员

        public string PrimitiveType
        {
            // Fixed display label for this primitive kind, the same for every circle.
            get { return "圆"; }
        }

        #endregion

        /// <summary>
        /// This hides the base member rather than overriding it, so code holding a PrimitiveBase
        /// reference gets only the base check. The center is null-checked but the radius is not, so
        /// setting Radius to null makes this getter throw.
        /// </summary>
        public new bool IsVaild
        {
            get
            {
                return base.IsVaild
                    && _center != null
                    && _center.IsValid
                    && _radius.IsValid;
            }
        }
    }
}
