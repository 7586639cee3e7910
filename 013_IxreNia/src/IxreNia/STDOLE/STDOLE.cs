/*
 * Converts between OLE picture objects and Bitmap or Cursor through AxHost's protected static
 * picture helpers, which deriving from AxHost makes reachable. The private constructor keeps the
 * class from being created outside itself. A non-Bitmap image is copied into a new Bitmap, and
 * null stays null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IxreNia.STDOLE
{
	/// <summary>
	/// OLE picture (IPictureDisp) conversions, through the ones Windows Forms keeps for ActiveX hosting.
	/// </summary>
	public class Utilities : AxHost
	{
		private Utilities()
			: base("00000000-0000-0000-0000-000000000000")
		{
		}
		public static object BitmapToIPictureDisp(Bitmap bitmap)
		{
			return GetIPictureDispFromPicture(bitmap);
		}
		public static Bitmap IPictureDispToBitmap(object picture)
		{
			Image image = GetPictureFromIPictureDisp(picture);
			if (image == null || image is Bitmap)
				return image as Bitmap;
			return new Bitmap(image);
		}
		public static Cursor IPictureDispToCursor(object picture)
		{
			Bitmap bitmap = IPictureDispToBitmap(picture);
			if (bitmap == null)
				return null;
			return new Cursor(bitmap.GetHicon());
		}
	}
}
