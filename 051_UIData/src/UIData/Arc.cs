/*
 * Holds an arc for the UI layer: a center point, a radius, start and end angles held as
 * expressions, and optional hatch settings. Fields are saved and restored through custom
 * serialization keyed by field name. Each setter stores its value and raises a change notification
 * only when the new value differs under !=. IsVaild combines the base check with the validity of
 * the geometry parts.
 */
using System;
using System.Runtime.Serialization;
using CommonT;

namespace UIData
{
    /// <summary>
    /// 圆弧原型
    /// </summary>
    [Serializable]
    public class Arc : PrimitiveBase, IPrimitive, IDetail
    {
        /// <summary>
        /// Written under "Version" by GetObjectData and passed to CheckVersion on load. No field
        /// here is read conditionally on it.
        /// </summary>
        const int _version = 0;
        public Arc()
            : base()
        {
            // The three expressions and the point are created here so IsVaild can call IsValid on
            // them. The hatch settings stay null until assigned.
            _radius = new Expression<Double>();
            _startAngle = new Expression<Double>();
            _endAngle = new Expression<Double>();
            _center  = new PointEntry();
        }

        protected Arc(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            CheckVersion(info, "Version", _version);
            // Entries are looked up by name, so this read order need not match the order in which
            // GetObjectData writes them.
            info.GetValue ("_center", out _center);
            info.GetValue("_radius", out _radius);
            info.GetValue("_startAngle", out _startAngle);
            info.GetValue("_endAngle", out _endAngle);
            info.GetValue ("_hatchproperties", out _hatchproperties);
        }
        [System.Security.Permissions.SecurityPermission(
            System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Version", _version);
            info.AddValue("_center", _center);
            info.AddValue("_radius", _radius);
            info.AddValue("_startAngle", _startAngle);
            info.AddValue("_endAngle", _endAngle);
            // Every name read by the deserializing constructor must be added here under exactly
            // the same string, the hatch included even when it is null.
            info.AddValue("_hatchproperties", _hatchproperties);
        }



        PointEntry _center;
        public PointEntry Center
        {
            get { return _center; }
            set
            {
                if(_center != value)
                {
                    _center = value;
                    NotifyPropertyChanged("Center");
                }
            }
        }

        Expression<Double> _radius;
        public Expression<Double> Radius
        {
            get { return _radius; }
            set
            {
                if(_radius != value)
                {
                    _radius = value;
                    NotifyPropertyChanged("Radius");
                }
            }
        }

        Expression<Double> _startAngle;
        public Expression<Double> StartAngle
        {
            get { return _startAngle; }
            set
            {
                if (_startAngle != value)
                {
                    _startAngle = value;
                    NotifyPropertyChanged("StartAngle");
                }
            }
        }

        Expression<Double> _endAngle;
        public Expression<Double> EndAngle
        {
            get { return _endAngle; }
            set
            {
                if (_endAngle != value)
                {
                    _endAngle = value;
                    NotifyPropertyChanged("EndAngle");
                }
            }
        }
        //填充属性
        Hatch _hatchproperties;
        public Hatch HantchPropertise
        {
            get { return _hatchproperties; }
            set
            {
                if (_hatchproperties != value)
                {
                    _hatchproperties = value;
                    // The notification text is the property name exactly as spelled, so renaming
                    // one without the other breaks the match.
                    NotifyPropertyChanged("HantchPropertise");
                }
            }
        }

        /// <summary>
        /// Arc原型
        /// </summary>
        public string PrimitiveType
        {
            get { return "圆弧"; }
        }

        public bool IsVaild
        {
            get 
            { 
                // Short-circuit order matters here. A null center ends the check before
                // _center.IsValid is reached. The hatch settings take no part in the result.
                return base.IsVaild
                    && _center != null && _center.IsValid
                    && _radius.IsValid
                    && _startAngle.IsValid
                    && _endAngle.IsValid;
            }
        }
    }
}
