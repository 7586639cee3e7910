/*
 * Extends a bar load with a load direction and, for the specific-rack-CS direction, the rack
 * coordinate system the load refers to. Both values are written and read under fixed key names
 * after the base class's own data. Each setter raises property and value-changed notifications
 * only when the value actually changes. IsValid ties the two together: a load that needs a
 * specific rack CS must have one.
 */
using CommonT;
using FEMModelUI;
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace ModelData {
    /// <summary>
    /// 构件荷载
    /// </summary>
    [Serializable]
    public class BarLoad : BarLoadPoly {
        #region 序列化
        private const int _version = 0;

        protected BarLoad(SerializationInfo info, StreamingContext context)
            : base(info, context) {
            // Reads back the version that GetObjectData wrote under the same key. The stored field
            // keys must stay exactly as written, or previously saved data will no longer load.
            CheckVersion(info, "Version", _version);

            info.GetValue("_direction", ref _direction);
            info.GetValue("_CS", ref _CS);
        }

        [SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);

            info.AddValue("Version", _version);

            info.AddValue("_direction", _direction);
            info.AddValue("_CS", _CS);
        }
        #endregion

        #region 成员
        private BarLoadDirection _direction;
        private CS _CS;
        #endregion

        public BarLoad(string name)
            : base(name) {
        }

        public new BarLoad Clone() {
            return (BarLoad)base.Clone();
        }

        public override string ToString() {
            return string.Format("{0}, {1}, {2}", _direction, base.ToString(), _CS);
        }

        public BarLoadDirection Direction {
            get { return _direction; }
            set {
                if (_direction != value) {
                    _direction = value;
                    NotifyPropertyChanged("Direction");
                    // IsSpecificRackCS is computed from the direction, so bindings to it are told
                    // to refresh whenever the direction changes.
                    NotifyPropertyChanged("IsSpecificRackCS");
                    HandleValueChanged();
                }
            }
        }

        public bool IsSpecificRackCS {
            get { return (_direction == BarLoadDirection.SpecificRackCS); }
        }

        /// <summary>
        /// 管架坐标系
        /// </summary>
        public CS CS {
            get { return _CS; }
            set {
                if (_CS != value) {
                    _CS = value;
                    NotifyPropertyChanged("CS");
                    HandleValueChanged();
                }
            }
        }

        public bool IsValid() {
            // Example: SpecificRackCS with no CS gives false. Any other direction gives true,
            // whether or not a CS is set.
            return (!(_direction == BarLoadDirection.SpecificRackCS) || _CS != null);
        }
    }
}
