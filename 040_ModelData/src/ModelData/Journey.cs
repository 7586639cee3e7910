/*
 * Holds a numbered entry with a three-component size and reports changes to either one through its
 * own ValueChanged event. Subscribers to that event are also attached to the current size tuple.
 * This way they hear in-place edits to the tuple's components as well as replacement of Index or
 * Size. When Size is replaced, the setter moves every subscribed handler from the old tuple to the
 * new one, keeping the two in step.
 */
using System;

using CommonT;
using GUIT;

namespace ModelData {
    /// <summary>
    /// 航道
    /// </summary>
    [Serializable]
    public class Journey : BusinessBase, ICloneDeep<Journey>, IValueChanged, IIndex {
        #region 序列化
        private const int _version = 0;

        protected Journey(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) {
            CheckVersion(info, "Version", _version);

            _index = (int)info.GetValue("_index", _index.GetType());
            // The placeholder tuple only supplies the Type argument for GetValue and is then
            // replaced by the stored value.
            _size = new ThreeTuple<double>();
            _size = (ThreeTuple<double>)info.GetValue("_size", _size.GetType());
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
            base.GetObjectData(info, context);

            info.AddValue("Version", _version);

            info.AddValue("_index", _index);
            info.AddValue("_size", _size);
        }
        #endregion

        #region 成员
        private int _index;
        private ThreeTuple<double> _size;
        #endregion

        public Journey(int index, ThreeTuple<double> size) {
            _index = index;
            _size = size;
        }

        public Journey(int index)
            : this(index, new ThreeTuple<double>()) {
        }

        public Journey()
            : this(0) {
        }

        public Journey Clone() {
            // The copy gets its own size tuple, so editing it leaves this instance untouched.
            // Event subscriptions are not carried over.
            return new Journey(_index, _size.Clone());
        }

        /// <summary>
        /// 位次
        /// </summary>
        public int Index {
            get { return _index; }
            set {
                if (value != _index) {
                    _index = value;

                    NotifyPropertyChanged("Index");
                    HandleValueChanged();
                }
            }
        }

        /// <summary>
        /// 尺寸
        /// </summary>
        public ThreeTuple<double> Size {
            get { return _size; }
            set {
                if (value != _size) {
                    if (_valueChanged != null) {
                        // Each delegate in the invocation list is moved separately, because the
                        // old tuple was subscribed handler by handler through the ValueChanged add
                        // accessor.
                        foreach (Action handler in _valueChanged.GetInvocationList()) {
                            _size.ValueChanged -= handler;
                            value.ValueChanged += handler;
                        }
                    }
                    _size = value;

                    NotifyPropertyChanged("Size");
                    HandleValueChanged();
                }
            }
        }

        #region IValueChanged 成员
        private event Action _valueChanged;

        public event Action ValueChanged {
            add {
                _valueChanged += value;

                // Forwarding the handler to the tuple lets a change to one size component reach
                // this subscriber without going through the Size setter.
                _size.ValueChanged += value;
            }
            remove {
                _valueChanged -= value;

                _size.ValueChanged -= value;
            }
        }

        protected void HandleValueChanged() {
            if (_valueChanged != null) {
                _valueChanged();
            }
        }
        #endregion
    }
}
