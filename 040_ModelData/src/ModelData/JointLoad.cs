/*
 * Adds a load direction and an optional coordinate system to a node load, matching the bar load
 * type but for joints. The direction and CS are serialized after the base data under fixed keys.
 * Setters notify both property bindings and value-changed listeners, and only on an actual change.
 * A joint load pointing at a specific rack CS is valid only when that CS has been set.
 */
using System;

using CommonT;
using FEMModelUI;

namespace ModelData {
    [Serializable]
    public class JointLoad : NodeLoadPoly {
        #region 序列化
        private const int _version = 0;

        protected JointLoad(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) {
            CheckVersion(info, "Version", _version);

            info.GetValue("_direction", ref _direction);
            info.GetValue("_CS", ref _CS);
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
            base.GetObjectData(info, context);

            info.AddValue("Version", _version);

            info.AddValue("_direction", _direction);
            info.AddValue("_CS", _CS);
        }
        #endregion

        private JointLoadDirection _direction;
        private CS _CS;

        public JointLoad(string name)
            : base(name) {
        }

        /// <summary>
        /// Hides the base Clone so callers get this type back. The cast succeeds only when the base
        /// clone's runtime type is JointLoad.
        /// </summary>
        public new JointLoad Clone() {
            return (JointLoad)base.Clone();
        }

        public override string ToString() {
            return string.Format("{0}, {1}, {2}", _direction, base.ToString(), _CS);
        }

        public JointLoadDirection Direction {
            get { return _direction; }
            set {
                if (_direction != value) {
                    _direction = value;
                    NotifyPropertyChanged("Direction");
                    // Also announces IsSpecificRackCS, because that property is derived from the
                    // direction.
                    NotifyPropertyChanged("IsSpecificRackCS");
                    HandleValueChanged();
                }
            }
        }

        public bool IsSpecificRackCS {
            get { return (_direction == JointLoadDirection.SpecificRackCS); }
        }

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
            // False only when the direction is SpecificRackCS and no CS is assigned; every other
            // combination is valid.
            return (!(_direction == JointLoadDirection.SpecificRackCS) || _CS != null);
        }
    }
}
