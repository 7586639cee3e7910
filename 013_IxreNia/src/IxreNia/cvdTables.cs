/*
 * Wraps a text style, a line type, a section clip and a print setup for COM. Each constructor
 * stores the engine object in the inherited mObj, and Wrapper casts it back to the engine type,
 * throwing InvalidCastException if another type was stored. The first three derive from
 * cvdPrimary, while the print wrapper derives directly from cvdObject.
 */
using System;
using System.Runtime.InteropServices;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;

namespace IxreNia
{
	/// <summary>
	/// The fixed Guid gives COM a stable class id, and ClassInterfaceType.None means clients reach
	/// the class through vdTextstyle.
	/// </summary>
	[Guid("8E2C4B71-6A3D-4F05-B9E2-1C7D5A0F3B68")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(VDrawI5.vdTextstyle))]
	[ComVisible(true)]
	public class cvdTextstyle : cvdPrimary, VDrawI5.vdTextstyle
	{
		internal MiviTro.Professional.vdPrimaries.vdTextstyle Wrapper
		{
			get { return (MiviTro.Professional.vdPrimaries.vdTextstyle)mObj; }
		}
		internal cvdTextstyle(MiviTro.Professional.vdPrimaries.vdTextstyle wrapObj)
		{
			mObj = wrapObj;
		}
	}

	[Guid("3F6A9D20-7B14-4C8E-A5F3-6E0B2D9C4A17")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(VDrawI5.vdLineType))]
	[ComVisible(true)]
	public class cvdLineType : cvdPrimary, VDrawI5.vdLineType
	{
		internal MiviTro.Professional.vdPrimaries.vdLineType Wrapper
		{
			get { return (MiviTro.Professional.vdPrimaries.vdLineType)mObj; }
		}
		internal cvdLineType(MiviTro.Professional.vdPrimaries.vdLineType wrapObj)
		{
			mObj = wrapObj;
		}
	}

	/// <summary>
	/// The wrapped section clip comes from the engine's vdObjects namespace, unlike the two
	/// vdPrimaries types above.
	/// </summary>
	[Guid("C4D07E35-1F8B-4A62-8D9C-5B3E7A1F0D92")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(VDrawI5.vdSectionClip))]
	[ComVisible(true)]
	public class cvdSectionClip : cvdPrimary, VDrawI5.vdSectionClip
	{
		internal MiviTro.Professional.vdObjects.vdSectionClip Wrapper
		{
			get { return (MiviTro.Professional.vdObjects.vdSectionClip)mObj; }
		}
		internal cvdSectionClip(MiviTro.Professional.vdObjects.vdSectionClip wrapObj)
		{
			mObj = wrapObj;
		}
	}

	/// <summary>
	/// Derives from cvdObject rather than cvdPrimary, so it carries only the base wrapper members.
	/// </summary>
	[Guid("71A5E9C8-0D3B-4E26-9F47-A2C8B6D13E05")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(VDrawI5.vdPrint))]
	[ComVisible(true)]
	public class cvdPrint : cvdObject, VDrawI5.vdPrint
	{
		internal MiviTro.Professional.vdObjects.vdPrint Wrapper
		{
			get { return (MiviTro.Professional.vdObjects.vdPrint)mObj; }
		}
		internal cvdPrint(MiviTro.Professional.vdObjects.vdPrint wrapObj)
		{
			mObj = wrapObj;
		}
	}
}
