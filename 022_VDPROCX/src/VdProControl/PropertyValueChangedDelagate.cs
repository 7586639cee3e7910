/*
 * Delegate type with the same signature as the PropertyValueChanged event, hidden from COM, whose
 * old value is passed as a by-ref VARIANT.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace VdProControl
{
	[ComVisible(false)]
	public delegate void PropertyValueChangedDelegate( String propertyName, [MarshalAs(UnmanagedType.Struct)]ref object OldValue);
}
