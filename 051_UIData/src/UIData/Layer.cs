/*
 * Describes a drawing layer with a name, a second text value Mean, lock and frozen flags, a color,
 * a line weight and a line type. Each of these raises a change notification when it changes. A new
 * layer gets a fresh color, a BYLAYER line type, the name "默认图层" and Mean "0". Serialization saves
 * all fields by name, and the stored version decides which entries an older stream is expected to
 * contain.
 */
using System;
using System.Runtime.Serialization;
using CommonT;
using GUIT;

namespace UIData
{
    [Serializable]
    public class Layer : BusinessBase
    {
        /// <summary>
        /// Version 1 streams add the lock and frozen flags, and version 2 adds Mean. The
        /// deserializing constructor reads each group only at or above its version.
        /// </summary>
        const int _version = 2;
        public Layer()
            : base()
        {
            _color = new Color();
            _lineType = new LineType()
            {
                Name = "BYLAYER",
                Comment = "BYLAYER________________________________________"
            };
            _name = "默认图层";
            _mean = "0";
        }

        /// <summary>
        /// This constructor does not run the default one. Fields missing from an older stream keep
        /// their CLR defaults rather than the values set above.
        /// </summary>
        protected Layer(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            var version = CheckVersion(info, "Version", _version);
            info.GetValue("_name", out _name);
            info.GetValue("_color", out _color);
            info.GetValue("_lineWeight", out _lineWeight);
            info.GetValue("_lineType", out _lineType);
            // A version-0 stream skips both flags, leaving the layer unlocked and not frozen.
            if(version>=1)
            {
                info.GetValue("_lock", out _lock);
                info.GetValue("_frozen", out _frozen);
            }
            // For example, a version-1 stream reads the flags and then returns here, so Mean stays
            // null instead of "0".
            if (version < 2) return;
            info.GetValue("_mean", out _mean);
        }
        [System.Security.Permissions.SecurityPermission(
            System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Version", _version);
            // All fields are written at the current version. Re-saving a layer loaded from an
            // older stream writes it as version 2, keeping its null or default values.
            info.AddValue("_name", _name);
            info.AddValue("_mean", _mean);
            info.AddValue("_color", _color);
            info.AddValue("_lineWeight", _lineWeight);
            info.AddValue("_lineType", _lineType);
            info.AddValue("_lock", _lock);
            info.AddValue("_frozen", _frozen);
        }


        String _name;
        public String Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

        String _mean;
        public String Mean
        {
            get { return _mean; }
            set
            {
                if (_mean != value)
                {
                    _mean = value;
                    NotifyPropertyChanged("Mean");
                }
            }
        }

        bool _lock;
        public bool Lock
        {
            get { return _lock; }
            set
            {
                if (_lock != value)
                {
                    _lock = value;
                    NotifyPropertyChanged("Lock");
                }
            }
        }

        bool _frozen;
        public bool Frozen
        {
            get { return _frozen; }
            set
            {
                if (_frozen != value)
                {
                    _frozen = value;
                    NotifyPropertyChanged("Frozen");
                }
            }
        }

        Color _color;
        public Color Color
        {
            get { return _color; }
            set
            {
                if(_color !=value)
                {
                    _color = value;
                    NotifyPropertyChanged("Color");
                }
            }
        }

        LineWeight _lineWeight;
        public LineWeight LineWeight
        {
            get { return _lineWeight; }
            set
            {
                if (_lineWeight != value)
                {
                    _lineWeight = value;
                    NotifyPropertyChanged("LineWeight");
                }
            }
        }

        LineType _lineType;
        public LineType LineType
        {
            get { return _lineType; }
            set
            {
                if (_lineType != value)
                {
                    _lineType = value;
                    NotifyPropertyChanged("LineType");
                }
            }
        }
    }
}
