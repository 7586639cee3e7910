/*
 * Named sub-parameter holding a content string, a value string, a check flag and a list of string
 * parameters. A ValueChanged event is raised only when Value changes. Deserialization handles
 * older layouts according to the stored "Version" entry. GetObjectData always writes the version-3
 * layout with every key.
 */
namespace UIData
{
    using System;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using CommonT;
    using GUIT;

    /// <summary>
    /// 子参数
    /// </summary>
    [Serializable]
    public class Subparameter : BusinessBase
    {
        #region Constant

        private const Int32 _version = 3;

        #endregion Constant

        #region 事件

        /// <summary>
        /// GetObjectData does not write this event, so a deserialized instance starts with no
        /// subscribers.
        /// </summary>
        public event Action ValueChanged;

        #endregion

        #region Field

        private string _name;

        private string _content;

        private string _value;

        private bool _isChecked;

        private BusinessCollection<string> _paras;

        #endregion Field

        #region Constructor

        public Subparameter()
            : base()
        {
            // A new instance has an empty parameter list and null strings.
            _paras = new BusinessCollection<string>();
        }

        protected Subparameter(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The returned value is the version the data was written with, and it selects which
            // keys are read below.
            int version = BusinessBase.CheckVersion(info, "Version", _version);
            info.GetValue("_name", out this._name);
            info.GetValue("_value", out this._value);
            info.GetValue("_isChecked", out this._isChecked);
            // Version-0 data has no "_paras" entry, so an empty collection is created to keep
            // Paras non-null.
            if (version > 0)
                info.GetValue("_paras", out this._paras);
            else
                this._paras = new BusinessCollection<string>();

            // Data below version 3 has no "_content" key, so content is seeded from the stored
            // value. For example, version-2 data with "_value" of "10" gives both Value and
            // Content "10".
            if (version < 3)
                info.GetValue("_value", out this._content);
            else
                info.GetValue("_content", out this._content);
        }

        #endregion Constructor

        #region ISerializable成员

        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Version", _version);
            info.AddValue("_name", this._name);
            info.AddValue("_content", this._content);
            info.AddValue("_value", this._value);
            info.AddValue("_isChecked", this._isChecked);
            info.AddValue("_paras", this._paras);
        }

        #endregion ISerializable成员

        #region Properties

        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    this._name = value;
                    this.NotifyPropertyChanged("Name");
                }
            }
        }

        public string Content
        {
            get { return _content; }
            set
            {
                if (_content != value)
                {
                    this._content = value;
                    this.NotifyPropertyChanged("Content");
                }
            }
        }

        public string Value
        {
            get { return _value; }
            set
            {
                if (_value != value)
                {
                    // Strings compare by content here, so assigning an equal string raises neither
                    // the notification nor ValueChanged.
                    this._value = value;
                    this.NotifyPropertyChanged("Value");
                    // The event fires after the property notification. It is the only setter that
                    // raises it.
                    if (this.ValueChanged != null)
                        this.ValueChanged();
                }
            }
        }

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                if (_isChecked != value)
                {
                    this._isChecked = value;
                    this.NotifyPropertyChanged("IsChecked");
                }
            }
        }

        public BusinessCollection<string> Paras
        {
            get { return _paras; }
            set
            {
                if (_paras != value)
                {
                    this._paras = value;
                    this.NotifyPropertyChanged("Paras");
                }
            }
        }

        #endregion Properties
    }
}
