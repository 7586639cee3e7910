using System;
using System.Runtime.InteropServices;

namespace IxreNia
{
	/// <summary>
	/// Base of the wrappers: holds the wrapped engine object.
	/// </summary>
	[Guid("5B1F0C3E-2D4A-4E7B-9C61-0A8E3F2D71C4")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(VDrawI5.vdObject))]
	[ComVisible(true)]
	public abstract class cvdObject : VDrawI5.vdObject
	{
		internal object mObj = null;

		public object WrapperObject
		{
			get { return mObj; }
		}

		public int objectptr
		{
			get
			{
				return System.Runtime.InteropServices.Marshal.GetIUnknownForObject(mObj).ToInt32();
			}
		}
	}

	/// <summary>
	/// Raised by cvdUtility when one of its settings changes.
	/// </summary>
	public delegate void PropertyChangedEventHandler(object sender);
}
