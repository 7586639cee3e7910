/*
 * Wraps engine figures for COM: polylines, attributes and custom figures, each keeping its engine
 * object in the inherited mObj.
 */
using System;
using System.Runtime.InteropServices;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdPrimaries;

namespace IxreNia
{
	[Guid("2B9E6F14-C8A7-4D53-B01E-7F4C3A9D26B8")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(VDrawI5.vdPolyline))]
	[ComVisible(true)]
	public class cvdPolyline : cvdFigure, VDrawI5.vdPolyline
	{
		internal MiviTro.Professional.vdFigures.vdPolyline Wrapper
		{
			// A direct cast, so a mismatched mObj throws InvalidCastException instead of giving
			// null.
			get { return (MiviTro.Professional.vdFigures.vdPolyline)mObj; }
		}
		internal cvdPolyline(MiviTro.Professional.vdFigures.vdPolyline wrapObj)
		{
			mObj = wrapObj;
		}
	}

	[Guid("E0D73A56-4B9C-4F18-A6E2-93C1B8F05D4A")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(VDrawI5.vdAttrib))]
	[ComVisible(true)]
	public class cvdAttrib : cvdText, VDrawI5.vdAttrib
	{
		/// <summary>
		/// An attribute and an attribute definition are held the same way, so one wrapper class
		/// serves both through the members it inherits from cvdText.
		/// </summary>
		internal cvdAttrib(MiviTro.Professional.vdFigures.vdAttrib wrapObj)
		{
			mObj = wrapObj;
		}
		internal cvdAttrib(MiviTro.Professional.vdFigures.vdAttribDef wrapObj)
		{
			mObj = wrapObj;
		}
	}

	/// <summary>
	/// Represents a custom (proxy) figure of the engine.
	/// </summary>
	[Guid("9C41F8B2-5E06-4A7D-83B9-D2F6A0E1C357")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(VDrawI5.vdFigure))]
	[ComVisible(true)]
	public class cvdProxyFigure : cvdFigure
	{
		/// <summary>
		/// Hands the figure to the cvdFigure constructor instead of setting mObj itself.
		/// </summary>
		internal cvdProxyFigure(MiviTro.Professional.vdPrimaries.vdFigure wrapObj)
			: base(wrapObj)
		{
		}
	}
}
