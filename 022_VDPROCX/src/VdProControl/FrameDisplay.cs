/*
 * Bit flags that choose which parts of the control's frame are shown. The values combine with
 * bitwise OR.
 */
using System;
using System.Runtime.InteropServices;

namespace VdProControl
{
	[Flags] 
	[Guid("4826834C-3CBD-4a85-83C0-6E754812A2E6")]
	[ComVisible(true)] 
	public enum FrameDisplay
	{
		/// <summary>
		/// 39 is 32 + 4 + 2 + 1, which is the layout tab, both scroll bars and the status bar,
		/// without the property grid or the command line.
		/// </summary>
		Default = 39,
		HideAll = 0,
		/// <summary>
		/// 63 is the sum of 1 through 32, so ShowLayoutPopupMenu (64) is not included in it.
		/// </summary>
		ShowAll = 63,
		ShowStatusBar = 1,
		ShowHorizontalScroll = 2,
		ShowVerticalScroll = 4,
		ShowPropertyGrid = 8,
		ShowCommandLine = 16,
		ShowLayoutTab = 32,
		ShowLayoutPopupMenu = 64,   
	}

}
