/*
 * Adds a rack reference to the generic load item from FEMModelUI, serializing it after the base
 * data and including it in validation and text output. Setting the rack notifies bindings and
 * value-changed listeners only on an actual change.
 */
using System;
using System.Runtime.Serialization;
using CommonT;
using FEMModelUI;

namespace ModelData {
    /// <summary>
    /// 载荷项
    /// </summary>
    /// <typeparam name="TMember">构件类型</typeparam>
    /// <typeparam name="TLoad">载荷类型</typeparam>
    [Serializable]
    public class LoadItem<TMember, TLoad> : FEMModelUI.LoadItem<TMember, TLoad> {
        #region 序列化
        private const int _version = 0;

        protected LoadItem(SerializationInfo info, StreamingContext context)
            : base(info, context) {
            CheckVersion(info, "Version", _version);

            info.GetValue("_rack", ref _rack);
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);

            info.AddValue("Version", _version);

            info.AddValue("_rack", _rack);
        }
        #endregion

        private Rack _rack;

        public LoadItem() {
        }

        public new LoadItem<TMember, TLoad> Clone() {
            return (LoadItem<TMember, TLoad>)base.Clone();
        }

        public override string ToString() {
            // Rack.ToString returns the rack name. A null rack is formatted by string.Format as an
            // empty string, so the text then begins with a comma.
            return string.Format("{0}, {1}", _rack, base.ToString());
        }

        /// <summary>
        /// 管架
        /// </summary>
        public Rack Rack {
            get { return _rack; }
            set {
                if (_rack != value) {
                    _rack = value;
                    NotifyPropertyChanged("Rack");
                    HandleValueChanged();
                }
            }
        }

        public bool IsValidRack {
            // Stricter than the rack check in IsValid: the rack must also have a frame assigned.
            get { return _rack != null && _rack.Frame != null; }
        }

        public override bool IsValid() {
            // Requires a rack but not a frame, and then defers to the base rules.
            return _rack != null && base.IsValid();
        }
    }
}
