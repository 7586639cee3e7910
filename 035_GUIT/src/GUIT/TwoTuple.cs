/*
 * A serializable pair of T values that reports each real change twice: first through
 * NotifyPropertyChanged with the property name, then through its own ValueChanged event.
 * Serialization stores only the two values, under "_x" and "_y", so event subscribers are not
 * carried over.
 */
using System;
using System.Runtime.Serialization;
using CommonT;

namespace GUIT
{
    [Serializable]
    public class TwoTuple<T> : BusinessBase
    {
        private T _x;
        private T _y;

        public event Action ValueChanged;

        public TwoTuple()
        {
        }

        public TwoTuple(T x, T y)
        {
            _x = x;
            _y = y;
        }

        protected TwoTuple(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            info.GetValue("_x", ref _x);
            info.GetValue("_y", ref _y);
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("_x", _x);
            info.AddValue("_y", _y);
        }

        /// <summary>
        /// For a reference type T, the copy holds the same element objects as the original, and its
        /// event starts with no subscribers.
        /// </summary>
        public TwoTuple<T> Clone()
        {
            return new TwoTuple<T>(_x, _y);
        }

        public override string ToString()
        {
            return String.Format("{0}, {1}", _x, _y);
        }

        public T X
        {
            get { return _x; }
            set
            {
                // Equals is called on the current value, so for a reference type T it must not be
                // null. Assigning an equal value raises nothing.
                if (!_x.Equals(value))
                {
                    _x = value;
                    NotifyPropertyChanged("X");
                    HandleValueChanged();
                }
            }
        }

        public T Y
        {
            get { return _y; }
            set
            {
                if (!_y.Equals(value))
                {
                    _y = value;
                    NotifyPropertyChanged("Y");
                    HandleValueChanged();
                }
            }
        }

        private void HandleValueChanged()
        {
            // The event field stays null until someone subscribes.
            if (ValueChanged != null)
            {
                ValueChanged();
            }
        }

    }
}
