/*
 * Single line of a hatch pattern: an angle, an origin point, an offset point and a list of dash
 * values, serialized with a version entry. Version-0 data stored origin and offset as PointEntry
 * objects, which the reader converts to plain Point instances by copying X and Y. Version-1 data
 * holds Point values directly. GetObjectData always writes the version-1 layout.
 */
namespace UIData
{
    using System;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using CommonT;
    using GUIT;

    /// <summary>
    /// 图案填充线
    /// </summary>
    [Serializable]
    public class grPatternLine : BusinessBase
    {
        /// <summary>
        /// Serialize version
        /// </summary>
        private const Int32 _version = 1;

        private double _angle;

        /// <summary>
        /// Null on a new instance until the setter or the deserializing constructor assigns it.
        /// </summary>
        private Point _origin;

        private Point _offset;

        private BusinessCollection<double> _dashes;

        public grPatternLine()
            : base()
        {
            // Only the dash list is created. Origin and offset start null, and the angle starts at
            // 0.
            _dashes = new BusinessCollection<double>();
        }

        /// <summary>
        /// Deserialize constructor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected grPatternLine(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            int version = BusinessBase.CheckVersion(info, "Version", _version);
            info.GetValue("_angle", out this._angle);
            info.GetValue("_dashes", out this._dashes);

            // Version-0 data holds PointEntry objects under these keys. Only X and Y carry over,
            // so any Number, Name or Note they held is dropped. For example, an origin stored with
            // X=1 and Y=2 becomes a new Point with X=1 and Y=2.
            if (version < 1)
            {
                PointEntry offset;
                PointEntry origin;
                info.GetValue("_offset", out offset);
                info.GetValue("_origin", out origin);
                this._offset = new Point { X = offset.X, Y = offset.Y };
                this._origin = new Point { X = origin.X, Y = origin.Y };
            }
            else
            {
                info.GetValue("_origin", out this._origin);
                info.GetValue("_offset", out this._offset);   
            }           
        }

        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // The version written here is 1, so data saved now is read through the else branch
            // above.
            info.AddValue("Version", _version);
            info.AddValue("_angle", this._angle);
            info.AddValue("_origin", this._origin);
            info.AddValue("_offset", this._offset);
            info.AddValue("_dashes", this._dashes);
        }

        public double Angle
        {
            get { return _angle; }
            set
            {
                if (_angle != value)
                {
                    this._angle = value;
                    this.NotifyPropertyChanged("Angle");
                }
            }
        }

        public Point Origin
        {
            get { return _origin; }
            set
            {
                // Point's != operator decides here, so whether an equal but distinct Point raises
                // a notification depends on how Point defines that operator.
                if (_origin != value)
                {
                    this._origin = value;
                    this.NotifyPropertyChanged("Origin");
                }
            }
        }

        public Point Offset
        {
            get { return _offset; }
            set
            {
                if (_offset != value)
                {
                    this._offset = value;
                    this.NotifyPropertyChanged("Offset");
                }
            }
        }

        public BusinessCollection<double> Dashes
        {
            get { return _dashes; }
            set
            {
                if (_dashes != value)
                {
                    this._dashes = value;
                    this.NotifyPropertyChanged("Dashes");
                }
            }
        }
    }
}
