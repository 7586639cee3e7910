/*
 * Holds a concentrated force at a position along a bar, as a six-component force tuple plus a
 * scalar position. ValueChanged handlers are attached both to this object's own event and to the
 * current force tuple. As a result they hear position changes, replacement of the tuple, and edits
 * made inside the tuple. Only position and force are serialized, so handlers are not restored on
 * load, and a clone starts with none.
 */
using System;
using System.Runtime.Serialization;
using CommonT;
using CommonT.Numerically;
using GUIT;

namespace FEMModelUI
{
    [Serializable]
    public class ForceConcLine : BusinessBase, ICloneDeep<ForceConcLine>, IValueChanged
    {
        private const int _version = 0;

        private double _position;
        private SixTuple<double> _force;

        private event Action _valueChanged;

        public ForceConcLine() : this(0) { }

        public ForceConcLine(double position) : this(position, new SixTuple<double>()) { }

        public ForceConcLine(double position, SixTuple<double> force)
        {
            _position = position;
            _force = force;
        }

        protected ForceConcLine(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            CheckVersion(info, "Version", _version);

            info.GetValue("_position", out _position);
            info.GetValue("_force", out _force);
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("Version", _version);
            info.AddValue("_position", _position);
            info.AddValue("_force", _force);
        }

        public ForceConcLine Clone()
        {
            // Builds a new instance instead of copying fields, so the clone gets a cloned force
            // and no subscribers.
            return new ForceConcLine(_position, _force.Clone());
        }

        public override string ToString()
        {
            return string.Format("{0}, {1}", _position, _force);
        }

        public double Position
        {
            get { return _position; }
            set { if (value != _position) { _position = value; NotifyPropertyChanged("Position"); HandleValueChanged(); } }
        }

        public SixTuple<double> Force
        {
            get { return _force; }
            // MoveSubscribers must run before _force is overwritten, because it needs the old
            // tuple to unhook the handlers from it.
            set { if (value != _force) { MoveSubscribers(_force, value); _force = value; NotifyPropertyChanged("Force"); HandleValueChanged(); } }
        }

        public event Action ValueChanged
        {
            add { _valueChanged += value; _force.ValueChanged += value; }
            // Removal detaches the handler from the tuple held now. MoveSubscribers keeps that
            // tuple the same one the handler was attached to.
            remove { _valueChanged -= value; _force.ValueChanged -= value; }
        }
        private void HandleValueChanged()
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot lead to invoking null.
            var handler = _valueChanged;
            if (handler != null) handler();
        }

        private void MoveSubscribers(SixTuple<double> oldForce, SixTuple<double> newForce)
        {
            var handler = _valueChanged;
            if (handler == null) return;
            // Every handler added through ValueChanged is moved from the old tuple to the new one.
            // A null tuple is skipped on its side.
            foreach (Action a in handler.GetInvocationList())
            {
                if (oldForce != null) oldForce.ValueChanged -= a;
                if (newForce != null) newForce.ValueChanged += a;
            }
        }
    }
}
