/*
 * Declares the callback interface that a host implements to receive the control's events, exposed
 * to COM as an IUnknown-based interface. A host passes its implementation to
 * _DVdraw.SetInterfaceEvents. Because the interface derives from IUnknown, COM callers reach each
 * method through its vtable slot, which follows declaration order, so inserting or reordering
 * methods moves the slots that existing clients use. The DispId values also fix the member ID
 * recorded for each method. Many methods take a by-ref Cancel, flag or string argument so the
 * handler can pass a value back to the caller.
 */
using System;
using System.Runtime.InteropServices;
using VDrawI5;

namespace VdProControl
{	
	[Guid("0CCBF065-69E7-4b84-A1A4-835F11E69C83")]
	[ComVisible(true)] 
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IVdProControlEvents 
	{
		#region Vd Events

		/// <summary>
		/// Cancel is passed by reference, and whatever the handler stores in it is read back by the
		/// caller once the call returns.
		/// </summary>
		[DispId(22)] 
		void AddEntity(vdPrimary entity,ref short Cancel);

		[DispId(3410)] 
		void AfterAddEntity(vdPrimary entity);

		[DispId(18)] 
		void AfterModify(vdPrimary Figure,String ModificationType);

		[DispId(3008)] 
		void AfterOpenDocument();

		/// <summary>
		/// newValue and exValue are marshalled as VARIANTs by reference, so a handler can replace
		/// either value as well as setting Cancel.
		/// </summary>
		[DispId(19)] 
		void BeforeModify(vdPrimary Figure,String ModificationType, [MarshalAs(UnmanagedType.Struct)]ref object newValue, [MarshalAs(UnmanagedType.Struct)]ref object exValue, ref short Cancel);

		[DispId(3007)] 
		void BeforeOpenDocument();

		/// <summary>
		/// NewString is a BSTR passed by reference, so the handler can replace the string it
		/// receives.
		/// </summary>
		[DispId(15)] 
		void ChangeCoord(short stype, double x, double y, double z,[MarshalAs(UnmanagedType.BStr)]ref string NewString);

		[DispId(4019)] 
		void CommandActionDraw(vdRender Render, String actionType, vdxyz referencePoint, vdxyz currentPoint, ref short Cancel); 

		[DispId(1)] 
		void CoordMouseMove(double Xpos, double Ypos);

		[DispId(3005)] 
		void CreateControl();

		[DispId(12)] 
		void DefaultDimTxt(double Length,[MarshalAs(UnmanagedType.BStr)]ref string dimText);

		[DispId(4)] 
        void Draw(vdRender Render,ref short Cancel);

		[DispId(7)] 
		void DrawAfter(vdRender Render);
		
		[DispId(6)] 
		void DrawAfterEntity(vdRender Render,vdFigure VdEntityObject);

		[DispId(13)] 
		void DrawBackground(vdRender Render,ref short Cancel);
		
		[DispId(4049)] 
		void DrawGripsEx(vdFigure VdEntityObject,vdRender Render,ref short Cancel);

		[DispId(5097)] 
		void DrawOsnap(vdRender Render, VdConstOsnap OsnapType, ref short Cancel);

		[DispId(5050)] 
		void DrawOverAll(vdRender Render, ref short Cancel);

		[DispId(5)] 
		void EntityDraw(vdRender Render,vdFigure VdEntityObject, ref short Cancel);

		[DispId(23)] 
		void EraseEntity(vdPrimary entity,ref short Cancel);

		[DispId(17)] 
		void FilterFigure(short JobId, vdFigure Figure, ref short Cancel);

		/// <summary>
		/// The coordinates are in/out: values the handler writes into x, y and z go back to the
		/// caller in place of the originals.
		/// </summary>
		[DispId(3672)] 
		void FilterPoint(ref double x,ref double y,ref double z);
		
		[DispId(4057)] 
		void GetGripPoints(vdFigure VdEntityObject,vdxyzlist Grips, ref short Cancel);

		/// <summary>
		/// The filter string is an in/out BSTR that the handler may extend or replace.
		/// </summary>
		[DispId(5054)] 
		void GetOpenFileFilterFormat([MarshalAs(UnmanagedType.BStr)]ref string FileFilterFormats); 

		/// <summary>
		/// drawingName and password are both BSTRs passed by reference, so the handler supplies a
		/// password by writing to it.
		/// </summary>
		[DispId(5065)] 
		void GetPassword([MarshalAs(UnmanagedType.BStr)]ref string drawingName,[MarshalAs(UnmanagedType.BStr)]ref string password, ref short Cancel);
	
		[DispId(5058)] 
		void GetSaveFileFilterFormat([MarshalAs(UnmanagedType.BStr)]ref string FileFilterFormats); 

		/// <summary>
		/// In COM interop a bool parameter marshals as VARIANT_BOOL by default, so bvalid carries
		/// -1 for true and 0 for false across the boundary.
		/// </summary>
		[DispId(5055)] 
		void IsValidOpenFormat([MarshalAs(UnmanagedType.BStr)]ref string FileExtension,ref bool bvalid); 

		[DispId(9)] 
		void JobEnd(String JobName);

		[DispId(10)] 
		void JobError(String JobName);

		[DispId(11)] 
		void JobPrompt(ref String promptText);

		[DispId(8)] 
		void JobStart(String JobName, ref short Cancel);

		[DispId(3)] 
		void LeftMouseButtonDown(double Xpos, double Ypos);

		[DispId(16)] 
		void MouseWheel(short Flags, short Delta, double Xpos, double Ypos, ref short Cancel);

		[DispId(4048)] 
		void MoveGripPointsAtEx(vdFigure VdEntityObject, [MarshalAs(UnmanagedType.Struct)]ref object Indexes,double dx,double dy,double dz,ref short Cancel);

		/// <summary>
		/// success comes back to the caller through a by-ref bool that the handler sets.
		/// </summary>
		[DispId(5052)] 
		void NeedFileConvert(bool IsOpen, vdDocument DocumentObject, string FileName, ref bool success); 

		[DispId(20)] 
		void NoFileFind([MarshalAs(UnmanagedType.BStr)] ref string FileName, ref short retvalue); 

		[DispId(21)] 
		void OpenURL([MarshalAs(UnmanagedType.BStr)] ref string URLname, ref short Cancel);

		/// <summary>
		/// Int16 is the same type as short, so this Cancel matches the other short cancel
		/// arguments.
		/// </summary>
		[DispId(3009)] 
		void ProgressBarPercent(Int16 percent , ref Int16 Cancel);

		[DispId(4047)] 
		void ScreenPaint();

		/// <summary>
		/// dx and dy are passed by reference, so the handler can change the scroll offsets as well
		/// as setting Cancel.
		/// </summary>
		[DispId(24)] 
		void ScrollView(ref double dx, ref double dy, ref short Cancel);
		
		[DispId(14)] 
		void SizeWindow(short cx, short cy, ref short Cancel);

		[DispId(4089)] 
		void Timer(int timerid, ref short Cancel);

		[DispId(4045)] 
		void VDDragDropEx(vdDataObject DataObject,double Xpos, double Ypos, double ZPos,VdDropEffect DropEffect, ref short Cancel); 

		/// <summary>
		/// DropEffect is passed by reference here and in VDDragOverEx, unlike in VDDragDropEx, so
		/// the handler can set the effect reported back during enter and over.
		/// </summary>
		[DispId(4043)] 
		void VDDragEnterEx(vdDataObject DataObject, double Xpos, double Ypos, double ZPos, ref VdDropEffect DropEffect, ref short Cancel); 

		[DispId(4046)] 
		void VDDragLeaveEx(vdDataObject DataObject); 

		[DispId(4044)] 
		void VDDragOverEx(vdDataObject DataObject, double Xpos, double Ypos, double ZPos, ref VdDropEffect DropEffect, ref short Cancel); 
		#endregion
		
		#region Window Events
		/// <summary>
		/// Has the same parameter list as PropertyValueChangedDelegate, and OldValue is a by-ref
		/// VARIANT.
		/// </summary>
		[DispId(6610)]
		void PropertyValueChanged(string propertyName, [MarshalAs(UnmanagedType.Struct)] ref object OldValue);
	
		[DispId(6601)]
		void DblClick();

		[DispId(6602)]
		void KeyDown(ref Int16 KeyCode,Int16 Shift);
		
		[DispId(6603)]
		void KeyPress(ref Int16 KeyAscii);

		[DispId(6604)]
		void KeyUp(ref Int16 KeyCode,Int16 Shift);

		[DispId(6605)]
		void MouseDown(Int16 Button,Int16 Shift,double x, double y);

		[DispId(6606)]
		void MouseMove(Int16 Button,Int16 Shift,double x, double y);

		[DispId(6607)]
		void MouseUp(Int16 Button,Int16 Shift,double x, double y);
		#endregion

		/// <summary>
		/// JobMouseDown, JobKeyDown and JobKeyPress share their parameter lists with
		/// ActionMouseDown, ActionKeyDown and ActionKeyPress further down, under different DispIds.
		/// </summary>
		[DispId(3000)] 
		void JobMouseDown(String JobName,short Button, short Shift, double x,double y,ref short cancel);

		[DispId(3001)] 
		void JobKeyDown(String JobName,short KeyCode, short Shift,ref short cancel);

		[DispId(3002)] 
		void JobKeyPress(String JobName,short KeyAscii,ref short cancel);

		[DispId(3003)] 
		void JobLoop(String JobName,ref short cancel);

		[DispId(5068)] 
		void CommandId(int cmdid); 

		[DispId(6121)] 
		void CommandLineExecute(string commandname, bool isDefaultImplemented, ref bool success); 

		/// <summary>
		/// isvisible here and isreadonly below are passed by reference, so the handler decides for
		/// each component type and property name.
		/// </summary>
		[DispId(6123)]
		void FilterVisibilityProperty(string ComponentTypeName, string PropertyName, ref bool isvisible);

		[DispId(6124)]
		void FilterReadOnlyProperty(string ComponentTypeName, string PropertyName, ref bool isreadonly);
        
        [DispId(6125)]
		void SelectedGridItemChanged(string oldComponentTypeName, string oldPropertyName, string newComponentTypeName, string newPropertyName, ref bool cancel);

		/// <summary>
		/// newObject is marshalled as an IDispatch pointer rather than as a VARIANT.
		/// </summary>
		[DispId(6126)]
		void SelectedObjectChange([MarshalAs(UnmanagedType.IDispatch)] object newObject, ref bool cancel);

        [DispId(6210)]
        void ActionMouseDown(string JobName, short Button, short Shift, double x, double y, ref short cancel);

        [DispId(6211)]
        void ActionKeyDown(string JobName, short KeyCode, short Shift, ref short cancel);

        [DispId(6212)]
        void ActionKeyPress(string JobName, short KeyAscii, ref short cancel);
	}
}
