/*
 * Exposes a drawing document to COM clients through the VDrawI5.vdDocument interface by forwarding
 * each member to a wrapped vdDocument, and wraps returned library objects in the matching cv*
 * adapter classes. CreateInstance and CreateNewVdFigure build new objects and tie them to the
 * document through SetUnRegisterDocument, while GetWrapperObject maps existing library objects to
 * their adapters. The picking methods turn a user point into world coordinates with
 * User2WorldMatrix, then into pixel or view coordinates, before querying the layout. SaveAs and
 * Open attach a GenericError handler only for the duration of the call, so FileError reports the
 * last message raised by that call. ExplodeEx collects candidates with an ObjectWalker whose
 * FilterObject event, objectwalker_FilterObject, decides which figures qualify, and then replaces
 * each one with its exploded pieces.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdFigures;
using Variants=IxreNia.Variants;
using MiviTro.Professional.Constants;
using MiviTro.Geometry;
using MiviTro.Serialize;
using MiviTro.Render;
using MiviTro.Generics;
using MiviTro.Professional.Serialize;
using MiviTro.Professional.vdCollections.vdLightsClasses;

namespace IxreNia
{
	/// <summary>
	/// With ClassInterfaceType.None no class interface is generated, so COM clients reach this
	/// object only through the vdDocument interface named in ComDefaultInterface and the interfaces
	/// it implements.
	/// </summary>
	[ComVisible(true)]
    [Guid("F68F5A01-E4F2-4095-96BF-0685AAB2D0F3")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(VDrawI5.vdDocument))]
	public class cvdDocument : cvdObject, VDrawI5.vdDocument
    {
        /// <summary>
        /// Casts the base field mObj to vdDocument and yields null when mObj holds anything else.
        /// Every member below reads and writes the document through this property.
        /// </summary>
        internal vdDocument Wrapper { get { return mObj as vdDocument; } }
        #region Declarations
        /// <summary>
        /// Holds the last error text for FileError. SaveAs and Open clear it first, and
        /// Wrapper_GenericError overwrites it during the call, so when several errors are raised
        /// only the last one remains.
        /// </summary>
        private string mFileError = "";
        #endregion
        /// <summary>
        /// Stores the document in the inherited mObj, which is the only place Wrapper reads it
        /// from.
        /// </summary>
        public cvdDocument(vdDocument wrapObj)
		{
            this.mObj = wrapObj;
		}
		#region cvdObject Methods
        /// <summary>
        /// Maps a VDrawI5 object-type constant to a new adapter. Drawing tables and figures are
        /// built by name through CreateNewVdFigure. The remaining kinds are built directly around a
        /// fresh library object. vdObjPreview and any unlisted constant return null.
        /// </summary>
        public object CreateInstance(VDrawI5.VdConstObjectType ObjectType)
		{
			vdPrint print;
			cvdLineType lt;
			cvdColor lColor;            
            switch (ObjectType)
            {
                // A new print object is tied to this document through SetUnRegisterDocument before
                // it is wrapped.
                case VDrawI5.VdConstObjectType.vdObjPrint:
                    print = new vdPrint();
                    print.SetUnRegisterDocument(Wrapper);
                    return new cvdPrint(print);
                // Each name passed here must be one that cvdPrimary.Create, cvdFigure.Create or
                // the document's Activator can resolve, otherwise CreateNewVdFigure returns null.
                case VDrawI5.VdConstObjectType.vdObjBlock:
                    return this.CreateNewVdFigure("vdBlock");
                case VDrawI5.VdConstObjectType.vdObjDimStyle:
                    return this.CreateNewVdFigure("vdDimstyle");
                case VDrawI5.VdConstObjectType.vdObjTextStyle:
                    return this.CreateNewVdFigure("vdTextstyle");
                case VDrawI5.VdConstObjectType.vdObjLayer:
                    return this.CreateNewVdFigure("vdLayer");
                case VDrawI5.VdConstObjectType.vdObjLayout:
                    return this.CreateNewVdFigure("vdLayout");
                case VDrawI5.VdConstObjectType.vdObjLine:
                    return this.CreateNewVdFigure("vdLine");
                case VDrawI5.VdConstObjectType.vdObj3dFace:
                    return this.CreateNewVdFigure("vd3dFace");
                case VDrawI5.VdConstObjectType.vdObjArc:
                    return this.CreateNewVdFigure("vdArc");
                case VDrawI5.VdConstObjectType.vdObjAttribDef:
                    return this.CreateNewVdFigure("vdAttribDef");
                case VDrawI5.VdConstObjectType.vdObjCircle:
                    return this.CreateNewVdFigure("vdCircle");
                case VDrawI5.VdConstObjectType.vdObjDimension:
                    return this.CreateNewVdFigure("vdDimension");
                case VDrawI5.VdConstObjectType.vdObjEllipse:
                    return this.CreateNewVdFigure("vdEllipse");
                case VDrawI5.VdConstObjectType.vdObjInsert:
                    return this.CreateNewVdFigure("vdInsert");
                case VDrawI5.VdConstObjectType.vdObjPoint:
                    return this.CreateNewVdFigure("vdPoint");
                case VDrawI5.VdConstObjectType.vdObjPolyface:
                    return this.CreateNewVdFigure("vdPolyface");
                case VDrawI5.VdConstObjectType.vdObjPolyhatch:
                    return this.CreateNewVdFigure("vdPolyhatch");
                case VDrawI5.VdConstObjectType.vdObjPolyline:
                    return this.CreateNewVdFigure("vdPolyline");
                case VDrawI5.VdConstObjectType.vdObjRect:
                    return this.CreateNewVdFigure("vdRect");
                case VDrawI5.VdConstObjectType.vdObjText:
                    return this.CreateNewVdFigure("vdText");
                case VDrawI5.VdConstObjectType.vdObjViewport:
                    return this.CreateNewVdFigure("vdViewport");
                case VDrawI5.VdConstObjectType.vdObjImage:
                    return this.CreateNewVdFigure("vdImage");
                // Line types and colors are tied to the document the same way as print objects.
                // The filter, hatch pattern, matrix, XProperty and point cases below get no
                // document link.
                case VDrawI5.VdConstObjectType.vdObjLineType:
                    lt = new cvdLineType(new vdLineType());
                    lt.Wrapper.SetUnRegisterDocument(Wrapper);
                    return lt;
                case VDrawI5.VdConstObjectType.vdObjFilterObject:
                    return new cvdFilterObject(new vdFilterObject());
                case VDrawI5.VdConstObjectType.vdObjHatchPattern:
                    return new cvdHatchPattern(new vdHatchPattern());
                case VDrawI5.VdConstObjectType.vdObjMatrix:
                    return new cvdmatrix(new Matrix());
                case VDrawI5.VdConstObjectType.vdObjColor:
                    lColor = new cvdColor(new vdColor());
                    lColor.Wrapper.SetUnRegisterDocument(Wrapper);
                    return lColor;
                case VDrawI5.VdConstObjectType.vdObjPreview:
                    // Preview objects are not created here; the caller receives null.
                    return null;
                case VDrawI5.VdConstObjectType.vdObjXProperty:
                    return new cvdXproperty(new vdXProperty());                    
                case VDrawI5.VdConstObjectType.vdObjgPoint:
                    return new cvdxyz(new gPoint());
                case VDrawI5.VdConstObjectType.vdObjgPointList:
                    return new cvdxyzlist(new gPoints());                    
                default:
                    return null;
            }
        }
		/// <summary>
		/// Resolves FigureName to a new primary in stages: the cvdPrimary factory, then the
		/// cvdFigure factory, then a COM ProgID, and last a name resolved by the document's
		/// Activator. It returns null when nothing resolves, or when the created figure does not
		/// implement IvdProxyFigure.
		/// </summary>
		public object CreateNewVdFigure(string FigureName)
		{
            // The built-in factories are tried first, so a name they know never reaches the ProgID
            // or custom-proxy paths.
            VDrawI5.vdPrimary prim = cvdPrimary.Create(FigureName);
            if (prim == null)
                prim = cvdFigure.Create(FigureName);
            if (prim == null)
            {
                vdFigure figure = null;

                // When the name is a registered COM ProgID, its type is added to ProxyClasses and
                // to the Activator before an instance is made, so the Activator can build it by
                // type.
                Type ty = System.Type.GetTypeFromProgID(FigureName);
                if (ty != null)
                {
                    Wrapper.ProxyClasses.Add(ty);
                    Wrapper.Activator.AddType(ty);
                    figure = Wrapper.Activator.CreateInstanceFromType(ty) as vdFigure;
                }
                else
                {
                    // A name such as "VDRAWCUSTOM#A#B#C#D" splits on '#' into exactly 5 parts.
                    // Parts 1 to 4 are registered as a proxy class, and part 1, "A", becomes the
                    // name to instantiate. Any other part count leaves FigureName unchanged.
                    if (FigureName.StartsWith("VDRAWCUSTOM", StringComparison.InvariantCultureIgnoreCase))
                    {
                        string[] res = FigureName.Split('#');
                        if (res.Length == 5)
                        {

                            Wrapper.ProxyClasses.Add(1, res[1], res[2], res[3], res[4]);

                            FigureName = res[1];
                        }
                    }
                    // The cast with "as" yields null when the Activator builds something that is
                    // not a vdFigure, and the null check below then ends the method.
                    figure = Wrapper.Activator.CreateInstance(FigureName) as vdFigure;
                }

                if (figure == null)
                    return null;

                // Only figures that implement IvdProxyFigure are accepted on this path; any other
                // figure is dropped and null returned.
                IvdProxyFigure vdproxyfigure = figure as IvdProxyFigure;
                if (vdproxyfigure == null)
                    return null;

                prim = cvdFigure.Create(figure) as VDrawI5.vdPrimary;
            }


            // The new object is tied to this document first, so that setDocumentDefaults below
            // runs against an object that already has its document.
            if (prim != null && prim.WrapperObject is vdBaseObject)
            {
                vdBaseObject baseobject = prim.WrapperObject as vdBaseObject;
                baseobject.SetUnRegisterDocument(Wrapper);
            }


            // Primaries then take their initial settings from the document's defaults.
            if (prim != null && prim.WrapperObject is vdPrimary)
            {
                vdPrimary prim1 = prim.WrapperObject as vdPrimary;
                prim1.setDocumentDefaults();
            }


            return prim;
		}
        /// <summary>
        /// Maps a raw library object, or an array of them, to its COM adapter. Unknown objects pass
        /// through only if they already implement VDrawI5.vdObject; otherwise the result is null.
        /// </summary>
        public VDrawI5.vdObject GetWrapperObject(object vdfObj)
        {
            if (vdfObj is System.Array)
            {
                // An empty array gives null, and a one-element array is unwrapped and handled as
                // its single item.
                if (((System.Array)vdfObj).Length == 0)
                    return null;
                if (((System.Array)vdfObj).Length == 1)
                    return GetWrapperObject(((System.Array)vdfObj).GetValue(0));
                // Two or more items are gathered into a new selection named "TempSet_" plus its
                // Id, tied to this document but not added to its Selections.
                vdSelection set = new vdSelection();
                set.SetUnRegisterDocument(Wrapper);
                set.Name = "TempSet_" + set.Id.ToString();
                foreach (object item in (System.Array)vdfObj)
                {
                    // A single item that is not a vdFigure makes the whole call return null, even
                    // if the other items were valid.
                    if (!(item is MiviTro.Professional.vdPrimaries.vdFigure))
                        return null;
                    set.AddItem((item as vdFigure), false, vdSelection.AddItemCheck.Nochecking);
                }
                return new cvdSelection(set);
            }
            // The tests run in order, so an object that is a vdPrimary goes through
            // cvdPrimary.Create before any of the collection or table checks below are reached.
            if (vdfObj is vdPrimary)
                return cvdPrimary.Create(vdfObj as vdPrimary) as VDrawI5.vdObject;
            if (vdfObj is vdDocument)
                return new cvdDocument(vdfObj as vdDocument);
            if (vdfObj is vdImages)
                return new cvdImages(vdfObj as vdImages);
            if (vdfObj is vdHatchPatterns)
                return new cvdHatchPatterns(vdfObj as vdHatchPatterns);
            if (vdfObj is vdLineTypes)
                return new cvdLineTypes(vdfObj as vdLineTypes);
            if (vdfObj is vdLayers)
                return new cvdLayers(vdfObj as vdLayers);
            if (vdfObj is vdBlocks)
                return new cvdBlocks(vdfObj as vdBlocks);
            if (vdfObj is vdEntities)
                return new cvdEntities(vdfObj as vdEntities);
            if (vdfObj is vdSelection)
                return new cvdSelection(vdfObj as vdSelection);
            if (vdfObj is vdSelections)
				return new cvdSelections(vdfObj as vdSelections);
			if (vdfObj is vdImageDef)
				return new cvdImageDef(vdfObj as vdImageDef);
			if (vdfObj is vdLineType)
                return new cvdLineType(vdfObj as vdLineType);
			if (vdfObj is vdHatchPattern)
				return new cvdHatchPattern(vdfObj as vdHatchPattern);
			if (vdfObj is vdColor)
				return new cvdColor(vdfObj as vdColor);
            if (vdfObj is vdPalette)
                return new cvdPalette(vdfObj as vdPalette);            
            if (vdfObj is vdFilterObject)
				return new cvdFilterObject(vdfObj as vdFilterObject);
			if (vdfObj is Matrix)
				return new cvdmatrix(vdfObj as Matrix);
			if (vdfObj is gPoint)
				return new cvdxyz(vdfObj as gPoint);
			if (vdfObj is gPoints)
				return new cvdxyzlist(vdfObj as gPoints);
			// The "as" cast returns null for any object that matches no test and does not already
			// implement the COM interface.
			return vdfObj as VDrawI5.vdObject;
        }

		#endregion
		#region vdDocument ovme Properties
        /// <summary>
        /// gPoint values are replaced as a whole: setting OriginX builds a new ViewCenter that
        /// keeps the current y. For example, a center of (5,7) with OriginX set to 2 becomes (2,7).
        /// </summary>
        public double OriginX { get { return Wrapper.ActiveLayOut.ViewCenter.x; } set { Wrapper.ActiveLayOut.ViewCenter = new gPoint(value, Wrapper.ActiveLayOut.ViewCenter.y); } }
		public double OriginY { get { return Wrapper.ActiveLayOut.ViewCenter.y; } set { Wrapper.ActiveLayOut.ViewCenter = new gPoint(Wrapper.ActiveLayOut.ViewCenter.x, value); } }
		public double ViewSize { get { return Wrapper.ActiveLayOut.ViewSize; } set { Wrapper.ActiveLayOut.ViewSize = value; } }
		public string FileName { get { return Wrapper.FileName; } set { Wrapper.FileName = value; } }
		public bool OrthoMode { get { return Wrapper.OrthoMode; } set { Wrapper.OrthoMode = value; } }
		/// <summary>
		/// Reports the document's PrimaryCount, not a count of entities in the model.
		/// </summary>
		public int IDCount { get { return Wrapper.PrimaryCount; } }
        public VDrawI5.vdColor ActiveColor { get { return new cvdColor(Wrapper.ActivePenColor); } }
		/// <summary>
		/// The point crosses COM as a variant and is converted in both directions by the Variants
		/// helpers.
		/// </summary>
		public object BasePoint { get { return Variants.GPoint2Variant(Wrapper.BasePoint); } set { Wrapper.BasePoint = Variants.Variant2GPoint(value); } }
		public bool GridMode { get { return Wrapper.GridMode; } set { Wrapper.GridMode = value; } }
		/// <summary>
		/// Grid spacing is set and read as an x,y pair. The getter below returns both values
		/// through ref parameters.
		/// </summary>
		public void SetGridSpace(double xvalue, double yvalue)
		{
			Wrapper.GridSpaceX = xvalue;
			Wrapper.GridSpaceY = yvalue;
		}
		public void GetGridSpace(ref double xvalue, ref double yvalue)
		{
			xvalue = Wrapper.GridSpaceX;
			yvalue = Wrapper.GridSpaceY;
		}
		/// <summary>
		/// Exposes the snap flags with the BasePoint and Base bits swapped relative to the stored
		/// value. The getter and the setter apply the same swap, so a value written and then read
		/// returns unchanged when only one of the two bits is set.
		/// </summary>
		public int OsnapMode
		{
			get 
			{
                MiviTro.Geometry.OsnapMode mode = Wrapper.osnapMode;
				// For example, a stored mode with only BasePoint set is reported with only Base
				// set. When both bits are set, the first branch clears BasePoint and keeps Base,
				// so only Base is reported.
				if ((mode & MiviTro.Geometry.OsnapMode.BasePoint) == MiviTro.Geometry.OsnapMode.BasePoint)
				{
					mode ^= MiviTro.Geometry.OsnapMode.BasePoint;
					if ((mode & MiviTro.Geometry.OsnapMode.Base) != MiviTro.Geometry.OsnapMode.Base) mode |= MiviTro.Geometry.OsnapMode.Base;
				}
				else if ((mode & MiviTro.Geometry.OsnapMode.Base) == MiviTro.Geometry.OsnapMode.Base)
				{
					mode ^= MiviTro.Geometry.OsnapMode.Base;
					if ((mode & MiviTro.Geometry.OsnapMode.BasePoint) != MiviTro.Geometry.OsnapMode.BasePoint) mode |= MiviTro.Geometry.OsnapMode.BasePoint;
				}
				return (int)mode;
			}
			set
			{
                // Applies the same swap before storing, so a client value carrying BasePoint is
                // stored as Base and reads back as BasePoint.
                MiviTro.Geometry.OsnapMode mode = (MiviTro.Geometry.OsnapMode)value;
				if ((mode & MiviTro.Geometry.OsnapMode.BasePoint) == MiviTro.Geometry.OsnapMode.BasePoint)
				{
					mode ^= MiviTro.Geometry.OsnapMode.BasePoint;
					if ((mode & MiviTro.Geometry.OsnapMode.Base) != MiviTro.Geometry.OsnapMode.Base) mode |= MiviTro.Geometry.OsnapMode.Base;
				}
				else if ((mode & MiviTro.Geometry.OsnapMode.Base) == MiviTro.Geometry.OsnapMode.Base)
				{
					mode ^= MiviTro.Geometry.OsnapMode.Base;
					if ((mode & MiviTro.Geometry.OsnapMode.BasePoint) != MiviTro.Geometry.OsnapMode.BasePoint) mode |= MiviTro.Geometry.OsnapMode.BasePoint;
				}
				Wrapper.osnapMode = mode;
			}
		}
		/// <summary>
		/// The setter looks the layer up by name. An unknown name is ignored silently, and the
		/// active layer stays as it was.
		/// </summary>
		public string ActiveLayer
		{
			get { return Wrapper.ActiveLayer.Name; }
			set
			{
				vdLayer lay = Wrapper.Layers.FindName(value);
				if (lay == null) return;
				Wrapper.ActiveLayer = lay;
			}
		}
		/// <summary>
		/// Same lookup rule as ActiveLayer: an unmatched style name leaves the active text style
		/// unchanged.
		/// </summary>
		public string ActiveTextStyle
		{
			get { return Wrapper.ActiveTextStyle.Name; }
			set
			{
				vdTextstyle style = Wrapper.TextStyles.FindName(value);
				if (style == null) return;
				Wrapper.ActiveTextStyle = style;
			}
		}
		/// <summary>
		/// Each read builds a new adapter around the document's live collection, so two reads give
		/// different wrapper objects over the same data.
		/// </summary>
		public VDrawI5.vdBlocks Blocks{ get { return new cvdBlocks(Wrapper.Blocks); } }
		public VDrawI5.vdEntities Entities{get { return new cvdEntities(Wrapper.Model.Entities); } }
		public VDrawI5.vdLayers Layers{get { return new cvdLayers(Wrapper.Layers); } }
		/// <summary>
		/// The printer belongs to the active layout, so switching ActiveLayOut changes what this
		/// property returns.
		/// </summary>
		public VDrawI5.vdPrint Printer{get { return new cvdPrint(Wrapper.ActiveLayOut.Printer); } }
		public VDrawI5.vdSelections Selections{get { return new cvdSelections(Wrapper.Selections); } }
		public VDrawI5.vdTextstyles TextStyles{get { return new cvdTextstyles(Wrapper.TextStyles); } }
		public double ActivePenWidth { get { return Wrapper.ActivePenWidth; } set { Wrapper.ActivePenWidth = value; } }
        /// <summary>
        /// The height is read from and written to the active text style itself, not to a separate
        /// document-level value.
        /// </summary>
        public double ActiveTextHeight { get { return Wrapper.ActiveTextStyle.Height; } set { Wrapper.ActiveTextStyle.Height = value; } }
		/// <summary>
		/// These enum casts convert by numeric value, so each VDrawI5 member maps to the MiviTro
		/// member with the same number.
		/// </summary>
		public VDrawI5.VdConstFill ActiveFillMode { get { return (VDrawI5.VdConstFill)Wrapper.ActiveHatchProperties.FillMode; } set { Wrapper.ActiveHatchProperties.FillMode = (MiviTro.Professional.Constants.VdConstFill)value; } }
        public VDrawI5.vdColor ActiveFillColor { get { return new cvdColor(Wrapper.ActiveHatchProperties.FillColor); } }
        public VDrawI5.vdColor ActiveFillBkColor { get { return new cvdColor(Wrapper.ActiveHatchProperties.FillBkColor); } }
		public VDrawI5.VdConstHorJust ActiveTextHorJustify { get { return (VDrawI5.VdConstHorJust)Wrapper.ActiveTextHorJustify; } set { Wrapper.ActiveTextHorJustify = (MiviTro.Professional.Constants.VdConstHorJust)value; } }
		public VDrawI5.VdConstVerJust ActiveTextVerJustify { get { return (VDrawI5.VdConstVerJust)Wrapper.ActiveTextVerJustify; } set { Wrapper.ActiveTextVerJustify = (MiviTro.Professional.Constants.VdConstVerJust)value; } }
		public double LineTypeScale { get { return Wrapper.LineTypeScale; } set { Wrapper.LineTypeScale = value; } }
		/// <summary>
		/// Width of the view in drawing units, computed as pixel size times render width in pixels.
		/// For example, 0.01 units per pixel across 800 pixels gives 8.
		/// </summary>
		public double ViewWidth { get { return Wrapper.ActiveActionRender.PixelSize * Wrapper.ActiveActionRender.Width; } }
		/// <summary>
		/// Delegates through the ActiveLayOut adapter, so the box is that of the active layout.
		/// </summary>
		public object GetBoundExtends() { return this.ActiveLayOut.GetBoundingBox(); }
        #endregion
        #region vdDocument ovme Methodes
		/// <summary>
		/// Resets the document through its New method and always reports true.
		/// </summary>
		public bool New()
		{
            Wrapper.New();
			return true;
		}
        /// <summary>
        /// Picks the entity under a user-coordinate point. The point goes from user space to world
        /// space to pixel space, and the layout is then queried with the render's pick size.
        /// </summary>
        public VDrawI5.vdFigure GetEntityFromPOINT(object point)
        {            
            gPoint pt = Variants.Variant2GPoint(point);
            pt = Wrapper.User2WorldMatrix.Transform(pt);
            pt = Wrapper.World2PixelMatrix.Transform(pt);
            // The int casts truncate toward zero, so a pixel position of (10.7, 20.2) is looked up
            // at (10, 20).
            System.Drawing.Point pp = new System.Drawing.Point((int)pt.x, (int)pt.y);
            // The query runs on ActionLayout. A null pick is still passed to cvdFigure.Create.
            vdFigure tmpent = Wrapper.ActionLayout.GetEntityFromPoint(pp, Wrapper.ActiveActionRender.GlobalProperties.PickSize, false);
            return cvdFigure.Create(tmpent); 
        }
		public bool IsModified() { return Wrapper.Document.IsModified; }
		/// <summary>
		/// Saves under the current FileName with the 2018 file version constant. An empty FileName
		/// makes SaveAs open a save dialog.
		/// </summary>
		public bool Save() { return SaveAs(FileName, VDrawI5.VdConstFileVer.vdDocFileVer2018); }
        /// <summary>
        /// Sets the document's Version to the requested format, saves, and restores the previous
        /// Version if the save fails. Errors raised during the save are captured for FileError.
        /// </summary>
        public bool SaveAs(string FileName, VDrawI5.VdConstFileVer CadVer)
        {
            string pCadVer = CadVer.ToString();

            // With no name given, the dialog supplies both the path and the version string, and
            // the dialog's version replaces the one passed in.
            if (FileName == null || FileName == "")
                FileName = Wrapper.GetSaveFileNameDlg(Wrapper.FileName, out pCadVer); 

            // The action control, when one is attached, is updated before the document is written.
            if (Wrapper.ActionControl != null)
                Wrapper.ActionControl.Update();
            // The old version is kept so a failed save does not leave the document set to a format
            // it was never saved in.
            string oldVersion = Wrapper.Version;
            Wrapper.Version = pCadVer;
            mFileError = "";
            // The handler is attached only for this call. Removing it with a new delegate works
            // because delegates compare equal by target and method.
            Wrapper.GenericError += new vdDocument.GenericErrorEventHandler(Wrapper_GenericError);
            bool retVal = Wrapper.SaveAs(FileName);
            Wrapper.GenericError -= new vdDocument.GenericErrorEventHandler(Wrapper_GenericError);
            // On success the new Version stays in place, so later saves without an explicit
            // version keep it.
            if (!retVal)
                Wrapper.Version = oldVersion;
            return retVal;
        }

        /// <summary>
        /// Stores only the message text; the sender and member name are not kept.
        /// </summary>
        private void Wrapper_GenericError(object sender, string Membername, string errormessage)
        {
            mFileError = errormessage;
        }
        /// <summary>
        /// Opens a file and captures errors for FileError in the same way as SaveAs. The window
        /// handle and checking arguments are not read by this code.
        /// </summary>
        public bool Open(string FileName, int WindowHandleToPlaceCaption, short FileChecking)
        {
            // An empty name asks the document's open dialog for a path. Its result is taken with
            // "as string", so a non-string result becomes null.
            if (FileName == null || FileName == "")
                FileName = Wrapper.GetOpenFileNameDlg(1, "", 0) as string;
            mFileError = "";
            Wrapper.GenericError += new vdDocument.GenericErrorEventHandler(Wrapper_GenericError);
                bool retVal = Wrapper.Open(FileName);
            Wrapper.GenericError -= new vdDocument.GenericErrorEventHandler(Wrapper_GenericError);
            // The document is redrawn whether or not the open succeeded.
            Wrapper.Redraw(false);
            return retVal;
        }
        /// <summary>
        /// Treats ID as a raw IUnknown pointer and turns it back into the managed object behind it.
        /// Any marshalling exception gives null, and an object that is not a vdPrimary is passed on
        /// to cvdPrimary.Create as null.
        /// </summary>
        public VDrawI5.vdPrimary GetFromID(int ID)
        {
            IntPtr p = new IntPtr(ID);
            object fff = null;
            try
            {
                fff = Marshal.GetObjectForIUnknown(p);
            }
            catch (Exception)
            {
                return null;
            }
            return cvdPrimary.Create(fff as vdPrimary);
        }
        #endregion
        public bool SnapMode { get { return Wrapper.SnapMode; } set { Wrapper.SnapMode = value; } }
        public void SetSnapSpace(double xvalue, double yvalue)
        {
            Wrapper.SnapSpaceX = xvalue;
            Wrapper.SnapSpaceY = yvalue;
        }
        public void GetSnapSpace(ref double xvalue, ref double yvalue)
        {
            xvalue = Wrapper.SnapSpaceX;
            yvalue = Wrapper.SnapSpaceY;
        }
        /// <summary>
        /// Exposed as four doubles in the order min x, min y, max x, max y of the active layout's
        /// limits box.
        /// </summary>
        public object Limits
        {
            get
            {
                double[] limits = new double[4];
                limits[0] = Wrapper.ActiveLayOut.Limits.Min.x;
                limits[1] = Wrapper.ActiveLayOut.Limits.Min.y;
                limits[2] = Wrapper.ActiveLayOut.Limits.Max.x;
                limits[3] = Wrapper.ActiveLayOut.Limits.Max.y;
                return limits;
            }
            set
            {
                // The setter requires exactly four values and throws for any other count. The
                // first two become the min corner and the last two the max corner.
                DoubleArray limits = Variants.Variant2Doubles(value);
                if (limits.Count != 4) throw new Exception("wrong property value type");
                Wrapper.ActiveLayOut.Limits = new Box(new gPoint(limits[0], limits[1]), new gPoint(limits[2], limits[3]));
            }
        }
        public string SupportPath { get { return Wrapper.SupportPath; } set { Wrapper.SupportPath = value; } }
        /// <summary>
        /// Finds a grip under a user point. It returns false with entity null and Index 0 when no
        /// grip is found; otherwise it returns the owning figure and the grip index narrowed to
        /// short.
        /// </summary>
        public bool GetGripFromPOINT(object point, out VDrawI5.vdFigure entity, out short Index)
        {
            Index = 0;
            entity = null;
            gPoint pt = Variants.Variant2GPoint(point);
            pt = Wrapper.User2WorldMatrix.Transform(pt);
            // Unlike the entity pick, grips are searched in view coordinates (World2ViewMatrix)
            // rather than pixel coordinates.
            pt = Wrapper.World2ViewMatrix.Transform(pt);
            int index = -1;
            vdFigure fig = Wrapper.GetGripFromPoint(pt, ref index);
            if (fig == null) return false;
            entity = cvdFigure.Create(fig);
            Index = (short)index;
            return true;
        }
        /// <summary>
        /// Same rule as ActiveLayer: an unknown dimension style name leaves the active style
        /// unchanged.
        /// </summary>
        public string ActiveDimStyle
        {
            get { return Wrapper.ActiveDimStyle.Name; }
            set
            {
                vdDimstyle dimsty = Wrapper.DimStyles.FindName(value);
                if (dimsty == null) return;
                Wrapper.ActiveDimStyle = dimsty;
            }
        }
        public VDrawI5.vdDimstyles DimStyles { get { return new cvdDimstyles(Wrapper.DimStyles); } }
        /// <summary>
        /// Looks up a primary by its handle string. The search is limited to objects of type
        /// vdPrimary.
        /// </summary>
        public VDrawI5.vdPrimary GetFromHandle(string Handle)
        {
            vdObject obj = Wrapper.FindFromHandle(new vdHandle(Handle),typeof(vdPrimary));                          
            return cvdPrimary.Create(obj as vdPrimary);
        }
        
        /// <summary>
        /// Point style size and mode are passed straight through to the document.
        /// </summary>
        public double PtSize { get { return Wrapper.PointStyleSize; } set { Wrapper.PointStyleSize = value; } }
        public int PtMode { get { return Wrapper.PointStyleMode; } set { Wrapper.PointStyleMode = value; } }
        /// <summary>
        /// Translates between the active line type object and a numeric pen style, using the
        /// OpenVDF reader's conversion against the document's line type table.
        /// </summary>
        public VDrawI5.VdConstPen ActivePenStyle
        {
            get
            {
                int val = OpenVDF.StreamReader.ConvertToVDF(Wrapper.ActiveLineType, Wrapper.Document.LineTypes);
                // Negative codes from the converter are shifted into the range below 1000: -1
                // becomes 999 and -2 becomes 998.
                if (val < 0) val = 1000 + val;
                return (VDrawI5.VdConstPen)val;
            }
            set
            {                
                // The setter reverses the getter: vdPenByLayer maps to -1, vdPenByBlock to -2, and
                // any other pen value is passed on as its own number.
                int ii = 0;
                if (value == VDrawI5.VdConstPen.vdPenByLayer)
                    ii = -1;
                else if (value == VDrawI5.VdConstPen.vdPenByBlock)
                    ii = -2;
                else
                    ii = (int)value;

                Wrapper.ActiveLineType = OpenVDF.StreamReader.ConvertFromVDF(ii, Wrapper.Document.LineTypes);
            }

        }

        /// <summary>
        /// Renders every entity of the action layout that lies in the window between the two corner
        /// points into a bitmap of the given pixel size. It returns the bitmap as an OLE picture,
        /// or null when no image was produced.
        /// </summary>
        public Object RenderToBitmap(int ImageWidth, int ImageHeight, object LowerLeftPoint, object UperRightPoint)
		{
			Box box = new Box();
			// Both corners are added to an empty box, so the two points may be given in either
			// order.
			box.AddPoint(Variants.Variant2GPoint(LowerLeftPoint));
			box.AddPoint(Variants.Variant2GPoint(UperRightPoint));
            
            vdSelection pSelection = new vdSelection();
            pSelection.SetUnRegisterDocument(Wrapper);
            // DONTLOCKPLOTS is pushed onto the lock-layer stack only while the entities are added
            // to the selection, and popped right after, before rendering.
            Wrapper.LockLayerMethodStack.Push(vdDocument.LockLayerMethodEnum.DONTLOCKPLOTS);

			pSelection.AddRange(Wrapper.ActionLayout.Entities, vdSelection.AddItemCheck.WITH_ADD_AND_REMOVE_EVENTS);
            
            Wrapper.LockLayerMethodStack.Pop();
            // The current render's background color and settings are used for the image.
            Bitmap bb = pSelection.ToImage(Wrapper.ActiveRender.BkColor, Wrapper.ActiveRender, new Size(ImageWidth,ImageHeight), box);

            // The temporary selection is emptied after rendering. It was never added to the
            // document's Selections.
            pSelection.RemoveAll();
           
            if (bb == null) return null;
            else return STDOLE.Utilities.BitmapToIPictureDisp(bb);
		}
		#region MelesEntitimiz
		/// <summary>
		/// These four properties delegate to the ActiveLayOut adapter, which is rebuilt on each
		/// access, so they always act on whichever layout is active at the time.
		/// </summary>
		public object Axis3DRotations { get { return this.ActiveLayOut.Axis3DRotations; } set { this.ActiveLayOut.Axis3DRotations = value; } }
		public object TargetPoint { get { return this.ActiveLayOut.TargetPoint; } set { this.ActiveLayOut.TargetPoint = value; } }
		public VDrawI5.VdConstDrawMode View3DMode { get { return this.ActiveLayOut.View3DMode; } set { this.ActiveLayOut.View3DMode = value; } }
		public VDrawI5.VdConstShowEdge showEdge { get { return this.ActiveLayOut.showEdge; } set { this.ActiveLayOut.showEdge = value; } }
		/// <summary>
		/// Picks the first entity that Select3d returns at the pixel position under a user point,
		/// or null when nothing is hit.
		/// </summary>
		public VDrawI5.vdFigure Get3dEntityFromPOINT(object point)
		{
			gPoint pt = Variants.Variant2GPoint(point);
			pt = Wrapper.User2WorldMatrix.Transform(pt);
            // Transform2GDIPoint produces the integer pixel point in one step, instead of the
            // manual int casts used by GetEntityFromPOINT.
            System.Drawing.Point pp = Wrapper.World2PixelMatrix.Transform2GDIPoint(pt);
            vdEntities pickedEnts = Wrapper.Select3d(pp, Wrapper.ActiveActionRender.GlobalProperties.PickSize);
            if ((pickedEnts != null) && (pickedEnts.Count > 0)) 
                return cvdFigure.Create(pickedEnts[0]);
            return null;
        }
        /// <summary>
        /// Lens angle, focal length and perspective mode are read from and written to ActionLayout,
        /// not ActiveLayOut.
        /// </summary>
        public double LensAngle
        {
            get { return Wrapper.ActionLayout.LensAngle; } 
            set { Wrapper.ActionLayout.LensAngle=value; }
        }
        public double FocalLength
        {
            get { return Wrapper.ActionLayout.FocalLength; } 
            set { Wrapper.ActionLayout.FocalLength=value; }
        }
        public VDrawI5.VdConstPerspectiveMod PerspectiveMod
        {
            get { return (VDrawI5.VdConstPerspectiveMod)Wrapper.ActionLayout.PerspectiveMod; } 
            set { Wrapper.ActionLayout.PerspectiveMod = (MiviTro.Render.vdRender.VdConstPerspectiveMod)value; }
        }        
		#endregion

        /// <summary>
        /// Draws the active layout's area between the two corner points onto a device context given
        /// as an integer handle, at the given origin and pixel size. If no Graphics can be made
        /// from the handle, the method returns without drawing.
        /// </summary>
        public void RenderToDCEx(int destDC, object LowerLeftPoint, object UperRirghtPoint,
            int XOrigin, int YOrigin, int destWidthPix, int destHeightPix, int SplitSize)
        {

            System.Drawing.Graphics g = null;
            try
            {
                // FromHdcInternal can throw for a bad handle. The catch turns that into a silent
                // return.
                g = System.Drawing.Graphics.FromHdcInternal(new IntPtr(destDC));
                if (g == null) return;
            }
            catch (Exception) {  return; }

            // The box is built from the two corner points in the order given, as lower-left and
            // upper-right.
            Wrapper.ActiveLayOut.RenderToGraphics(g, new Box(Variants.Variant2GPoint(LowerLeftPoint), Variants.Variant2GPoint(UperRirghtPoint)),
                XOrigin, YOrigin, destWidthPix, destHeightPix, SplitSize);
            g.Dispose();
        }
        /// <summary>
        /// Short form of RenderToDCEx with a zero origin and a SplitSize of 0; the short sizes
        /// widen to int.
        /// </summary>
        public void RenderToDC(int destDC, object LowerLeftPoint, object UperRirghtPoint, short destWidthPix, short destHeightPix)
        {
            this.RenderToDCEx(destDC, LowerLeftPoint, UperRirghtPoint, 0, 0, destWidthPix, destHeightPix, 0);
        }
        /// <summary>
        /// Runs one purge or query selected by a case-insensitive keyword. Names ending in "EX"
        /// purge with ExtendedDeletedCheck on, and plain names purge with it off. The GET forms
        /// return the unused table entries instead of removing them. An unknown keyword returns
        /// null.
        /// </summary>
        public object Purge(string PurgeFlag)
        {
            // The caller's ExtendedDeletedCheck setting is saved here and put back after the
            // switch, so the change made by each case lasts only for this call.
            bool ExtendedDeleteChecking = Wrapper.ExtendedDeletedCheck;
            object retVal = null;
            string flag = PurgeFlag.ToUpper();
            switch (flag)
            {
                // For example, "allex" becomes "ALLEX" after ToUpper and purges the whole document
                // with extended checking on.
                case "ALLEX":
                    Wrapper.ExtendedDeletedCheck = true;
                    retVal=Wrapper.Purge();
                    break;
                case "LAYERSEX":
                    Wrapper.ExtendedDeletedCheck = true;
                    retVal=Wrapper.Layers.Purge();
                    break;
                case "TEXTSTYLESEX":
                    Wrapper.ExtendedDeletedCheck = true;
                    retVal=Wrapper.TextStyles.Purge();
                    break;
                case "DIMSTYLESEX":
                    Wrapper.ExtendedDeletedCheck = true;
                    retVal=Wrapper.DimStyles.Purge();
                    break;
                case "BLOCKSEX":
                    Wrapper.ExtendedDeletedCheck = true;
                    retVal= Wrapper.Blocks.Purge();
                    break;
                case "IMAGESEX":
                    Wrapper.ExtendedDeletedCheck = true;
                    retVal = Wrapper.Images.Purge();
                    break;
                // The plain keywords run the same purges as their EX forms with extended checking
                // off.
                case "ALL":
                    Wrapper.ExtendedDeletedCheck = false;
                    retVal = Wrapper.Purge();
                    break;
                case "LAYERS":
                    Wrapper.ExtendedDeletedCheck = false;
                    retVal = Wrapper.Layers.Purge();
                    break;
                case "TEXTSTYLES":
                    Wrapper.ExtendedDeletedCheck = false;
                    retVal = Wrapper.TextStyles.Purge();
                    break;
                case "DIMSTYLES":
                    Wrapper.ExtendedDeletedCheck = false;
                    retVal = Wrapper.DimStyles.Purge();
                    break;
                case "BLOCKS":
                    Wrapper.ExtendedDeletedCheck = false;
                    retVal = Wrapper.Blocks.Purge();
                    break;
                case "IMAGES":
                    Wrapper.ExtendedDeletedCheck = false;
                    retVal= Wrapper.Images.Purge();
                    break;
                // GetUnUsedTables fills the args with unused layers, and each one is wrapped in a
                // cvdLayer and returned in an object array. Nothing is deleted.
                case "GETLAYERS":
                    Wrapper.ExtendedDeletedCheck = false;
                    {
                        vdTableDependeciesArgs args = new vdTableDependeciesArgs(null, vdTableDependeciesArgs.TableTypes.vdLayer);
                        Wrapper.GetUnUsedTables(args);
                        int i = 0;
                        // The array is sized from the result count, so no unused layers gives an
                        // empty array rather than null.
                        System.Array ret = System.Array.CreateInstance(typeof(object), args.Layers.Count);
                        foreach (vdLayer lay in args.Layers)
                        {
                            object obj = new cvdLayer(lay);
                            ret.SetValue(obj, i);
                            i++;
                        }
                        retVal = ret;
                        break;
                    }
                case "GETTEXTSTYLES":
                    Wrapper.ExtendedDeletedCheck = false;
                    {
                        vdTableDependeciesArgs args = new vdTableDependeciesArgs(null, vdTableDependeciesArgs.TableTypes.vdTextstyle);
                        Wrapper.GetUnUsedTables(args);
                        int i = 0;
                        System.Array ret = System.Array.CreateInstance(typeof(object), args.TextStyles.Count);
                        foreach (vdTextstyle lay in args.TextStyles)
                        {
                            object obj = new cvdTextstyle(lay);
                            ret.SetValue(obj, i);
                            i++;
                        }
                        retVal = ret;
                        break;
                    }
                case "GETDIMSTYLES":
                    Wrapper.ExtendedDeletedCheck = false;
                    {
                        vdTableDependeciesArgs args = new vdTableDependeciesArgs(null, vdTableDependeciesArgs.TableTypes.vdDimstyle);
                        Wrapper.GetUnUsedTables(args);
                        int i = 0;
                        System.Array ret = System.Array.CreateInstance(typeof(object), args.DimStyles.Count);
                        foreach (vdDimstyle lay in args.DimStyles)
                        {
                            object obj = new cvdDimstyle(lay);
                            ret.SetValue(obj, i);
                            i++;
                        }
                        retVal = ret;
                        break;
                    }case "GETBLOCKS":
                    Wrapper.ExtendedDeletedCheck = false;
                    {
                        vdTableDependeciesArgs args = new vdTableDependeciesArgs(null, vdTableDependeciesArgs.TableTypes.vdBlock);
                        Wrapper.GetUnUsedTables(args);
                        int i = 0;
                        System.Array ret = System.Array.CreateInstance(typeof(object), args.Blocks.Count);
                        foreach (vdBlock lay in args.Blocks)
                        {
                            object obj = new cvdBlock(lay);
                            ret.SetValue(obj, i);
                            i++;
                        }
                        retVal = ret;
                        break;
                    }
                // Unrecognised keywords still reach the restore below, and the caller's setting is
                // kept.
                default:
                    retVal = null;
                    break;
            }
            // Restores the ExtendedDeletedCheck value saved at entry.
            Wrapper.ExtendedDeletedCheck = ExtendedDeleteChecking;
            return retVal;
        }


        /// <summary>
        /// Sets or clears the modified flag that IsModified reports.
        /// </summary>
        public void SetModifiedFlag(bool Value)
        {
            Wrapper.Document.IsModified = Value;
        }       
        #region///////////////////////for .net///////////////////////////         
        public VDrawI5.vdLights Lights { get { return new cvdLights(Wrapper.Lights); } }
        /// <summary>
        /// Serialises the document with ToStream(true) and returns the bytes as Base64 text, or
        /// null when no stream is produced. CreateFromMemoryString reads this format back.
        /// </summary>
        public string SaveToMemoryString(int flag)
        {            
            MemoryStream Strm = Wrapper.ToStream(true);                        
            if (Strm == null) return null;
            string ByteArray = Convert.ToBase64String(Strm.ToArray());

            Strm.Close();                        
            return ByteArray;
        }

        /// <summary>
        /// Reverses SaveToMemoryString: decodes the Base64 text and loads it with
        /// LoadFromMemory(stream, true). A null string returns false without touching the document.
        /// </summary>
        public bool CreateFromMemoryString(string MemoryString, int flag)
        {            
            if (MemoryString == null) return false;
            // Convert.FromBase64String throws FormatException for text that is not valid Base64,
            // and that exception reaches the caller.
            byte[] xmlBytes = Convert.FromBase64String(MemoryString);
            MemoryStream Strm = new MemoryStream(xmlBytes);
            Strm.Position = 0;
            bool retVal =Wrapper.LoadFromMemory(Strm, true);
            Strm.Close();
            return retVal;                        
        }

        /// <summary>
        /// Same stream as SaveToMemoryString, handed back as a raw byte array. The return value is
        /// the byte count, or 0 with a null array when no stream is produced.
        /// </summary>
        public int SaveToCompressMemory(out object ByteArray)
        {
            ByteArray = null;
            MemoryStream Strm = Wrapper.ToStream(true);
            if (Strm == null) return 0;
            ByteArray = Strm.ToArray();
            int size = (int)Strm.Length;
            Strm.Close();
            return size;
        }

        /// <summary>
        /// Loads bytes produced by SaveToCompressMemory. ByteArray must hold a byte[], otherwise
        /// the cast throws.
        /// </summary>
        public void CreateFromCompressMemory(object ByteArray, int size)
        {            
            MemoryStream Strm = new MemoryStream((byte[])ByteArray);
            Strm.Position = 0;
            Wrapper.LoadFromMemory(Strm, true);
            Strm.Close();
        }

        /// <summary>
        /// Writes the document through OpenVDF.StreamWriter into a memory stream and returns the
        /// bytes and their count. If the writer reports failure, it returns 0 and leaves ByteArray
        /// null.
        /// </summary>
        public int SaveToVDFMemory(out object ByteArray)
        {                       
            ByteArray = null;
            MemoryStream Strm = new MemoryStream();
            vdfWriter wStrm = new vdfWriter(Strm);           
            bool lSaved = OpenVDF.StreamWriter.Write(wStrm, Wrapper, true);
            // On failure the writer is closed and nothing is copied out.
            if (!lSaved)
            {

                wStrm.Close();
                return 0;
            }
            ByteArray = Strm.ToArray();
            int size = (int)Strm.Length;            
            Strm.Close();
            return size;            
        }
        
        /// <summary>
        /// Uses ToStream with no argument, unlike the compressed and string forms. It returns 0
        /// with a null array when no stream is produced.
        /// </summary>
        public int SaveToMemory(out object ByteArray)
        {
            ByteArray = null;
            MemoryStream Strm = Wrapper.ToStream();
            if (Strm == null) return 0;
            ByteArray = Strm.ToArray();
            int size = (int)Strm.Length;
            Strm.Close();
            return size;
        }
        /// <summary>
        /// Loads bytes from a byte[]. Data whose first two Int32 values are 5 and 1 is read with
        /// the OpenVDF reader; anything else is loaded by the document's LoadFromMemory.
        /// </summary>
        public void CreateFromMemory(object ByteArray, int size)
        {            
            MemoryStream Strm = new MemoryStream((byte[])ByteArray);
            vdfReader rStrm = new vdfReader(Strm);

            // Reading the two header values advances the stream by 8 bytes.
            int mID = rStrm.ReadInt32();
            int mVer = rStrm.ReadInt32();
            if (mID == 5 && mVer == 1)
            {
                try
                {
                    OpenVDF.StreamReader.ReadDocument(rStrm, Wrapper, true);
                }
                catch (Exception ex)
                {
                    // Exceptions from the OpenVDF read are shown in a message box and not
                    // rethrown.
                    System.Windows.Forms.MessageBox.Show(ex.Message);
                }
            }
            else
            {
                // The stream is rewound to 0 so LoadFromMemory sees the bytes the header check
                // consumed.
                Strm.Position = 0;
                Wrapper.LoadFromMemory(Strm);
            }
            Strm.Close();
            rStrm.Close();
        }
        public double PixelSize { get { return Wrapper.ActiveActionRender.PixelSize; } }
        public VDrawI5.vdLayouts LayOuts { get { return new cvdLayouts(Wrapper.LayOuts); } }
        /// <summary>
        /// Reads wrap the current layout. Writes accept null, which passes default(vdLayout), or an
        /// adapter that must be a cvdLayout, otherwise the cast throws.
        /// </summary>
        public VDrawI5.vdLayout ActiveLayOut
        {
            get { return new cvdLayout(Wrapper.ActiveLayOut); }
            set
            {
                if (value == null) Wrapper.ActiveLayOut = default(vdLayout);
                else Wrapper.ActiveLayOut = ((cvdLayout)value).Wrapper;
            }
        }
        /// <summary>
        /// Returns the entities of ActionLayout, which may be a different layout from the one
        /// ActiveLayOut reports.
        /// </summary>
        public VDrawI5.vdEntities ActiveLayOutEntities { get { return new cvdEntities(Wrapper.ActionLayout.Entities); } }
        /// <summary>
        /// Adds an image definition named Name to the document's images and fills it with the bytes
        /// converted from the variant.
        /// </summary>
        public void AddPictureToList(string Name, object ByteArray)
        {
            vdImageDef ImageDef =  Wrapper.Images.Add(Name);
            ImageDef.InternalSetBytes(Variants.Variant2Bytes(ByteArray));
        }
        /// <summary>
        /// Same as AddPictureToList but takes the bytes as Base64 text. A null string returns
        /// before any image definition is added.
        /// </summary>
        public void AddPictureToListString(string Name, string MemoryString, int flag)
        { 
            if (MemoryString == null) return;
            vdImageDef ImageDef = Wrapper.Images.Add(Name);
            byte[] buff = System.Convert.FromBase64String(MemoryString);
            ByteArray bytes = new ByteArray(buff);
            ImageDef.InternalSetBytes(bytes);  
        }
        /// <summary>
        /// The getter returns the stored Version unchanged. The setter normalises a client string
        /// to one of the DXF version names, or to "DefaultVersion".
        /// </summary>
        public string FileVersion
        {
            get { return Wrapper.Version; }
            set
            {
                // The comparison is done on the lower-cased value, so "DWG2000" and "dxf2000" both
                // end up as "DXF2000". A prefix other than dwg or dxf gives "DefaultVersion".
                string uCaseValue = value.ToLower();
                if (uCaseValue.StartsWith("dwg") || uCaseValue.StartsWith("dxf"))
                {
                    if (uCaseValue.EndsWith("10"))
                        Wrapper.Version = "DXF10";
                    else if (uCaseValue.EndsWith("11"))
                        Wrapper.Version = "DXF11";
                    else if (uCaseValue.EndsWith("13"))
                        Wrapper.Version = "DXF13";
                    else if (uCaseValue.EndsWith("14"))
                        Wrapper.Version = "DXF14";
                    else if (uCaseValue.EndsWith("2000"))
                        Wrapper.Version = "DXF2000";
                    else if (uCaseValue.EndsWith("2004"))
                        Wrapper.Version = "DXF2004";
                    else if (uCaseValue.EndsWith("2005"))
                        Wrapper.Version = "DXF2004";
                    else
                        Wrapper.Version = "DefaultVersion";
                }
                else
                    Wrapper.Version = "DefaultVersion";
            }
        }
        /// <summary>
        /// The line weight enum crosses as a short, so the document stores the enum's numeric
        /// value.
        /// </summary>
        public VDrawI5.VdConstLineWeight DefaultLineWeight { get { return (VDrawI5.VdConstLineWeight)Wrapper.ActiveLineWeight; } set { Wrapper.ActiveLineWeight = (short)value; } }
        /// <summary>
        /// Only lwDisplayOn turns the display on; any other value sets it off.
        /// </summary>
        public VDrawI5.VdConstLWDisplay LineWeightDisplay { get { return Wrapper.LineWeightDisplay == false ? VDrawI5.VdConstLWDisplay.lwDisplayOff : VDrawI5.VdConstLWDisplay.lwDisplayOn; } set { Wrapper.LineWeightDisplay = (value == VDrawI5.VdConstLWDisplay.lwDisplayOn ? true : false); } }
        public object LastPoint { get { return Variants.GPoint2Variant(Wrapper.LastPoint); } }
        /// <summary>
        /// The angle passes through Globals.FixAngle before it is stored.
        /// </summary>
        public double Angbase { get { return Wrapper.AngBase; } set { Wrapper.AngBase = Globals.FixAngle(value); } }
        public VDrawI5.VdConstAngDir Angdir { get { return (VDrawI5.VdConstAngDir)Wrapper.Angdir; } set { Wrapper.Angdir = (MiviTro.Professional.Constants.VdConstAngDir)value; } }
        /// <summary>
        /// Angular and linear unit types are converted by numeric value; precision is passed
        /// straight through.
        /// </summary>
        public VDrawI5.VdConstAunits Aunits { get { return (VDrawI5.VdConstAunits)Wrapper.aunits.UType; } set { Wrapper.aunits.UType = (MiviTro.Geometry.AUnits.AUnitType)value; } }
        public short Auprec { get { return Wrapper.aunits.Precision; } set { Wrapper.aunits.Precision = value; } }
        public VDrawI5.VdConstLunits Lunits { get { return (VDrawI5.VdConstLunits)Wrapper.lunits.UType; } set { Wrapper.lunits.UType = (MiviTro.Geometry.LUnits.LUnitType)value; } }
        public short Luprec { get { return Wrapper.lunits.Precision; } set { Wrapper.lunits.Precision = value; } }
        /// <summary>
        /// Empties the document's undo history.
        /// </summary>
        public void ClearUndoMem()
        {
            this.Wrapper.UndoHistory.Clear();
        }
        /// <summary>
        /// Delegates to the document's GarbageCollector.
        /// </summary>
        public void GarbageCollector()
        {
            Wrapper.GarbageCollector();
        }
        /// <summary>
        /// Always wraps the model layout, whichever layout is active.
        /// </summary>
        public VDrawI5.vdLayout Model { get { return new cvdLayout(Wrapper.Model); } }

        /// <summary>
        /// Snap angle, style, isometric setting and base point are passed straight through; the
        /// enums convert by number and the base point through the variant helpers.
        /// </summary>
        public double SnapAngle { get { return Wrapper.SnapAngle; } set { Wrapper.SnapAngle = value; } }
        public VDrawI5.VdConstSnapStyle SnapStyle { get { return (VDrawI5.VdConstSnapStyle)Wrapper.SnapStyle; } set { Wrapper.SnapStyle = (MiviTro.Render.vdRender.VdConstSnapStyle)value; } }
        public VDrawI5.VdConstSnapIso SnapIso { get { return (VDrawI5.VdConstSnapIso)Wrapper.SnapIso; } set { Wrapper.SnapIso = (MiviTro.Render.vdRender.VdConstSnapIso)value; } }
        public object SnapBase { get { return Variants.GPoint2Variant(Wrapper.SnapBase); } set { Wrapper.SnapBase = Variants.Variant2GPoint(value); } }
        /// <summary>
        /// Picks the innermost entity under a user point on the active layout and returns it with
        /// its matrix to world space. When nothing is hit it returns null and leaves mat unchanged.
        /// </summary>
        public VDrawI5.vdFigure GetEntityFromPointEx(object point, ref VDrawI5.vdmatrix mat)
        {
            gPoint pt = Wrapper.User2WorldMatrix.Transform(Variants.Variant2GPoint(point));
            pt = Wrapper.World2PixelMatrix.Transform(pt);
            System.Drawing.Point pp = new System.Drawing.Point((int)pt.x, (int)pt.y);
            vdFigure tmpent = null;
            vdFigure outer = null;
            Matrix mat2World = null;
            // This call passes false as the last argument, while GetMouseOverEntity passes true.
            tmpent = Wrapper.ActiveLayOut.GetInnerEntityFromPoint(out mat2World, out outer ,pp, Wrapper.ActiveActionRender.GlobalProperties.PickSize, false);
            if (tmpent == null) return null;
            mat = new cvdmatrix(mat2World);
            return cvdFigure.Create(tmpent);
        }
        /// <summary>
        /// Like GetEntityFromPointEx but also returns the outer figure that contains the picked
        /// inner one. When nothing is hit it returns false and leaves all three ref arguments
        /// unchanged.
        /// </summary>
        public bool GetMouseOverEntity(object point, ref VDrawI5.vdFigure Outer, ref VDrawI5.vdFigure Inner, ref VDrawI5.vdmatrix mat2world)
        {
            gPoint pt = Wrapper.User2WorldMatrix.Transform(Variants.Variant2GPoint(point));
            pt = Wrapper.World2PixelMatrix.Transform(pt);
            System.Drawing.Point pp = new System.Drawing.Point((int)pt.x, (int)pt.y);
            vdFigure tmpent = null;
            vdFigure outer = null;
            Matrix mat = null;
            tmpent = Wrapper.ActiveLayOut.GetInnerEntityFromPoint(out mat, out outer , pp, Wrapper.ActiveActionRender.GlobalProperties.PickSize, true);
            if (tmpent == null) return false;
            mat2world = new cvdmatrix(mat);
            Inner = cvdFigure.Create(tmpent);
            Outer = cvdFigure.Create(outer);
            return true;
        }
        /// <summary>
        /// Each enum maps to a boolean: only the On value sets true, and any other value sets
        /// false.
        /// </summary>
        public VDrawI5.VdConstGripBlock GripBlock
        {
            get { return Wrapper.GripBlock == false ? VDrawI5.VdConstGripBlock.vdGrBlockOff : VDrawI5.VdConstGripBlock.vdGrBlockOn; }
            set { Wrapper.GripBlock = (value == VDrawI5.VdConstGripBlock.vdGrBlockOn ? true : false); }
        }
        public VDrawI5.VdConstGripSnap GripSnap
        {
            get { return Wrapper.GripSnap == false ? VDrawI5.VdConstGripSnap.vdGripSnapOff : VDrawI5.VdConstGripSnap.vdGripSnapOn; }
            set { Wrapper.GripSnap = (value == VDrawI5.VdConstGripSnap.vdGripSnapOn ? true : false); }
        }
        public bool KeepAttributeHeight { get { return Wrapper.KeepAttributeHeight; } set { Wrapper.KeepAttributeHeight = value; } }
        /// <summary>
        /// Flattens the document's "name=value" custom properties into an alternating list [name1,
        /// value1, name2, value2, ...] for COM.
        /// </summary>
        public object FileProperties
        {
            get
            {
                StringArray prop = new StringArray();
                foreach (string st in Wrapper.FileProperties.CustomProperties)
                {
                    // Split gives exactly two parts only when the entry holds a single '='. An
                    // entry such as "a=b=c" splits into three parts and is left out.
                    string[] parts = st.Split('=');
                    if (parts != null && parts.Length == 2)
                    {
                        prop.AddItem(parts[0]);
                        prop.AddItem(parts[1]);
                    }
                }
                return Variants.StringsArray2Variant(prop);
            }
            // Replaces all custom properties with pairs taken from the flat list. Existing entries
            // are removed first, even when the new list is empty.
            set
            {
                Wrapper.FileProperties.CustomProperties.RemoveAll();
                StringArray arr = Variants.Variant2StringsArray(value);
                // An odd trailing item has no partner and is dropped: with 5 items, pairs start at
                // i=0 and i=2, and i=4 fails the i < 4 test.
                for (int i = 0; i < arr.Count; i += 2)
                {
                    if (i < arr.Count - 1)
                        Wrapper.FileProperties.CustomProperties.AddItem(arr[i] + "=" + arr[i + 1]);
                }
            }
        }
        /// <summary>
        /// Lets the document export its distribution files into FolderName and returns the list of
        /// file names it reports.
        /// </summary>
        public object ExportDistributionFiles(String FolderName, String FileExtension,VDrawI5.VdConstFileVer CadVer ,int Flag)             
        { 
            StringArray arr = new StringArray();

            Wrapper.ExportDistributionFiles(ref arr, FolderName, FileExtension, CadVer.ToString(), true);
            return Variants.StringsArray2Variant(arr);
        }
        /// <summary>
        /// Exports to FileName. For .dwf and .svg targets it first sets the external file version
        /// and the image height, then restores both afterwards. Any other extension is exported
        /// with the current settings.
        /// </summary>
        public bool ExportToFile(string FileName, int FileVersion, object FileProperties)
        {
            string oldVersion = Wrapper.FileProperties.ExternalFileVersion;
            int oldwidth = Wrapper.ImageSaveSize;
            // The extension test ignores case, so ".DWF" is handled the same way.
            if (FileName.EndsWith(".dwf", StringComparison.CurrentCultureIgnoreCase))
            {
                string sizeString = "c5.5";
                // FileVersion values 1 to 8 pick a size string; any other value keeps "c5.5".
                switch (FileVersion)
                { 
                    case 1: sizeString = "b6";
                        break;
                    case 2: sizeString = "a6";
                        break;
                    case 3: sizeString = "c55";
                        break;
                    case 4: sizeString = "b55";
                        break;
                    case 5: sizeString = "a55";
                        break;
                    case 6: sizeString = "c4";
                        break;
                    case 7: sizeString = "b4";
                        break;
                    case 8: sizeString = "a4";
                        break;                            
                }

                // The default image size, used unless FileProperties supplies a box.
                System.Drawing.Size imagesize = new System.Drawing.Size(36000, 24000);
                
                Int32Array propsize = Variants.Variant2Int32Array(FileProperties);
                // Four or more integers are read as x1, y1, x2, y2. For example, [0, 0, 800, 600]
                // gives an 800 by 600 image. Fewer than four keep the default.
                if (propsize.Count >= 4)
                {
                    imagesize.Width = propsize[2] - propsize[0];
                    imagesize.Height = propsize[3] - propsize[1];
                }
                
                // The requested size is fitted to the render's clip bounds, and only the resulting
                // height is stored in ImageSaveSize.
                imagesize = MiviTro.Render.vdRender.MapExtendsToRect(Wrapper.ActiveRender.ClipBounds.ToBox(), imagesize);                
                Wrapper.FileProperties.ExternalFileVersion = sizeString;
                Wrapper.ImageSaveSize = imagesize.Height;
            }
            else if (FileName.EndsWith(".svg", StringComparison.CurrentCultureIgnoreCase))
            {
                // SVG uses a 1024 by 768 default and stores the numeric FileVersion itself as the
                // external version text.
                System.Drawing.Size imagesize = new System.Drawing.Size(1024, 768);

                Int32Array propsize = Variants.Variant2Int32Array(FileProperties);
                if (propsize.Count >= 4)
                {
                    imagesize.Width = propsize[2] - propsize[0];
                    imagesize.Height = propsize[3] - propsize[1];
                }

                imagesize = MiviTro.Render.vdRender.MapExtendsToRect(Wrapper.ActiveRender.ClipBounds.ToBox(), imagesize);                
                Wrapper.FileProperties.ExternalFileVersion = FileVersion.ToString();
                Wrapper.ImageSaveSize = imagesize.Height;
            }
            // The previous version string and image size are restored after export, so these
            // settings do not outlast the call.
            bool retVal =Wrapper.ExportToFile(FileName);
            Wrapper.FileProperties.ExternalFileVersion = oldVersion;
            Wrapper.ImageSaveSize = oldwidth;
            return retVal;
        }
        public VDrawI5.vdImages Images { get { return new cvdImages(Wrapper.Images); } }
        public VDrawI5.vdLineTypes LineTypes { get { return new cvdLineTypes(Wrapper.LineTypes); } }
        public VDrawI5.vdHatchPatterns HatchPatterns { get { return new cvdHatchPatterns(Wrapper.HatchPatterns); } }
        /// <summary>
        /// Returns the pieces that exploding the given figure produces, as a VDrawI5.vdFigure
        /// array. It returns null for a null argument, a wrapper that does not hold a vdFigure, or
        /// an explode that yields nothing. The pieces are not added to any entity collection here.
        /// </summary>
        public object GetExplodedEntities(VDrawI5.vdFigure entity)
        {
            if (entity == null) return null;
            vdFigure fig =  entity.WrapperObject as vdFigure;
            if (fig == null) return null;
            vdEntities colEntities = fig.Explode();
            if (colEntities == null || colEntities.Count == 0) return null;
            System.Array arr = System.Array.CreateInstance(typeof(VDrawI5.vdFigure), colEntities.Count);
            int i = 0;
            foreach (vdFigure lfig in colEntities)
            {
                arr.SetValue(cvdFigure.Create(lfig), i);
                i++;
            }
            return arr;
        }
        /// <summary>
        /// Explodes every figure in the document that the filter selects for Flag. Each exploded
        /// figure is marked deleted and its pieces are added to the collection that owned it.
        /// Returns true when at least one piece was added.
        /// </summary>
        public bool ExplodeEx(VDrawI5.VdConstExplodeEx Flag)
        {
            // The flag reaches objectwalker_FilterObject through mEventContextObject, and the
            // handler is detached once the walk is done.
            MiviTro.Professional.vdObjects.ObjectWalker objwalker = new ObjectWalker(Wrapper);
            objwalker.mEventContextObject = Flag;
            objwalker.FilterObject += objectwalker_FilterObject;
            // Candidates are collected first and changed afterwards, so new pieces added below are
            // not walked in the same call.
            vdArray<vdBaseObject> colEntities = objwalker.FilterObjects();
            objwalker.FilterObject -= objectwalker_FilterObject;
            int ExplodeCount=0;
            foreach (vdBaseObject obj in colEntities)
            {
                vdFigure fig = obj as vdFigure;
                if (fig != null)
                {
                    vdEntities newents = null;
                    // In polyline mode, each selected polyline is meshed and every mesh face
                    // becomes its own four-vertex solid polyline. Other flags use the figure's own
                    // Explode.
                    if (Flag == VDrawI5.VdConstExplodeEx.vdExplodePolylineEx)
                    {
                        vdPolyline polyline = fig as vdPolyline;
                        if (polyline != null)
                        {
                            newents = new vdEntities();
                            // A polyline that cannot be meshed yields an empty result and is left
                            // in place.
                            vdPolyface pface = polyline.ToMesh(0);
                            if (pface != null)
                            {
                                int counter = 0;
                                counter = 0;
                                // FaceList is read in steps of 5; the first four entries of each
                                // step are vertex indices.
                                for (; counter < pface.FaceList.Count; counter += 5)
                                {
                                    short egeflag = 0;
                                    int indx = pface.FaceList[counter];
                                    // A face whose first index is 0 is skipped.
                                    if (indx != 0)
                                    {
                                        if (indx < 0) egeflag++;
                                        // Indices are 1-based and may be negative, so the absolute
                                        // value minus 1 addresses VertexList. A face with any
                                        // index beyond the vertex count is skipped.
                                        indx = Math.Abs(indx);
                                        if (indx <= pface.VertexList.Count)
                                        {
                                            gPoint p1 = pface.VertexList[indx - 1];
                                            indx = pface.FaceList[counter + 1];
                                            if (indx < 0) egeflag += 2;
                                            indx = Math.Abs(indx);
                                            if (indx <= pface.VertexList.Count)
                                            {
                                                gPoint p2 = pface.VertexList[indx - 1];
                                                indx = pface.FaceList[counter + 2];
                                                if (indx < 0) egeflag += 4;
                                                indx = Math.Abs(indx);
                                                if (indx <= pface.VertexList.Count)
                                                {
                                                    gPoint p3 = pface.VertexList[indx - 1];
                                                    indx = pface.FaceList[counter + 3];
                                                    if (indx < 0) egeflag += 8;
                                                    indx = Math.Abs(indx);
                                                    if (indx <= pface.VertexList.Count)
                                                    {
                                                        gPoint p4 = pface.VertexList[indx - 1];

                                                        // Each face becomes a polyline that copies the
                                                        // source polyline's properties and holds the face's
                                                        // four vertices.
                                                        vdPolyline newPolyline = new vdPolyline();

                                                        newPolyline.MatchProperties(polyline, null);

                                                        gPoints plist = new gPoints();
                                                        plist.Add(new gPoint(p1));
                                                        plist.Add(new gPoint(p2));
                                                        plist.Add(new gPoint(p3));
                                                        plist.Add(new gPoint(p4));
                                                        newPolyline.VertexList = new Vertexes(plist);
                                                        // No spline, zero thickness, solid fill and four
                                                        // vertices is exactly the shape the polyline filter
                                                        // excludes, so pieces made here are not picked again
                                                        // by a later call.
                                                        newPolyline.SPlineFlag = VdConstSplineFlag.vdSplineFlagNone;
                                                        newPolyline.Thickness = 0;
                                                        newPolyline.HatchProperties = new vdHatchProperties();
                                                        newPolyline.HatchProperties.FillMode = VdConstFill.vdFillModeSolid;
                                                        newPolyline.HatchProperties.DrawBoundary = false;
                                                        
                                                        newents.AddItem(newPolyline);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                        newents = fig.Explode();
                    // Figures that yield no pieces are left untouched and not marked deleted.
                    if (newents != null && newents.Count != 0)
                    {
                        // Only figures owned by a vdEntities collection are replaced. A figure
                        // with any other owner keeps its place, and its pieces are discarded.
                        vdEntities parentEnts = fig.Owner as vdEntities;
                        if (parentEnts != null)
                        {
                            // The original is flagged deleted rather than removed, and the pieces
                            // are appended to the same collection.
                            fig.Deleted = true;
                            foreach (vdFigure lfig in newents)
                            {
                                parentEnts.AddItem(lfig);
                                ExplodeCount++;
                            }
                        }
                    }
                }
            }
            // Counts added pieces, not exploded figures.
            return ExplodeCount > 0;
        }
        /// <summary>
        /// Decides for the ObjectWalker whether obj goes into the result. Only the polyhatch, MText
        /// and polyline flags can set AddTo to true.
        /// </summary>
        void objectwalker_FilterObject(object sender, object obj, ref bool AddTo)
        {
            // Starts from false, so every early return excludes the object.
            AddTo = false;
            ObjectWalker objwalker = sender as ObjectWalker;
            if (objwalker == null) return;
            if (objwalker.mEventContextObject == null) return;
            VDrawI5.VdConstExplodeEx flag = VDrawI5.VdConstExplodeEx.vdExplodeAll;
            // A context that is not a VdConstExplodeEx falls back to vdExplodeAll, which none of
            // the branches below selects.
            if (objwalker.mEventContextObject is VDrawI5.VdConstExplodeEx)
                flag = (VDrawI5.VdConstExplodeEx)objwalker.mEventContextObject;

            // Selects live figures that implement IvdHatchFigure and have hatch properties with a
            // fill mode other than none.
            if (flag == VDrawI5.VdConstExplodeEx.vdExplodePolyhatch)
            {
                vdFigure fig = obj as vdFigure;
                if (fig == null || fig.Deleted) return;
                IvdHatchFigure hface = obj as IvdHatchFigure;
                if (hface == null || hface.HatchProperties == null || hface.HatchProperties.FillMode == VdConstFill.vdFillModeNone) return;
                AddTo = true;
            }
            else if (flag == VDrawI5.VdConstExplodeEx.vdExplodeMTextEx)
            {
                // Selects every MText that is not deleted.
                vdMText mtxtxet = obj as vdMText;
                if (mtxtxet == null || mtxtxet.Deleted) return;
                AddTo = true;
            }
            else if (flag == VDrawI5.VdConstExplodeEx.vdExplodePolylineEx)
            {
                // Only live polylines with solid-filled hatch properties are considered.
                vdPolyline pline = obj as vdPolyline;   
                if (pline == null || pline.Deleted || pline.HatchProperties == null || pline.HatchProperties.FillMode != VdConstFill.vdFillModeSolid) return;
                // A 3- or 4-vertex solid polyline with no spline and zero thickness is left out;
                // any other vertex count, or a spline or a thickness, is selected.
                if (pline.VertexList.Count == 4 || pline.VertexList.Count == 3)
                {
                    if (pline.SPlineFlag == VdConstSplineFlag.vdSplineFlagNone && pline.Thickness == 0) return;
                }
                AddTo = true;
            }
        }
        /// <summary>
        /// Polar tracking and text mirroring settings are passed straight through.
        /// </summary>
        public bool PolarTrack { get { return Wrapper.PolarTrack; } set { Wrapper.PolarTrack = value; } }
        public double PolarTrackAngle { get { return Wrapper.PolarTrackAngle; } set { Wrapper.PolarTrackAngle = value; } }
        public bool MirrorText { get { return Wrapper.MirrorText; } set { Wrapper.MirrorText = value; } }
        /// <summary>
        /// Asks the document to resolve FileName. Returns the found path, or null when the search
        /// fails.
        /// </summary>
        public string FindFile(string FileName)
        {
            string realPath = FileName;
            bool retVal = Wrapper.FindFile(FileName, out realPath);
            if (!retVal)
                return null;
            return realPath;
        }
        public VDrawI5.vdPalette Palette { get { return new cvdPalette(Wrapper.Palette); } }
        /// <summary>
        /// Delegates the lookup to the document.
        /// </summary>
        public String GetEnvironmentVariable(string variable)
        {
            return Wrapper.GetEnvironmentVariable(variable);
        }
        /// <summary>
        /// Text of the last GenericError raised during the most recent SaveAs or Open, or empty
        /// when none was raised.
        /// </summary>
        public string FileError{get{return mFileError;}}
        #endregion
        #region static Members        
        /// <summary>
        /// Static, so one value is shared by every cvdDocument; the instance property below reads
        /// and writes this same field.
        /// </summary>
        internal static bool mIgnoreDeleted;
        public  bool IgnoreDeleted
        {
            get { return mIgnoreDeleted; }
            set { mIgnoreDeleted = value; }
        }
        /// <summary>
        /// The getter reports the enum through GetHashCode cast to short. The setter maps 0 to
        /// Normal and 1 to FromInsert.
        /// </summary>
        public short BlockColorOper { get { return (short)Wrapper.BlockColorOper.GetHashCode(); } set {
            short val=value;
            // Any value other than 0 or 1 leaves the current setting unchanged.
            switch(val)
            {
                case 0:
                    Wrapper.BlockColorOper = vdDocument.BlockColorOperEnum.Normal;
                break;
                case 1:
                    Wrapper.BlockColorOper = vdDocument.BlockColorOperEnum.FromInsert;
                    break;
            }
        } }
        #endregion

    }
}
