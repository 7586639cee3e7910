/*
 * Exposes a drawing block to COM callers by wrapping a library block object held in mObj and
 * converting between COM variants and the library's geometric types. Its entity list can be walked
 * with one shared cursor (Start, Next, Last, Previous, SetPosition), or indexed, counted or
 * enumerated. Each of these reads the static cvdDocument.mIgnoreDeleted flag, which can hide
 * deleted entities. Adding geometry is forwarded to a cvdEntities wrapper built over the same
 * entity collection. Reordering, the bounding box, rendering to a bitmap, external-reference
 * access and serialization to a Base64 string all work directly on the wrapped block.
 */
using System;
using System.Collections.Generic;

using System.Runtime.InteropServices;
using MiviTro.Professional.Primitives;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.ConstantsValue;
using MiviTro.Actions;
using MiviTro.Professional.Dialogs;
using MiviTro.Professional.Exceptions;
using MiviTro.Geometry;
using MiviTro.Professional.vdObjects;

using IxreNia.STDOLE;


namespace IxreNia
{
    using VDrawI5;
    [ComVisible(true),ClassInterface(ClassInterfaceType.None),ComDefaultInterface(typeof(vdBlock))]
    [Guid("7C8AB0FF-2946-47ed-8955-967959668E5E")]
    public class cvdBlock : cvdPrimary, vdBlock, System.Collections.IEnumerable
    {
        /// <summary>
        /// Built once in the constructor over the wrapped block's own entity collection, so every
        /// Add* method below forwards to it and the new entities land in this block.
        /// </summary>
        private cvdEntities mEntities;
        /// <summary>
        /// Typed view of mObj; yields null if mObj holds something other than a library block.
        /// </summary>
        internal MiviTro.Professional.vdPrimaries.vdBlock Wrapper
        {
            get { return mObj as MiviTro.Professional.vdPrimaries.vdBlock; }
        }
        internal cvdBlock(MiviTro.Professional.vdPrimaries.vdBlock wrapObj)
        {
            this.mObj = wrapObj;
            // Wrapper reads mObj, so mObj has to be assigned first for Wrapper.Entities to be
            // available here.
            this.mEntities = new cvdEntities(Wrapper.Entities);
        }
        #region vdBlock Members

        /// <summary>
        /// Reads a static flag on cvdDocument, so one setting governs this block wrapper and the
        /// line-type wrapper at once.
        /// </summary>
        private bool IgnoreDeleted
        {
            get
            {
                return cvdDocument.mIgnoreDeleted;
            }
        }
        /// <summary>
        /// Moves the collection's shared cursor to the first entity. When deleted entities are
        /// hidden, it keeps advancing with Next until it reaches a live entity or null. Example:
        /// for A (deleted), B, C it returns B and leaves the cursor on B, so a following Next
        /// returns C. It returns null for an empty list or when every entity is deleted.
        /// </summary>
        public vdFigure Start
        {
            get
            {
                object tmpO = Wrapper.Entities.ListPosition.Start();
                if (IgnoreDeleted)
                {
                    MiviTro.Professional.vdPrimaries.vdFigure tmp = tmpO as MiviTro.Professional.vdPrimaries.vdFigure;
                    while (tmp != null && tmp.Deleted)
                        tmp = Wrapper.Entities.ListPosition.Next() as MiviTro.Professional.vdPrimaries.vdFigure;

                    tmpO = tmp;
                }
                if (tmpO == null)
                    return null;
                return cvdFigure.Create(tmpO as MiviTro.Professional.vdPrimaries.vdFigure);
            }
        }

        /// <summary>
        /// Mirrors Start from the other end: moves the cursor to the last entity and, when deleted
        /// entities are hidden, steps back with Previous past them.
        /// </summary>
        public vdFigure Last
        {
            get
            {
                object tmpO = Wrapper.Entities.ListPosition.Last();
                if (IgnoreDeleted)
                {
                    MiviTro.Professional.vdPrimaries.vdFigure tmp = tmpO as MiviTro.Professional.vdPrimaries.vdFigure;
                    while (tmp != null && tmp.Deleted)
                        tmp = Wrapper.Entities.ListPosition.Previous() as MiviTro.Professional.vdPrimaries.vdFigure;

                    tmpO = tmp;
                }
                if (tmpO == null)
                    return null;
                return cvdFigure.Create(tmpO as MiviTro.Professional.vdPrimaries.vdFigure);
            }
        }

        /// <summary>
        /// Advances the same cursor that Start, Last, Previous and SetPosition move, so the result
        /// depends on call order; one of those should be called first to set where walking begins.
        /// When deleted entities are hidden, further Next calls skip them, and null marks the end
        /// of the list.
        /// </summary>
        public vdFigure Next
        {
            get
            {
                object tmpO = Wrapper.Entities.ListPosition.Next();
                if (IgnoreDeleted)
                {
                    MiviTro.Professional.vdPrimaries.vdFigure tmp = tmpO as MiviTro.Professional.vdPrimaries.vdFigure;
                    while (tmp != null && tmp.Deleted)
                        tmp = Wrapper.Entities.ListPosition.Next() as MiviTro.Professional.vdPrimaries.vdFigure;

                    tmpO = tmp;
                }
                if (tmpO == null)
                    return null;
                return cvdFigure.Create(tmpO as MiviTro.Professional.vdPrimaries.vdFigure);
            }
        }
        /// <summary>
        /// Steps the shared cursor backwards, skipping hidden deleted entities the same way Next
        /// does going forward.
        /// </summary>
        public vdFigure Previous
        {
            get
            {
                object tmpO = Wrapper.Entities.ListPosition.Previous();
                if (IgnoreDeleted)
                {
                    MiviTro.Professional.vdPrimaries.vdFigure tmp = tmpO as MiviTro.Professional.vdPrimaries.vdFigure;
                    while (tmp != null && tmp.Deleted)
                        tmp = Wrapper.Entities.ListPosition.Previous() as MiviTro.Professional.vdPrimaries.vdFigure;

                    tmpO = tmp;
                }
                if (tmpO == null)
                    return null;
                return cvdFigure.Create(tmpO as MiviTro.Professional.vdPrimaries.vdFigure);
            }
        }
        /// <summary>
        /// Places the shared cursor on the library object behind the given figure so Next and
        /// Previous continue from there; the return value is whatever the library reports.
        /// </summary>
        public bool SetPosition(vdFigure entity)
        {
            return Wrapper.Entities.ListPosition.SetPosition(entity.WrapperObject);
        }
        /// <summary>
        /// When deleted entities are hidden, Index counts only live entities: for A, B (deleted),
        /// C, index 1 returns C. If no live entity has that position, the loop ends and the raw
        /// collection index below is used instead.
        /// </summary>
        public vdFigure this[int Index]
        {
            get
            {
                if (IgnoreDeleted)
                {
                    int tmp = 0;
                    foreach (MiviTro.Professional.vdPrimaries.vdFigure tmpEntity in Wrapper.Entities)
                        if (!tmpEntity.Deleted)
                        {
                            if (tmp == Index)
                                return cvdFigure.Create(tmpEntity);
                            tmp++;
                        }
                }
                return cvdFigure.Create(Wrapper.Entities[Index]);
            }
        }
        /// <summary>
        /// Merges the bounding box of every entity in the collection into one Box, without the
        /// deleted-entity filter that Count applies, and returns it as a COM variant.
        /// </summary>
        public object GetBoundingBox()
        {
            Box tmp = new Box();
            foreach (MiviTro.Professional.vdPrimaries.vdFigure entity in this.Wrapper.Entities)
                tmp.AddBox(entity.BoundingBox);
            return Variants.Box2variant(tmp);
        }
        public string Name
        {
            get
            {
                return Wrapper.Name;
            }
            set
            {
                // The comparison ignores case, so setting the current name or a variant that only
                // changes case (e.g. "Door" to "DOOR") returns without renaming.
                if (string.Compare(value, this.Wrapper.Name, true) == 0)
                    return;
                // Any other name must not already belong to a block in the owning document;
                // otherwise the exception is thrown and the name stays unchanged.
                if (this.Wrapper.Document.Blocks.FindName(value) != null)
                    throw new Exception("Name already exists.");
                Wrapper.Name = value;
            }
        }
        public object origin
        {
            get
            {
                return Variants.GPoint2Variant(Wrapper.Origin);
            }
            set
            {
                Wrapper.Origin = Variants.Variant2GPoint(value);
            }
        }
        /// <summary>
        /// With deleted entities hidden, this makes a full pass over the collection to count live
        /// ones, so its cost grows with the list size; GetEnumerator uses it to size its array.
        /// </summary>
        public int Count
        {
            get
            {
                if (IgnoreDeleted)
                {
                    int tmp = 0;
                    foreach (MiviTro.Professional.vdPrimaries.vdFigure tmpEntity in Wrapper.Entities)
                        if (!tmpEntity.Deleted)
                            tmp++;
                    return tmp;
                }
                return Wrapper.Entities.Count;
            }
        }
        public vdPolyline AddPolyLine(object VertexArray)
        {
            return this.mEntities.AddPolyLine(VertexArray);
        }
        public vdLine AddLine(object StartPoint, object EndPoint)
        {
            return this.mEntities.AddLine(StartPoint, EndPoint);
        }
        public vdArc AddArc(object CenterPoint, double Radius, double StartAngle, double EndAngle)
        {
            return mEntities.AddArc(CenterPoint,Radius,StartAngle,EndAngle);
        }
        public vdInsert InsertBlock(object InsertionPoint, string Name, double Xscale, double Yscale, double Rotation)
        {
            return this.mEntities.InsertBlock(InsertionPoint, Name, Xscale, Yscale, Rotation);
        }
        public vdText AddText(string TextString, object InsertionPoint, double Height)
        {
            return this.mEntities.AddText(TextString, InsertionPoint, Height);
        }
        public vdCircle AddCircle(object CenterPoint, double Radius)
        {
            return this.mEntities.AddCircle(CenterPoint, Radius);
        }
        public vdAttrib AddAttrib(bool InVisibleMode, string TagString, string PromptString, string ValueString, object InsPoint, double Height)
        {
            return mEntities.AddAttrib(InVisibleMode,  TagString, PromptString,  ValueString, InsPoint, Height);                
        }
        public bool AddItem(vdFigure Object)
        {
            return mEntities.AddItem(Object);
        }
        public bool RemoveItem(vdFigure Object)
        {
            return mEntities.RemoveItem(Object);
        }
        public vdEllipse AddEllipse(object CenterPoint, double MajorLength, double MinorLength)
        {
            return this.mEntities.AddEllipse(CenterPoint, MajorLength, MinorLength);
        }
        public vdRect AddRect(object InsertionPoint, double Width, double Height)
        {
            return this.mEntities.AddRect(InsertionPoint, Width, Height);
        }
        public vdImage AddImage(string FileName, object InsertionPoint, double Scale)
        {
            return this.mEntities.AddImage(FileName, InsertionPoint, Scale);
        }
        public vdDimension AddDimAligned(object ExtLine1Point, object ExtLine2Point, object LinePosition)
        {
            return this.mEntities.AddDimAligned(ExtLine1Point, ExtLine2Point, LinePosition);
        }
        public vdDimension AddDimRotated(object ExtLine1Point, object ExtLine2Point, object LinePosition, double RotationAngle)
        {
            return this.mEntities.AddDimRotated(ExtLine1Point, ExtLine2Point, LinePosition, RotationAngle);
        }
        public void ChangeOrder(vdFigure Object, short ToBack)
        {
            // Only a value of exactly 1 moves the figure to the back; 0 or any other number passes
            // false.
            Wrapper.Entities.ChangeOrder(Object.WrapperObject as MiviTro.Professional.vdPrimaries.vdFigure, ToBack == 1 ? true : false);
        }
        public vdPoint AddPoint(object point)
        {
            return this.mEntities.AddPoint(point);
        }
        public string XrefPath
        {
            get
            {
                return this.Wrapper.ExternalReferencePath;
            }
            set
            {
                Wrapper.ExternalReferencePath = value;
            }
        }
        public VdConstXrefFlag XrefFlag
        {
            get
            {
                // Derived only from the wrapped block's IsXref.
                if (!Wrapper.IsXref)
                    return VdConstXrefFlag.NOT_XREF;
                else
                    return VdConstXrefFlag.XREF;
            }
            set { Wrapper.ExternalReferencePath = ""; }
        }
        /// <summary>
        /// Returns null unless the block is an external reference whose referenced document is
        /// loaded; otherwise it wraps that document's layer table.
        /// </summary>
        public vdLayers XrefLayers
        {
            get
            {
                if (!Wrapper.IsXref || Wrapper.ExternalReference == null)
                    return null;
                return new cvdLayers(Wrapper.ExternalReference.Layers);
            }
        }
        public void XrefReLoad()
        {
            Wrapper.XrefReLoad();
            MiviTro.Professional.vdObjects.vdDocument doc = Wrapper.ExternalReference;
        }
        public vd3DFace Add3DFace(object VertexList)
        {
            return mEntities.Add3DFace(VertexList);
        }
        public vdPolyface AddPolyFace(object VertexList, object FaceList)
        {
            return mEntities.AddPolyFace(VertexList, FaceList);
        }
        public vdDimension AddDimDiameter(object DefPoint1, object DefPoint2)
        {
            return this.mEntities.AddDimDiameter(DefPoint1, DefPoint2);
        }
        public vdDimension AddDimRadial(object CenterPoint, object DefPoint2)
        {
            return this.mEntities.AddDimRadial(CenterPoint, DefPoint2);
        }
        public vdPolyhatch AddPolyHatch()
        {
            return this.mEntities.AddPolyHatch();
        }
        public vdViewport AddViewPort(object CenterPoint, double Width, double Height)
        {
            return this.mEntities.AddViewPort(CenterPoint, Width, Height);
        }
        public vdDimension AddDimAngular(object AngleVertex, object FirstEndPoint, object SecondEndPoint, object LinePosition)
        {
            return this.mEntities.AddDimAngular(AngleVertex, FirstEndPoint, SecondEndPoint, LinePosition);
        }
        public object RenderToBitmap(int ImageWidth, int ImageHeight)
        {
            // The temporary selection is tied to the block's document without registering in it,
            // and is then filled with every entity of the block.
            MiviTro.Professional.vdCollections.vdSelection tmpSel = new MiviTro.Professional.vdCollections.vdSelection();
            tmpSel.SetUnRegisterDocument(Wrapper.Entities.Document);
            // The lock-layer method is pushed just before AddRange and popped right after it, so
            // the All setting applies only while the selection is filled and the previous setting
            // is then back on top of the stack.
            Wrapper.Entities.Document.LockLayerMethodStack.Push(MiviTro.Professional.vdObjects.vdDocument.LockLayerMethodEnum.All);
            tmpSel.AddRange(Wrapper.Entities, MiviTro.Professional.vdCollections.vdSelection.AddItemCheck.None);
            Wrapper.Entities.Document.LockLayerMethodStack.Pop();
            // Draws the selection at the requested pixel size with the active render's background
            // color, passing a null render and a null box to the library call. A null bitmap gives
            // null; otherwise the bitmap is converted to an OLE picture object.
            System.Drawing.Bitmap bmp = tmpSel.ToImage(Wrapper.Document.ActiveRender.BkColor, (MiviTro.Render.vdRender)null, new System.Drawing.Size(ImageWidth, ImageHeight), (Box)null);
            if (bmp == null)
                return null;
            return Utilities.BitmapToIPictureDisp(bmp);
        }
        public vdDocument XrefDocument
        {
            get
            {
                if (!Wrapper.IsXref || Wrapper.ExternalReference == null)
                    return null;
                return new cvdDocument(Wrapper.ExternalReference);
            }
        }
        /// <summary>
        /// The source is removed first and the destination is looked up afterwards, so the
        /// destination index is measured in the list without the source. Example: moving D before B
        /// in A, B, C, D removes D (index 3), finds B at 1 and inserts there, giving A, D, B, C. If
        /// the destination is not found, the source goes back to its old index and false is
        /// returned.
        /// </summary>
        public bool MoveBefore(vdFigure sourceObj, vdFigure destObj)
        {
            int nindexOfSource = GetItemIndex(sourceObj);
            Wrapper.Entities.RemoveAt(nindexOfSource);
            int nindex = GetItemIndex(destObj);
            if (nindex < 0)
            {
                Wrapper.Entities.InsertAt(nindexOfSource, sourceObj.WrapperObject);
                return false;
            }
            Wrapper.Entities.InsertAt(nindex, sourceObj.WrapperObject);
            return true;
        }
        /// <summary>
        /// Linear search by reference identity against the figure's wrapped library object; returns
        /// the zero-based position, counting deleted entities too, or -1 if the object is not in
        /// the list.
        /// </summary>
        private int GetItemIndex(vdFigure item)
        {
            vdFigure connectionPtItem = item;
            int index = 0;
            foreach (MiviTro.Professional.vdPrimaries.vdFigure cptIItem in Wrapper.Entities)
            {
                if (Object.ReferenceEquals(cptIItem, connectionPtItem.WrapperObject))
                    return index;
                index++;
            }
            return -1;
        }
        /// <summary>
        /// Uses the same remove-then-locate order as MoveBefore but inserts one past the
        /// destination. Example: moving A after C in A, B, C, D removes A, finds C at 1 and inserts
        /// at 2, giving B, C, A, D.
        /// </summary>
        public bool MoveAfter(vdFigure sourceObj, vdFigure destObj)
        {
            int nindexOfSource = GetItemIndex(sourceObj);
            Wrapper.Entities.RemoveAt(nindexOfSource);
            int nindex = GetItemIndex(destObj);
            Wrapper.Entities.InsertAt(nindex + 1, sourceObj.WrapperObject);
            return true;
        }
        /// <summary>
        /// Does nothing for a block that is not an xref or whose referenced document is not loaded;
        /// otherwise it opens the layer dialog on the referenced document with the host document's
        /// action control.
        /// </summary>
        public void XrefLayerControl()
        {
            if (XrefFlag == VdConstXrefFlag.NOT_XREF || this.Wrapper.ExternalReference == null)
                return;
            VdrawDialogs tmpDlg = new VdrawDialogs(Wrapper.ExternalReference, Wrapper.Document.ActionControl);
            tmpDlg.LayerControl();
        }
        /// <summary>
        /// Builds a snapshot array of new wrappers instead of iterating live, so changes made to
        /// the block after this call are not seen by the enumerator. The array length comes from
        /// Count, and the loop uses the same deleted filter, so the two match.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            int index = 0;
            Array tmpArray = Array.CreateInstance(typeof(object), Count);
            foreach (MiviTro.Professional.vdPrimaries.vdFigure tmpEntity in Wrapper.Entities)
                if (!IgnoreDeleted || !tmpEntity.Deleted)
                {
                    object tmpObj = cvdFigure.Create(tmpEntity);
                    tmpArray.SetValue(tmpObj, index);
                    index++;
                }
            return tmpArray.GetEnumerator();
        }

        #endregion
        public string SaveToMemoryString(int flag)
        {
            MiviTro.Professional.vdObjects.vdDocument doc = Wrapper.ToDocument();
            if (doc == null)
                return null;
            System.IO.MemoryStream st = doc.ToStream(true);
            if (st == null)
                return null;
            string lpBuf = Convert.ToBase64String(st.ToArray());
            st.Close();
            return lpBuf;
        }

    }
}
