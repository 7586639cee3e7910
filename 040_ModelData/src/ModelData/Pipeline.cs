/*
 * Ties a named line to a Pipe, a Route and a three-component position. It raises ValueChanged when
 * any of them is replaced or when the position's components are edited. Subscribers are added both
 * to the pipeline's own event and to the current position tuple, and the Position setter moves
 * them across when the tuple is swapped. Edits made inside the Pipe or Route objects are not
 * forwarded, since the pipeline subscribes to neither.
 */
using System;

using CommonT;
using GUIT;

namespace ModelData
{
    /// <summary>
    /// 管线
    /// </summary>
    [Serializable]
    public class Pipeline : BusinessBase, IValueChanged
    {
        #region 序列化
        private const int _version = 0;

        protected Pipeline(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            CheckVersion(info, "Version", _version);

            _name = string.Empty;
            _name = (string)info.GetValue("_name", _name.GetType());
            // The placeholder instances only provide the Type for each GetValue call and are
            // replaced by the stored objects.
            _pipe = new Pipe();
            _pipe = (Pipe)info.GetValue("_pipe", _pipe.GetType());
            _route = new Route();
            _route = (Route)info.GetValue("_route", _route.GetType());
            _position = new ThreeTuple<double>();
            _position = (ThreeTuple<double>)info.GetValue("_position", _position.GetType());
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("Version", _version);

            info.AddValue("_name", _name);
            info.AddValue("_pipe", _pipe);
            info.AddValue("_route", _route);
            info.AddValue("_position", _position);
        }
        #endregion

        #region 成员
        private string _name;
        private Pipe _pipe;
        private Route _route;
        private ThreeTuple<double> _position;//定位点
        #endregion

        public Pipeline()
        {
            // Only the position is created here; name, pipe and route stay null until assigned.
            _position = new ThreeTuple<double>();
        }

        public new Pipeline Clone()
        {
            // MemberwiseClone shares the Pipe and Route objects with the original. Only the
            // position is cloned, so moving the copy does not move the source.
            Pipeline target = (Pipeline)MemberwiseClone();
            target._position = _position.Clone();
            return target;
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
                    // Name changes also reach value-changed listeners, not just property bindings.
                    HandleValueChanged();
                }
            }
        }

        /// <summary>
        /// 管道
        /// </summary>
        public Pipe Pipe
        {
            get { return _pipe; }
            set
            {
                if (value != _pipe)
                {
                    _pipe = value;
                    NotifyPropertyChanged("Pipe");
                    HandleValueChanged();
                }
            }
        }

        /// <summary>
        /// 路由
        /// </summary>
        public Route Route
        {
            get { return _route; }
            set
            {
                if (value != _route)
                {
                    _route = value;
                    NotifyPropertyChanged("Route");
                    HandleValueChanged();
                }
            }
        }

        public ThreeTuple<double> Position
        {
            get { return _position; }
            set
            {
                if (value != _position)
                {
                    // With no subscribers there is nothing to transfer, and the new tuple is
                    // simply stored.
                    if (_valueChanged != null)
                    {
                        foreach (Action handler in _valueChanged.GetInvocationList())
                        {
                            // The null checks on both sides allow the position to be cleared, or
                            // set from null, while handlers move across.
                            if (_position != null) _position.ValueChanged -= handler;
                            if (value != null) value.ValueChanged += handler;
                        }
                    }
                    _position = value;
                    NotifyPropertyChanged("Position");
                    HandleValueChanged();
                }
            }
        }

        #region IValueChanged 成员
        private event Action _valueChanged;

        public event Action ValueChanged
        {
            add
            {
                _valueChanged += value;

                // Needs a non-null position at the moment of subscribing, because the handler is
                // attached to the tuple right away. A position assigned later receives the handler
                // through the setter instead.
                _position.ValueChanged += value;
            }
            remove
            {
                _valueChanged -= value;

                _position.ValueChanged -= value;
            }
        }

        private void HandleValueChanged()
        {
            if (_valueChanged != null)
            {
                _valueChanged();
            }
        }
        #endregion
    }
}
