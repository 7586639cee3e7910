/*
 * Holds a named bay length for the frame. Changing Length raises PropertyChanged and then
 * LengthChanged, which Frame subscribes to so it can recompute joint positions. Only the name and
 * length are serialized, with a version number checked on load.
 */
using System;
using CommonT;
using System.Runtime.Serialization;
using GUIT;
using FEMModelUI;
namespace ModelData
{
    [Serializable]
    public class Span : BusinessBase, ICloneDeep<Span>
    {
        const int _version = 0;

        public string _name;
        public double _length;
        public Span(string name, double length)
        {
            _name = name;
            _length = length;
        }
        public Span()
        {
        }
        protected Span(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            BusinessBase.CheckVersion(info, "Version", _version);
            // _name is set to an empty string first so that _name.GetType() yields the string
            // type; calling GetType on null would throw.
            _name = string.Empty;
            _name = (string)info.GetValue("_name", _name.GetType());
            _length = (double)info.GetValue("_length", _length.GetType());
        }
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Version", _version);
            info.AddValue("_name", _name);
            info.AddValue("_length", _length);
        }
        /// <summary>
        /// 创建当前实例的完整副本。
        /// </summary>
        /// <returns>用作副本的新对象。</returns>
        public Span Clone()
        {
            // Clears the copied LengthChanged delegate so the copy does not raise events to the
            // original's subscribers. The copy's owner must subscribe to it separately.
            Span span = (Span)MemberwiseClone();
            span.LengthChanged = null;
            return span;
        }
        public string Name
        {
            get { return _name; }
            set
            {
                if (value != _name)
                {
                    _name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }
        public double Length
        {
            get { return _length; }
            set
            {
                // The comparison is exact: assigning the same value raises nothing, and any
                // difference, however small, raises both notifications.
                if (_length != value)
                {
                    _length = value;
                    NotifyPropertyChanged("Length");
                    if (LengthChanged != null)
                    {
                        LengthChanged();
                    }
                }
            }
        }
        public event Action LengthChanged;
    }
}
