/*
 * Declares the user32 timer and client-area calls, with a RECT that matches the native four-int
 * layout.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace IxreNia
{
	/// <summary>
	/// The user32 window calls the control makes.
	/// </summary>
	public class User32Lib
	{
		/// <summary>
		/// Sequential layout keeps the Left, Top, Right, Bottom order that the native call writes
		/// into. For Size, Left 10 and Right 110 give a width of 100.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct RECT
		{
			public int Left;
			public int Top;
			public int Right;
			public int Bottom;
			public Size Size
			{
				get { return new Size(Right - Left, Bottom - Top); }
			}
		}
		[DllImport("user32.dll")]
		public static extern IntPtr SetTimer(IntPtr hWnd, uint nIDEvent, uint uElapse, IntPtr lpTimerFunc);
		[DllImport("user32.dll")]
		public static extern bool KillTimer(IntPtr hWnd, uint uIDEvent);
		[DllImport("user32.dll")]
		public static extern bool GetClientRect(IntPtr hWnd, ref RECT lpRect);
	}
}
