/*
 * Keeps a single Figure reference, Last, which raises a change notification when replaced. It is
 * saved and restored under its field name alongside the base class state.
 */
using System;
using System.Runtime.Serialization;
using GUIT;
using CommonT;

namespace UIData
{
    /// <summary>
    /// 实体类，在clr中是表描述查找类
    /// 批量匹配
    /// </summary>
    [Serializable]
    public class Entities : BusinessBase
    {
        const int _version = 0;
        public Entities()
            : base()
        {
        }

        protected Entities(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
           // The stored version is checked against 0, but nothing is read conditionally on it
           // because this layout has only the one field.
           CheckVersion(info, "Version", _version);
           info.GetValue("_last", out _last);
        }
        [System.Security.Permissions.SecurityPermission(
            System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Version", _version);
            info.AddValue("_last", _last);
        }

        Figure _last;
        public Figure Last
        {
            get { return _last; }
            set
            {
                if(_last != value)
                {
                    _last = value;
                    NotifyPropertyChanged("Last");
                }
            }
        }
    }
}
