/*
 * Color setting that is either a mode such as ByLayer or explicit ARGB channels, plus a 16-bit
 * color index, serialized key by key. Every setter raises its own change and also "Detail",
 * because Detail is computed from the stored fields rather than kept separately. The deserializing
 * constructor reads "_colorIndex" only when that key is present, so data without it still loads.
 */
namespace UIData
{
    using System;
    using System.Security.Permissions;
    using CommonT;
    using GUIT;

    [Serializable]
    public class Color : BusinessBase, IDetail
    {
        private const Int32 _version = 0;
        private ColorType _type;
        private byte _a;
        private byte _r;
        private byte _g;
        private byte _b;
        private Int16 _colorIndex;

        public Color()
            : base()
        {
            // A new color starts in ByLayer mode with index 6. These defaults are set only here,
            // not when deserializing.
            _type = ColorType.ByLayer;
            _colorIndex = 6;
        }

        protected Color(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            CheckVersion(info, "Version", _version);
            info.GetValue("_type", out _type);
            info.GetValue("_a", out this._a);
            info.GetValue("_r", out this._r);
            info.GetValue("_g", out this._g);
            info.GetValue("_b", out this._b);
            // The loop scans the entries instead of reading the key directly, so data lacking
            // "_colorIndex" loads without error. In that case the field keeps the Int16 default of
            // 0, not the 6 set by the parameterless constructor.
            foreach (System.Runtime.Serialization.SerializationEntry entry in info)
            {
                if (entry.Name == "_colorIndex")
                    this._colorIndex = info.GetInt16("_colorIndex");
            }
        }

        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Version", _version);
            info.AddValue("_type", _type);
            info.AddValue("_a", this._a);
            info.AddValue("_r", this._r);
            info.AddValue("_g", this._g);
            info.AddValue("_b", this._b);
            info.AddValue("_colorIndex", this._colorIndex);
        }

        public ColorType Type
        {
            get
            {
                return _type;
            }
            set
            {
                if (_type != value)
                {
                    this._type = value;
                    this.NotifyPropertyChanged("Type");
                    // Detail depends on Type, so bindings to Detail are also told to refresh.
                    this.NotifyPropertyChanged("Detail");
                }
            }
        }

        public byte A
        {
            get { return _a; }
            set
            {
                if (_a != value)
                {
                    this._a = value;
                    this.NotifyPropertyChanged("A");
                    // Channel values feed Detail in Selected mode, hence the second notification.
                    this.NotifyPropertyChanged("Detail");
                }
            }
        }

        public byte R
        {
            get { return _r; }
            set
            {
                if (_r != value)
                {
                    this._r = value;
                    this.NotifyPropertyChanged("R");
                    this.NotifyPropertyChanged("Detail");
                }
            }
        }

        public byte G
        {
            get { return _g; }
            set
            {
                if (_g != value)
                {
                    this._g = value;
                    this.NotifyPropertyChanged("G");
                    this.NotifyPropertyChanged("Detail");
                }
            }
        }

        public byte B
        {
            get { return _b; }
            set
            {
                if (_b != value)
                {
                    this._b = value;
                    this.NotifyPropertyChanged("B");
                    this.NotifyPropertyChanged("Detail");
                }
            }
        }

        public Int16 ColorIndex
        {
            get { return _colorIndex; }
            set
            {
                if (_colorIndex != value)
                {
                    this._colorIndex = value;
                    this.NotifyPropertyChanged("ColorIndex");
                    this.NotifyPropertyChanged("Detail");
                }
            }
        }

        /// <summary>
        /// Returns a text summary. In Selected mode it shows the RGB channels; in any other mode it
        /// shows the mode's enum name.
        /// </summary>
        public string Detail
        {
            get
            {
                if (_type == ColorType.Selected)
                {
                    // Argument {0} is the alpha channel and is not referenced, so alpha never
                    // appears. For R=255, G=0, B=128 this yields "R255G0B128".
                    return string.Format("R{1}G{2}B{3}", _a, _r, _g, _b);
                }
                else
                    return _type.ToString();
            }
        }
    }
}
