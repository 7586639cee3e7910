/*
 * Presents a library selection set to COM clients as a VDrawI5 vdSelection that can also be
 * enumerated. Navigation members share the wrapped list's ListPosition cursor, so Start, Next,
 * Previous and Last move one common position. The static cvdDocument.mIgnoreDeleted flag decides
 * whether deleted figures are skipped by navigation, indexing, Count and enumeration. Figures
 * found by handle, by pick point, by interactive window or by mode-based selection are added to
 * the wrapped selection. Selection points given in user coordinates are mapped through the
 * document's User2WorldMatrix and World2ViewMatrix into view space before the library selects with
 * them.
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
using System.IO;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdCollections;
using MiviTro.Actions;
using MiviTro.Professional.Exceptions;
using IxreNia.STDOLE;

using VDRAWI = VDrawI5;
namespace IxreNia
{

	[Guid("B3CB9A88-9733-4a9e-AD78-D521CC9CFC8A")]
	[ComDefaultInterface(typeof(VDRAWI.vdSelection)),ClassInterface(ClassInterfaceType.None),ComVisible(true)]
	public class cvdSelection : cvdObject , VDRAWI.vdSelection, System.Collections.IEnumerable
	{
		#region INTERNAL_REGION

		internal MiviTro.Professional.vdCollections.vdSelection Wrapper
		{
			get
			{
				return  (MiviTro.Professional.vdCollections.vdSelection)mObj;
			}
		}

		internal cvdSelection (MiviTro.Professional.vdCollections.vdSelection wrapObj)
		{
			this.mObj = wrapObj;
		}
		#endregion
		#region vdFigures_REGION

		bool IgnoreDeleted
		{
			get
			{
				// This value is read on every call from a static field, so it is shared by all
				// selection wrappers and can change between calls.
				return cvdDocument.mIgnoreDeleted;
			}
		}

		public VDRAWI.vdFigure Start
		{
			get
			{
				// Start() resets the shared cursor; Next and Previous then continue from wherever
				// this loop leaves it.
				object fig = Wrapper.ListPosition.Start();
				if (IgnoreDeleted)
				{
					MiviTro.Professional.vdPrimaries.vdFigure fig2 = fig as MiviTro.Professional.vdPrimaries.vdFigure;
					// The loop advances past deleted figures. If the list holds an item that is
					// not a vdFigure, the `as` cast yields null and the walk ends with a null
					// result.
					while (fig2 != null && fig2.Deleted == true)
						fig2 = Wrapper.ListPosition.Next()as MiviTro.Professional.vdPrimaries.vdFigure;
					fig = fig2;
				}
				if (fig == null)
					return null;
				return cvdFigure.Create(fig as MiviTro.Professional.vdPrimaries.vdFigure);
			}
		}
		
		public VDRAWI.vdFigure Last
		{
			get
			{
				// Last() places the shared cursor at the end, and the loop below walks backwards
				// past deleted figures.
				object fig = Wrapper.ListPosition.Last();
				if (IgnoreDeleted)
				{
					MiviTro.Professional.vdPrimaries.vdFigure fig2 = fig as MiviTro.Professional.vdPrimaries.vdFigure;
					while (fig2 != null && fig2.Deleted == true)
						fig2 = Wrapper.ListPosition.Previous()as MiviTro.Professional.vdPrimaries.vdFigure;
					fig = fig2;
				}
				if (fig == null)
					return null;
				return 	cvdFigure.Create(fig as MiviTro.Professional.vdPrimaries.vdFigure);
			}
		}
		
		public VDRAWI.vdFigure Next
		{
			get
			{
				// The cursor advances one step and keeps going forward while the figure it lands
				// on is deleted.
				object fig = Wrapper.ListPosition.Next();
				if (IgnoreDeleted)
				{
					MiviTro.Professional.vdPrimaries.vdFigure fig2 = fig as MiviTro.Professional.vdPrimaries.vdFigure;
					while (fig2 != null && fig2.Deleted == true)
						fig2 = Wrapper.ListPosition.Next() as MiviTro.Professional.vdPrimaries.vdFigure;
					fig = fig2;
				}
				if (fig == null)
					return null;
				return cvdFigure.Create(fig as MiviTro.Professional.vdPrimaries.vdFigure);
			}
		}
       	
		public VDRAWI.vdFigure Previous
		{
			get
			{
				// The cursor steps back and keeps going backwards while the figure it lands on is
				// deleted.
				object fig = Wrapper.ListPosition.Previous();
				if (IgnoreDeleted)
				{
					MiviTro.Professional.vdPrimaries.vdFigure fig2 = fig as MiviTro.Professional.vdPrimaries.vdFigure;
					while (fig2 != null && fig2.Deleted == true)
						fig2 = Wrapper.ListPosition.Previous() as MiviTro.Professional.vdPrimaries.vdFigure;
					fig = fig2;
				}
				if (fig == null)
					return null;
				return cvdFigure.Create(fig as MiviTro.Professional.vdPrimaries.vdFigure);
			}
		}
       
		public bool SetPosition(VDRAWI.vdFigure entity)
		{
			// The cursor is placed on the library object behind the COM figure, so a later Next
			// continues from it.
			return Wrapper.ListPosition.SetPosition(entity.WrapperObject);
		}
       
		public VDRAWI.vdFigure this[int Index]
		{
			get
			{
				// Without the flag, Index is a raw position in the wrapped list.
				if (!IgnoreDeleted)
					return cvdFigure.Create(Wrapper[Index]);
				// With the flag, Index counts only live figures. For [A deleted, B, C], Index 1
				// skips A, counts B as 0 and returns C.
				int ndx = 0;
				foreach (MiviTro.Professional.vdPrimaries.vdFigure fig in Wrapper)
				{
					if (fig.Deleted == true)
						continue;
					if (ndx == Index)
						return cvdFigure.Create(fig);
					ndx++;
				}
				// When Index is at or past the live count, the item at that raw position is
				// wrapped instead.
				return cvdFigure.Create(Wrapper[Index]);
			}
		}
       
		 
		public int Count
		{
			get
			{
				if (!IgnoreDeleted)
					return Wrapper.Count;
				// Counts only figures whose Deleted flag is false. With the flag off, the wrapped
				// Count is returned directly and includes deleted figures.
				int ndx = 0;
				foreach (MiviTro.Professional.vdPrimaries.vdFigure fig in Wrapper)
					if (fig.Deleted == false)
						ndx++;
				return ndx;

			}
		}
       
		
		public VDRAWI.vdFigure Add(string Name)  
		{
			// The figure is looked up in the owning document, so a selection without a document
			// cannot resolve a handle.
			if (Wrapper.Document == null)
				throw new vdGeneralException("Object is not Document register");
			// Name is treated as a handle string, and only objects of type vdFigure are accepted.
			// An unknown handle returns null and adds nothing.
			MiviTro.Professional.vdPrimaries.vdFigure ent	=Wrapper.Document.FindFromHandle(new vdHandle(Name), typeof(MiviTro.Professional.vdPrimaries.vdFigure)) as MiviTro.Professional.vdPrimaries.vdFigure;
			if (ent == null)
				return null;
			Wrapper.AddItem(ent, true, vdSelection.AddItemCheck.Nochecking);
			return cvdFigure.Create(ent);
		}
       
		public VDRAWI.vdFigure FindName(string Name)
		{
			if (Wrapper.Document == null)
				throw new vdGeneralException("Object is not Document register");
			// The figure is looked up by handle in the document. Null is returned unless the
			// figure is already in this selection.
			MiviTro.Professional.vdPrimaries.vdFigure ent	=Wrapper.Document.FindFromHandle(new vdHandle(Name), typeof(MiviTro.Professional.vdPrimaries.vdFigure)) as MiviTro.Professional.vdPrimaries.vdFigure;
			bool found = Wrapper.FindItem(ent);
			if (found == false)
				return null;
			return cvdFigure.Create(ent);
		}
       
		public bool AddItem(VDRAWI.vdFigure Object)
		{
			// The figure is added without any check, and true is returned whatever the outcome.
			Wrapper.AddItem(Object.WrapperObject as MiviTro.Professional.vdPrimaries.vdFigure, true, vdSelection.AddItemCheck.Nochecking);
			return true;
		}

		public bool RemoveItem(VDRAWI.vdFigure Object)
		{
			return Wrapper.RemoveItem(Object.WrapperObject as MiviTro.Professional.vdPrimaries.vdFigure);
		}
       
		public string Name
		{
			set
			{
				// The comparison ignores case, so renaming "Set1" to "SET1" changes nothing.
				if (string.Compare(Wrapper.Name, value, true) == 0) return;
				//check the drawing for another entity with the same name
				if (Wrapper.Document.Selections.FindName(value) != null)
				{
					throw new MiviTro.Professional.Exceptions.vdGeneralException("Table Name already exist"); // Table name already exist.
				}
				Wrapper.Name = value;
			}
			get
			{
				return Wrapper.Name;
			}
		}

		public void RemoveAll()
		{
			Wrapper.RemoveAll();
		}

		public void Free()
		{
			// The selection is emptied first, and then it is removed from the document's
			// Selections collection.
			RemoveAll();
			Wrapper.Document.Selections.RemoveItem(Wrapper);
		}
		/// <summary>
		/// Let each figure updates its self and its depending primaries
		/// </summary>
		public void Update()
		{
			foreach (MiviTro.Professional.vdPrimaries.vdFigure e in Wrapper)
				e.Update();
		}
       
		public void ClearAll()
		{
			// Each member is flagged Deleted before the list is emptied, so the figures stay in
			// the document but are marked deleted.
			foreach (MiviTro.Professional.vdPrimaries.vdFigure e in Wrapper)
				e.Deleted = true;
			Wrapper.RemoveAll();
		}

		/// <summary>
		///Selects objects in the drawing using different selection modes and adds them to the selection.
		/// </summary>
		/// <param name="Mode">
		/// Use any of those values
		///Last	Selects the last object that is visibele in the drawing
		///All	Selects all the visible objects in the drawing
		///Prev	Reselects the previous selection
		///F		User has to specify numerous points for a fence. It selects all objects that are crossing a specified fence.
		///W		User has to specify two points for a window. It selects all objects that are inside a specified fence.
		///WP		User has to specify numerous points for a polygon window. It selects all objects that are inside a specified polygon.
		///CP		User has to specify numerous points for a crossing polygon. It selects all objects that are crossing a specified crossing polygon.
		///C		User has to specify two points for a crossing (window crossing). It selects all objects that are crossing a specified crossing.
		/// </param>
		/// <param name="FirstCorner"></param>
		/// <param name="OtherCorner">  Example 
		/// Dim pt1(0 To 2) as double
		/// pt1(0) = 3.8 ' World x coordinate
		/// pt1(1) = 5.42 ' World y coordinate
		/// pt1(2) = 0 ' World z coordinate
		/// oSelSet.Select "w", pt1, pt2
		/// </param>
		public void Select(object Mode , object FirstCorner , object OtherCorner)
		{
			// A non-string Mode is ignored. The mode is lower-cased, so "W" and "w" behave the
			// same, and any unlisted mode does nothing.
			string mode = Mode as string;
			if (mode == null)
				return;
			mode = mode.ToLower();

			switch (mode)
			{
				case "prev":
					// The members of the selection named VDRAW_PREVIOUS_SELSET, obtained through
					// Selections.Add, are appended without checks.
					Wrapper.AddRange(Wrapper.Document.Selections.Add("VDRAW_PREVIOUS_SELSET"), vdSelection.AddItemCheck.Nochecking);
					break;
				case "all":
					Wrapper.Select(MiviTro.Render.RenderSelect.SelectingMode.ALL , null);
					break;
				case "last":
					Wrapper.Select(MiviTro.Render.RenderSelect.SelectingMode.LAST , null);
					break;
				case "f":
					{
						// Fence, window polygon and crossing polygon modes read a whole point list
						// from FirstCorner and ignore OtherCorner.
						gPoints ptslist =  Variants.Variant2GPoints(FirstCorner);
						// The product maps user coordinates to world and then to view coordinates,
						// which is the space the library's Select receives here.
						Matrix mat = Wrapper.Document.User2WorldMatrix*Wrapper.Document.World2ViewMatrix;
						mat.Transform(ptslist);
						Wrapper.Select(MiviTro.Render.RenderSelect.SelectingMode.FENCE , ptslist);
					}
					break;
				case "wp":
					{
						gPoints ptslist =  Variants.Variant2GPoints(FirstCorner);
						Matrix mat = Wrapper.Document.User2WorldMatrix*Wrapper.Document.World2ViewMatrix;
						mat.Transform(ptslist);
						Wrapper.Select(MiviTro.Render.RenderSelect.SelectingMode.WINDOWS_POLYGON , ptslist);
					}
					break;
				case "cp":
					{
						gPoints ptslist =  Variants.Variant2GPoints(FirstCorner);
						Matrix mat = Wrapper.Document.User2WorldMatrix*Wrapper.Document.World2ViewMatrix;
						mat.Transform(ptslist);
						Wrapper.Select(MiviTro.Render.RenderSelect.SelectingMode.CROSSING_POLYGON , ptslist);
					}
					break;
				case "w":
					{
						// Window and crossing modes build a two-point list from the two corner
						// arguments.
						gPoints pts =  new gPoints();
						pts.Add(Variants.Variant2GPoint(FirstCorner));
						pts.Add(Variants.Variant2GPoint(OtherCorner));
						Matrix mat = Wrapper.Document.User2WorldMatrix*Wrapper.Document.World2ViewMatrix;
						mat.Transform(pts);
						Wrapper.Select(MiviTro.Render.RenderSelect.SelectingMode.WINDOWS , pts);
					}
					break;
				case "c":
					{
						gPoints pts =  new gPoints();
						pts.Add(Variants.Variant2GPoint(FirstCorner));
						pts.Add(Variants.Variant2GPoint(OtherCorner));
						Matrix mat = Wrapper.Document.User2WorldMatrix*Wrapper.Document.World2ViewMatrix;
						mat.Transform(pts);
						Wrapper.Select(MiviTro.Render.RenderSelect.SelectingMode.CROSSING , pts);
					}
					break;
			}
		}
		/// <summary>
		/// Calculates border of the entity.
		/// </summary>
		/// <returns></returns>
		public object GetBoundExtends()
		{
			// The bounding box of the whole selection is returned as a variant.
			return Variants.Box2variant(Wrapper.GetBoundingBox());
		}
		public VDRAWI.vdFigure SelectAtPoint(object point)
		{
			MiviTro.Professional.vdObjects.vdDocument doc = Wrapper.Document;
			// The point is taken from user to world to view coordinates, then converted to pixels
			// for the pick test with the render's PickSize.
			gPoint mypnt =  doc.User2WorldMatrix.Transform(Variants.Variant2GPoint(point));
			mypnt = doc.World2ViewMatrix.Transform(mypnt);
			MiviTro.Professional.vdPrimaries.vdFigure ent = doc.ActionLayout.GetEntityFromPoint(doc.ActiveActionRender.View2PixelI(mypnt),doc.ActiveActionRender.GlobalProperties.PickSize, false,vdDocument.LockLayerMethodEnum.UnlockSelAble);
			if (ent == null)
				return null;
			// A picked figure is added with the Highlight check and also returned. If nothing is
			// under the point, null is returned and the selection is unchanged.
			Wrapper.AddItem(ent,true,vdSelection.AddItemCheck.Highlight);
			return cvdFigure.Create(ent);				
		}
       
		public void Invalidate()
		{
			if (Wrapper.Document == null)
				throw new vdGeneralException("Object is not Document register");
			Wrapper.Invalidate();
		}

		public bool StartSelectAtWindow(object RefPoint , bool RemoveMode)
		{
			MiviTro.Professional.vdObjects.vdDocument doc = Wrapper.Document;
			// RefPoint is the fixed first corner. It is mapped from user to view coordinates
			// before the library asks the user for the rest of the window.
			gPoint mypnt	=  Variants.Variant2GPoint(RefPoint);
			mypnt = doc.User2WorldMatrix.Transform(mypnt);
			mypnt = doc.World2ViewMatrix.Transform(mypnt);
			MiviTro.Professional.vdCollections.vdSelection sel;
			MiviTro.Actions.StatusCode res = doc.ActionUtility.getUserStartWindowSelection(mypnt , out sel);
			if (res == StatusCode.Succeeded)
			{
				foreach (MiviTro.Professional.vdPrimaries.vdFigure ents in sel)
				{
					// RemoveMode takes the window's figures out of this selection; otherwise they
					// are added with the Highlight check.
					if (RemoveMode)	
						Wrapper.RemoveItem(ents);
					else
						Wrapper.AddItem(ents , true , vdSelection.AddItemCheck.Highlight);
				}
				// True means the window action succeeded and caught at least one figure, even when
				// removal found none of them in this selection.
				if (sel.Count > 0)
					return true;
			}
			return false;
		}

		public void Transformby(VDRAWI.vdmatrix mat)
		{
			// Only cvdmatrix instances are accepted; any other vdmatrix implementation makes the
			// cast throw InvalidCastException.
			Wrapper.Transformby(((cvdmatrix)mat).Wrapper);
		}

		public void ShowGrips(bool nvalue)
		{
			foreach (MiviTro.Professional.vdPrimaries.vdFigure ent in Wrapper)
				ent.ShowGrips = nvalue;
		}

		public object RenderToBitmap(int ImageWidth , int ImageHeight)
		{
			// The selection is drawn with the document's active render at the requested pixel
			// size, using an empty background color and no bounding box.
			System.Drawing.Bitmap bmp = Wrapper.ToImage(System.Drawing.Color.Empty , Wrapper.Document.ActiveRender, new Size(ImageWidth , ImageHeight) , (Box)null);
			if (bmp == null)
				return null;
			// A null bitmap gives null. Otherwise the bitmap is handed to COM as an IPictureDisp.
			return Utilities.BitmapToIPictureDisp(bmp);
		}
		public bool ApplyFilter(VDRAWI.vdFilterObject filter)
		{
			return Wrapper.ApplyFilter(((cvdFilterObject)filter).Wrapper);
		}

		public VDRAWI.VdConstHighLight HighLight
		{
			set
			{
				// Only vdHighLighted sets the flag; both the lite value and vdUnHighLited clear
				// it.
				if (value == VDRAWI.VdConstHighLight.vdHighLighted)
					Wrapper.HighLight = true;
				else
					Wrapper.HighLight = false;
				if (Wrapper.Document != null)
					Wrapper.Document.UndoHistory.PushEnable(false);
				foreach(MiviTro.Professional.vdPrimaries.vdFigure ents in Wrapper)
				{
					ents.HighLight = Wrapper.HighLight;
					ents.visibility = MiviTro.Professional.vdPrimaries.vdFigure.VisibilityEnum.Visible;
					// For lite highlighting, figures get HighLighted visibility while their
					// HighLight flag stays false. Every other value resets visibility to Visible.
					if (value == VDRAWI.VdConstHighLight.vdConstLiteHighLighted)
						ents.visibility = MiviTro.Professional.vdPrimaries.vdFigure.VisibilityEnum.HighLighted;
				}
				if (Wrapper.Document != null)
					Wrapper.Document.UndoHistory.PopEnable();
			}
			get
			{
				// Lite highlighting is not stored, so it is read back as vdUnHighLited.
				if (Wrapper.HighLight)
					return VDRAWI.VdConstHighLight.vdHighLighted;
				return VDRAWI.VdConstHighLight.vdUnHighLited;
			}
		}
		#endregion

		public System.Collections.IEnumerator GetEnumerator()
		{
			int ndx = 0;
			// The array is sized by Count, which honours IgnoreDeleted, so its length matches the
			// figures copied below.
			System.Array arr	=  System.Array.CreateInstance(typeof(object) , this.Count);
			foreach (MiviTro.Professional.vdPrimaries.vdFigure fig in Wrapper)
			{
				if (IgnoreDeleted && fig.Deleted ==true)
					continue;
				object snt		= cvdFigure.Create(fig);
				arr.SetValue(snt, ndx);
				ndx++;
			}
			
			// The enumerator walks a snapshot, so changes made to the selection during enumeration
			// are not seen.
			return arr.GetEnumerator();		
		}
	}
}
