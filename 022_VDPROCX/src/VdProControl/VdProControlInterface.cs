/*
 * Declares the dispatch interface through which COM hosts drive the control: redrawing, coordinate
 * and colour conversion, object creation, timers, event freezing, the property grid, the ruler and
 * many display properties. The interface is IDispatch-based, so late-bound callers find each
 * member by its DispId, and changing an ID breaks callers that bind by it. Many members take or
 * return VDrawI5 types such as vdDocument, vdRender and vdCommand. Events flow the other way,
 * through the IVdProControlEvents object passed to SetInterfaceEvents.
 */
using System;
using System.Runtime.InteropServices;
using VDrawI5;

namespace VdProControl
{
	[Guid("4A012E1F-895E-4e77-9F7F-14F582210C16")]
	[ComVisible(true)] 
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _DVdraw
	{
		#region VdControlMethods
    		
		[DispId(36)]
        void Redraw(); 
		
		[DispId(37)]
	    void SizeToContent(int WindowHandle); 
		
		[DispId(38)]
		void ResetScrollPosition(); 

		[DispId(39)]
		Boolean Prompt(String String); 

		[DispId(47)]
		Boolean PostCommandString(String String); 

		[DispId(5069)]
		void PostCommandId(int cmdid); 
	

		/// <summary>
		/// entity is marshalled as an IDispatch pointer, and UpdateBoundRect is an Int16 flag
		/// rather than a bool.
		/// </summary>
		[DispId(40)]
		Boolean DrawEntity([MarshalAs(UnmanagedType.IDispatch)]Object entity, Int16 UpdateBoundRect); 

		/// <summary>
		/// Both conversions take and return a plain Object, which crosses COM as a VARIANT, so this
		/// signature does not fix the point's shape.
		/// </summary>
		[DispId(41)]
		Object PixelToVdView(Object PixPoint); 

		[DispId(42)]
		Object VdViewToPixel(Object VdViewPoint); 

		[DispId(43)]
		Int32 VdColorIndexToRGB(Int16 Index); 

		[DispId(44)]
	    Boolean IsValidVDObject([MarshalAs(UnmanagedType.IDispatch)]Object Object); 
        
		[DispId(45)]
		Boolean RGBToVdColorIndex( Int16 RedValue,  Int16 GreenValue,  Int16 BlueValue,  Int16 Index); 
	    
		/// <summary>
		/// The return value is marshalled as an IDispatch pointer rather than a VARIANT, so clients
		/// receive an object reference directly.
		/// </summary>
		[DispId(46)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		Object CreateNewVdFigure( String FigureName); 

		[DispId(300)]
		void SetProgressBarPercent(double percent); 


		/// <summary>
		/// DispId 3001 is also used by JobKeyDown in IVdProControlEvents. IDs only need to be
		/// unique within one interface, so the two do not clash.
		/// </summary>
		[DispId(3001)] 
		void SetEventParamValue(Int32 Position,String Value);

		[DispId(6010)]
		void CleanUp();
		
		[DispId(11)]
		vdUtility Utility{get;}

		[DispId(10)]
		vdCommand CommandAction{get;}

		[DispId(9)] 
		vdDocument ActiveDocument{get;}

		[DispId(4095)]
		vdPalette Palette{get;} 

		[DispId(4092)]
		vdRender ScreenRender{get;} 

		/// <summary>
		/// The ruler type is nested twice inside vdScrollableControl, so the full path is needed
		/// here.
		/// </summary>
		[DispId(6120)]
		vdScrollableControl.vdScrollableControl.vdRuler RulerObject { get; }
		
		[DispId(4018)]
		vdRender Render{get;} 

		/// <summary>
		/// Like CreateNewVdFigure, this returns an IDispatch pointer, and the VdConstObjectType
		/// value selects the kind of object.
		/// </summary>
		[DispId(4100)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		Object CreateInstance(VdConstObjectType ObjectType); 

		[DispId(4064)]
		Boolean WriteUserValue(String SectionName,String Value); 

		[DispId(4063)]
		String GetUserValue(String SectionName,String defaultValue); 

		[DispId(5053)]
		Boolean VdShellExecute(String Operation,String ApplicationName,String Parameters, Int32 ShowCmd); 

		[DispId(4077)]
		void ReFresh();

		[DispId(4098)]
		vdActions Actions{get;}

		[DispId(32)]
		Int32 CurveResolution {get;set;}

		[DispId(4006)]
		VdConstUCSIcon ShowWCSAxis {get;set;} 

		[DispId(4005)]
		Int32 IMGSaveSize {get;set;} 

		[DispId(4119)]
		String MouseIconFile {get;set;} 

		[DispId(5064)]
		String CursorColor{ get; set;}
        
		[DispId(5118)]
		Boolean FreezeDrawEntityEvents{get; set;}
		#endregion

		[DispId(49)]
		Boolean AttachMaterial( String FileName,  Int16 ID); 
		
		[DispId(48)]
		Boolean DetachMaterial( Int16 ID); 
		
		[DispId(51)]
		Double GetMaterialScale( Int16 ID); 

		[DispId(50)]
		Boolean SetMaterialScale( Int16 ID,  Double Scale); 

		[DispId(320)]
		void DoEvents(); 

		#region Freeze Events
		[DispId(3611)]
		double GetColorTrasparency(short Index);

		[DispId(3610)]
		bool SetColorTrasparency(short Index, double Value);

		/// <summary>
		/// FreezeEntityEvents and FreezeDrawEvents take a short switch, while FreezeEvents below
		/// takes a bool.
		/// </summary>
		[DispId(3404)]
		void FreezeEntityEvents(short bFreeze);

		[DispId(3405)]
		void Scroll(double dx,double dy);

		[DispId(3403)]
		void FreezeDrawEvents(short bFreeze);

		[DispId(4084)]
		void FreezeEvents(bool bFreeze);
		#endregion

		#region Timer
			/// <summary>
			/// The caller chooses timerid, KillTimer takes the same id, and the Timer event in
			/// IVdProControlEvents receives an int timerid.
			/// </summary>
			[DispId(4087)]
		void SetTimer(Int32 timerid,Int32 milliseconds);
			[DispId(4088)]
		void KillTimer(Int32 timerid);
		#endregion

		#region Properties
		/// <summary>
		/// ComAliasName makes the type library describe this Int32 as stdole.OLE_HANDLE, so COM
		/// clients see a handle type.
		/// </summary>
		[DispId(7)]
		[ComAliasName("stdole.OLE_HANDLE")]
		Int32 hWndView{get;}
		
		[DispId(6102)]
		Boolean StatusBarMenu{get; set;}

		[DispId(22)]
		Int16 GripSize{get; set;}
		
		[DispId(19)]
		Object MouseIcon{get; set;}

		[DispId(4007)]
		String version{get;}

		[DispId(17)]
		VdConstMouse MousePointer{get; set;} 
		
		[DispId(24)]
		Boolean StatusBarOptionSnap{get; set;} 

		[DispId(4097)]
		Object CursorPos{get;}

		[DispId(5)]
		Boolean StatusBar{get; set;}

		[DispId(6)]
		String PropFileName{get; set;}
		
		[DispId(21)]
		String LicVAL{get; set;}

		[DispId(5037)]
		Boolean BackupOnSave{get; set;} 
		
		[DispId(29)]
		String VdrawRes{get; set;}

		[DispId(25)]
		String DwgCodePage{get; set;}

		[DispId(35)]
		Boolean EnableURLs{get; set;} 

		[DispId(34)] 
		Boolean EnableToolTips{get; set;} 

		[DispId(2)]
		Int16 PickSize{get; set;}

		[DispId(1300)]
		String OSnapColor{get; set;}
        
		[DispId(5063)]
		String RubberBandColor{get; set;}

		[DispId(1301)]
		Int16 OSnapSize{get; set;}
        
		[DispId(3)]
		Int16 CrossSize{get; set;}

		[DispId(23)]
		String GripColor{get; set;}

		[DispId(31)]
		VdConstPenCaps PenCaps{get; set;} 

		[DispId(28)]
		Object AltTTFFont{ get; set;}
		
		[DispId(30)]
		Int32 ActionValidates{ get; set;}

		[DispId(15)]
		Boolean StatusBarOptionOrtho{get; set;} 

		[DispId(20)]
		Boolean UndoMode{get; set;} 

		[DispId(16)]
		Boolean StatusBarOptionOsnap{get; set;} 

		[DispId(14)]
		Boolean StatusBarOptionGrid{get; set;} 

		[DispId(4)]
		Int16 ScrollBar{get; set;} 

		[DispId(12)]
		Boolean EnableProgressBar{get; set;}

		/// <summary>
		/// Takes a FrameDisplay bit set. For example, ShowStatusBar | ShowPropertyGrid is 1 + 8 =
		/// 9.
		/// </summary>
		[DispId(6100)]
		FrameDisplay DisplayFrames {get; set;}
		
		[DispId(6101)]
		bool EnableAutoGripOn { get; set; }
		
		[DispId(6104)]
		void Grid_Refresh();
		
		[DispId(6105)]
		Object Grid_SelectedObject { get; set; }
		
		[DispId(6106)]
		void Grid_Clear();
		
		[DispId(6107)]
		string Grid_Font { get; set; }
		
		[DispId(6108)]
		bool Grid_ReadOnly { get; set; }

		[DispId(6103)]
		bool StatusBarPaper { get; set; }

		/// <summary>
		/// Gets or sets if the ruler is visible 
		/// </summary>
		[DispId(6114)]
		bool RulerIsVisible { get; set;}
		
		/// <summary>
		/// Gets or sets if the ruler will be shown in millimetres or inches 
		/// </summary>
		[DispId(6115)]
		bool RulerIsInMillimeters { get; set;}
        
		/// <summary>
		/// Gets or sets if the ruler will be shown in model or in printer paper 
		/// </summary>
		[DispId(6116)]
		bool RulerIsModelInPrinterPaper { get; set; }

		/// <summary>
		/// Gets or sets the background color of ruler
		/// </summary>
		[DispId(6117)]
		string RulerBackColor { get; set;}
		#endregion 
		[DispId(4042)]
		Int32 BorderStyle{ get; set;}
		
        
		[DispId(6011)]
		vdDataObject GetClipboardDataObject();
        
		/// <summary>
		/// DispId -552 is the standard DISPID_ABOUTBOX, the ID that COM containers use to show a
		/// control's About box.
		/// </summary>
		[DispId(-552)]
		void AboutBox();

		/// <summary>
		/// Gives the control the host's event sink. IObj is typed as the IUnknown-based
		/// IVdProControlEvents, so calls to it go through vtable slots.
		/// </summary>
		[DispId(6111)]
		void SetInterfaceEvents(IVdProControlEvents IObj); 
        
		[DispId(6112)]
		void ExecuteCommandEx(String fullcommandline);
	}
}
