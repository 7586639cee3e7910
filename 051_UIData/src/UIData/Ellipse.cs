/*
 * Ellipse primitive defined by a center point and five numeric expressions: start, end and
 * major-axis angles, plus MajorLength and MijorLength. Each is serialized under its field name
 * after the base data and a version entry. Each setter notifies only on an actual change. IsVaild
 * combines the base check with the center and all five expressions, so one invalid entry makes the
 * whole ellipse invalid.
 */
namespace UIData
{
    using System;
    using System.Security.Permissions;
    using CommonT;
    using GUIT;

    [Serializable]
    public class Ellipse : PrimitiveBase, IPrimitive, IDetail
    {
        private const Int32 _version = 0;
        private PointEntry _center;
        private Expression<double> _startAngle;
        private Expression<double> _endAngle;
        private Expression<double> _majorAngle;
        private Expression<double> _majorLength;
        private Expression<double> _mijorLength;

        public Ellipse()
            : base()
        {
            _center = new PointEntry();
            // The three angle expressions start with content "0". Both length expressions are
            // created with no content assigned here.
            _startAngle = new Expression<double> { Content = "0" };
            _endAngle = new Expression<double> { Content = "0" };
            _majorAngle = new Expression<double> { Content = "0" };
            _majorLength = new Expression<double>();
            _mijorLength = new Expression<double>();
        }

        protected Ellipse(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            // The six keys read below mirror those written by GetObjectData. Adding a field means
            // writing it there, reading it here, and raising _version so the reader can tell older
            // data apart.
            CheckVersion(info, "Version", _version);
            info.GetValue("_center", out _center);
            info.GetValue("_startAngle", out _startAngle);
            info.GetValue("_endAngle", out _endAngle);
            info.GetValue("_majorAngle", out _majorAngle);
            info.GetValue("_majorLength", out _majorLength);
            info.GetValue("_mijorLength", out _mijorLength);
        }

        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Base data goes first, matching the chained base constructor that reads it before
            // this class's keys.
            base.GetObjectData(info, context);
            info.AddValue("Version", _version);
            info.AddValue("_center", _center);
            info.AddValue("_startAngle", _startAngle);
            info.AddValue("_endAngle", _endAngle);
            info.AddValue("_majorAngle", _majorAngle);
            info.AddValue("_majorLength", _majorLength);
            info.AddValue("_mijorLength", _mijorLength);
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

        public Expression<double> StartAngle
        {
            get { return _startAngle; }
            set
            {
                if (_startAngle != value)
                {
                    this._startAngle = value;
                    this.NotifyPropertyChanged("StartAngle");
                }
            }
        }

        public Expression<double> EndAngle
        {
            get { return _endAngle; }
            set
            {
                if (_endAngle != value)
                {
                    this._endAngle = value;
                    this.NotifyPropertyChanged("EndAngle");
                }
            }
        }

        public Expression<double> MajorAngle
        {
            get { return _majorAngle; }
            set
            {
                if (_majorAngle != value)
                {
                    this._majorAngle = value;
                    this.NotifyPropertyChanged("MajorAngle");
                }
            }
        }

        public Expression<double> MajorLength
        {
            get { return _majorLength; }
            set
            {
                if (_majorLength != value)
                {
                    this._majorLength = value;
                    this.NotifyPropertyChanged("MajorLength");
                }
            }
        }

        public Expression<double> MijorLength
        {
            get { return _mijorLength; }
            set
            {
                if (_mijorLength != value)
                {
                    this._mijorLength = value;
                    this.NotifyPropertyChanged("MijorLength");
                }
            }
        }

        #region IPrimitive 成员

        /// <summary>
        /// Fixed display label for this primitive kind.
        /// </summary>
        public string PrimitiveType
        {
            get { return "椭圆"; }
        }

        #endregion

        /// <summary>
        /// This hides the base member, so it applies only through an Ellipse-typed reference. Only
        /// the center is null-checked, so setting any of the five expression properties to null
        /// makes this getter throw. The &amp;&amp; chain stops at the first false, so later entries
        /// are then not evaluated.
        /// </summary>
        public new bool IsVaild
        {
            get
            {
                return base.IsVaild
                    && _center != null
                    && _center.IsValid
                    && _startAngle.IsValid
                    && _endAngle.IsValid
                    && _majorAngle.IsValid
                    && _majorLength.IsValid
                    && _mijorLength.IsValid;
            }
        }
    }
}
