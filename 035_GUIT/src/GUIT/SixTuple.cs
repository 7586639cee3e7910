/*
 * Combines an axial and a rotary ThreeTuple into one serializable value that can be cloned deeply
 * and raises change events. A ValueChanged subscriber is also attached to both components, so an
 * edit to X, Y or Z reaches it directly. Replacing Axial or Rotary moves every subscriber from the
 * old component to the new one and then raises the event itself.
 */
using System;
using CommonT;
using System.Runtime.Serialization;

namespace GUIT
{
	[Serializable]
	public class SixTuple<T> : BusinessBase, ICloneDeep<SixTuple<T>>, IValueChanged
	{
		#region Member Variables

		/// <summary>
		/// Must never be null once events are subscribed, because the ValueChanged accessors use
		/// both without checking.
		/// </summary>
		private ThreeTuple<T> _axial, _rotary;

		/// <summary>
		/// Holds the external subscribers; MoveHandlers uses its invocation list as the record of
		/// whom to move.
		/// </summary>
		private event Action _valueChanged;

		#endregion

		#region Constructors

		public SixTuple(ThreeTuple<T> axial, ThreeTuple<T> rotary)
		{
			_axial = axial;
			_rotary = rotary;
		}

		public SixTuple() : this(new ThreeTuple<T>(), new ThreeTuple<T>()) { }

		protected SixTuple(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			info.GetValue("_axial", ref _axial);
			info.GetValue("_rotary", ref _rotary);
		}

		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("_axial", _axial);
			info.AddValue("_rotary", _rotary);
		}

		#endregion


		#region ICloneDeep<SixTuple<T>> Members

		/// <summary>
		/// Copies both components; subscribers are not carried over to the copy.
		/// </summary>
		public SixTuple<T> Clone()
		{
			return new SixTuple<T>(_axial.Clone(), _rotary.Clone());
		}

		#endregion

		#region Object Override

		public override string ToString()
		{
			// Example: axial 1, 2, 3 and rotary 4, 5, 6 give "(1, 2, 3), (4, 5, 6)".
			return string.Format("({0}), ({1})", _axial, _rotary);
		}
		#endregion

		#region Public Properties

		public ThreeTuple<T> Axial 
		{
			get 
			{
				return _axial;
			}
			set
			{
				if (value != _axial)
				{
					// Runs before the assignment, because it needs the old component to
					// unsubscribe from.
					MoveHandlers(_axial, value);
					_axial = value;

					NotifyPropertyChanged("Axial");
					HandleValueChanged();
				}
			}
		}

		public ThreeTuple<T> Rotary 
		{
			get
			{
				return _rotary;
			}
			set
			{ 
				if (value != _rotary) 
				{
					MoveHandlers(_rotary, value);
					_rotary = value;
					NotifyPropertyChanged("Rotary");
					HandleValueChanged();
				}
			}
		}

		#endregion

		#region Public Method

		public event Action ValueChanged
		{
			add
			{
				_valueChanged += value;
				_axial.ValueChanged += value;
				_rotary.ValueChanged += value;
			}
			remove
			{
				_valueChanged -= value;
				_axial.ValueChanged -= value;
				_rotary.ValueChanged -= value;
			}
		}

		private void HandleValueChanged()
		{
			if (_valueChanged != null) _valueChanged();
		}

		private void MoveHandlers(ThreeTuple<T> from, ThreeTuple<T> to)
		{
			if (_valueChanged == null) return;
			// Each delegate is moved on its own, so a multicast subscriber list carries over in
			// full.
			foreach (Action handler in _valueChanged.GetInvocationList())
			{
				if (from != null) from.ValueChanged -= handler;
				if (to != null) to.ValueChanged += handler;
			}
		}

		/// <summary>
		/// Each component raises its own ValueChanged, so a subscriber is called twice, once per
		/// component, while this object's own event is not raised.
		/// </summary>
		public void Set(T value)
		{
			_axial.Set(value);
			_rotary.Set(value);
		}
		#endregion
	}
}
