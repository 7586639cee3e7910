/*
 * Wraps a library image definition for COM clients, exposing its file name, size, color count and
 * transparency color, and allowing the image to be saved to a file. Transparency uses -1 as the
 * marker for "no color" in both directions, and export reports failure as false instead of
 * throwing.
 */
using System;
using System.Runtime.InteropServices;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using System.Drawing;
using MiviTro.Geometry;
using MiviTro.Render;
using MiviTro.Serialize;
using MiviTro.Professional.vdFigures;

using VDRAWI = VDrawI5;
namespace IxreNia
{
	/// <summary>
	/// Defines an image definition.
	/// </summary>
	[Guid("554FFDDA-F50F-4526-AA67-1877F7A56516")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(VDRAWI.vdImageDef))]
	[ComVisible(true)]
	public class cvdImageDef : cvdObject ,  VDRAWI.vdImageDef
	{

		#region INTERNAL_REGION

		internal MiviTro.Professional.vdPrimaries.vdImageDef Wrapper
		{
			get
			{
				return  (MiviTro.Professional.vdPrimaries.vdImageDef)mObj;
			}
		}
    
		internal cvdImageDef (MiviTro.Professional.vdPrimaries.vdImageDef wrapObj)
		{
			this.mObj = wrapObj;
		}

		#endregion

		public string Name
		{
			get
			{
				// The name is returned as a new string built from the wrapped FileName.
				return new string(Wrapper.FileName.ToCharArray()); //copy
			}
		}
    
		public int Width
		{
			get
			{
				return Wrapper.Width;
			}
		}
   
		public int Height
		{
			get
			{
				return Wrapper.Height;
			}
		}
    
		public int NumColors
		{
			get
			{
				return Wrapper.NumColors;
			}
		}
    
		public int Transparency
		{
			get
			{
				// Color.Empty is reported as -1, and any other color is reported as its ARGB
				// integer.
				if (Wrapper.Transparency == System.Drawing.Color.Empty)
						return -1;
				return Wrapper.Transparency.ToArgb();
			}
			set
			{
				// Because -1 is also the ARGB value of opaque white (0xFFFFFFFF), that color is
				// always stored as Color.Empty through this setter.
				if (value == -1)
					Wrapper.Transparency = System.Drawing.Color.Empty;
				else
					Wrapper.Transparency = System.Drawing.Color.FromArgb(value);
			}
		}

		public bool ExportToFile(string FileName)
		{
			// The method returns false when there is no image or the image is not valid.
			if (Wrapper.Image == null || !Wrapper.Image.IsValid())
				return false;
			try
			{
				Wrapper.Image.Save(FileName);
				return true;			
			}
			catch
			{
				// Any exception thrown while saving is swallowed and reported as false.
				return false;
			}
		}

	}
}
