/*
 * Holds three values of one type, serialized under their field names. Changing X, Y or Z to a
 * value that is not equal raises PropertyChanged for that name through BusinessBase and then
 * ValueChanged; setting an equal value raises nothing. Set assigns all three at once without
 * comparing them.
 */
using System;
using CommonT;
using System.Runtime.Serialization;

namespace GUIT
{
	[Serializable()]
	public class ThreeTuple<T> : BusinessBase
	{
		#region Member Variables

		/// <summary>
		/// Only these three fields are written by GetObjectData, so ValueChanged subscribers are
		/// not part of the serialized data.
		/// </summary>
		private T _x, _y, _z;

		#endregion

		#region Events

		public event Action ValueChanged;

		#endregion

		#region Constructors

		public ThreeTuple()
		{
		}

		public ThreeTuple(T x, T y, T z)
		{
			_x = x;
			_y = y;
			_z = z;
		}

		protected ThreeTuple(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			info.GetValue("_x", ref _x);
			info.GetValue("_y", ref _y);
			info.GetValue("_z", ref _z);
		}

		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("_x", _x);
			info.AddValue("_y", _y);
			info.AddValue("_z", _z);
		}

		#endregion

		#region Public Clone Method

		/// <summary>
		/// Copies the three values into a new instance without subscribers; reference-type values
		/// end up shared with the copy.
		/// </summary>
		public ThreeTuple<T> Clone()
		{
			return new ThreeTuple<T>(_x, _y, _z);
		}
		
		#endregion

		#region Object Override

		public override string ToString()
		{
			return string.Format("{0}, {1}, {2}", _x, _y, _z);
		}
		#endregion
		
		#region Public Propertes

		public T X {
			get { 
				return _x; 
			}
			set {
				if (_x.Equals(value) == false)
				{
					_x = value;
					NotifyPropertyChanged("X");
					HandleValueChanged();
				}
			}
		}

		public T Y {
			get { 
				return _y; 
			}
			set { 
				if (_y.Equals(value) == false)
				{
					_y = value;
					NotifyPropertyChanged("Y");
					HandleValueChanged();
				}
			}
		}

		public T Z {
			get { 
				return _z; 
			}
			set { 
				if (_z.Equals(value) == false)
				{
					_z = value;
					NotifyPropertyChanged("Z");
					HandleValueChanged();
				}
			}
		}

		private void HandleValueChanged()
		{
			if (ValueChanged != null) ValueChanged();
		}

		#endregion

		/// <summary>
		/// Always raises three PropertyChanged notifications and exactly one ValueChanged, even if
		/// the values are unchanged.
		/// </summary>
		public void Set(T value)
		{
			_x = value;
			_y = value;
			_z = value;
			NotifyPropertyChanged("X");
			NotifyPropertyChanged("Y");
			NotifyPropertyChanged("Z");

			HandleValueChanged();
		}
	}
}
