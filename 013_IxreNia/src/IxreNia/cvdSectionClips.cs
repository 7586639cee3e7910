/*
 * Exposes the drawing's section clips to COM by wrapping the engine's vdSectionClips held in mObj
 * and returning a new cvdSectionClip wrapper for each item. The static cvdDocument.mIgnoreDeleted
 * flag, as in the block collection, makes indexing, Count and enumeration skip clips marked
 * Deleted.
 */
using System;
using System.Collections.Generic;
using VDrawI5;
using System.Collections;
using System.Runtime.InteropServices;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdObjects;
using vdSectionClip = MiviTro.Professional.vdObjects.vdSectionClip;
using vdSectionClips = MiviTro.Professional.vdCollections.vdSectionClips;
namespace IxreNia
{
	/// <summary>
	/// Summary description for cvdSectionClips.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("080F9623-B92F-4284-B1BB-D9B169F570DF")]
	[ComDefaultInterface(typeof(VDrawI5.vdSectionClips))]
	[ComVisible(true)]
	public class cvdSectionCLips:cvdObject,VDrawI5.vdSectionClips,IEnumerable
	{
		internal vdSectionClips Wrapper
		{
			get{return (vdSectionClips)mObj;}
		}
		#region constructor

		internal cvdSectionCLips(vdSectionClips wrapObj)
		{
			mObj=wrapObj;
		}
		private bool IgnoreDeleted
		{
			get{return cvdDocument.mIgnoreDeleted;}
		}
	
		#endregion

		#region public Interface Methods
		
		public VDrawI5.vdSectionClip this[int Index] 
		{
			get 
			{
				// With the flag set, Index counts live clips only, e.g. [A, deleted B, C] at Index
				// 1 gives C; an index past the live ones falls through to the raw lookup.
				if (IgnoreDeleted) 
				{
					int cnt=0;
					foreach(vdSectionClip v in Wrapper)
					{
						if (!v.Deleted)
						{
							if (cnt==Index)
								return new cvdSectionClip(v);
							cnt++;
						}
					}
				}
				return new cvdSectionClip(Wrapper[Index]);
			}
		}
		public int Count
		{
			get
			{
				if (IgnoreDeleted)
				{
					int cnt=0;
					foreach(vdSectionClip v in Wrapper)
						if (!v.Deleted)cnt++;
					return cnt;
				}
				return Wrapper.Count;
			}
		}
		public VDrawI5.vdSectionClip Add(System.String Name, VDrawI5.vdxyz OriginPoint, VDrawI5.vdxyz Direction, short CaluculateNormal)
		{
			// The new clip takes its origin from the first cvdxyz's engine point and its direction
			// as a Vector built from the second, then goes to AddItem; both casts throw unless the
			// arguments are this assembly's cvdxyz.
			vdSectionClip sec=Wrapper.Add(Name);
			sec.OriginPoint=((IxreNia.cvdxyz)OriginPoint).Wrapper;
			sec.Direction=new MiviTro.Geometry.Vector(((IxreNia.cvdxyz)Direction).Wrapper);
			Wrapper.AddItem(sec);
			return new IxreNia.cvdSectionClip(sec);
		}
		public VDrawI5.vdSectionClip FindName(System.String Name)
		{
			vdSectionClip sec=Wrapper.FindName(Name);
			if (sec==null)return null;
			return new cvdSectionClip(sec);
		}
		public bool AddItem(VDrawI5.vdSectionClip Object)
		{
			Wrapper.AddItem(((cvdSectionClip)Object).Wrapper);
			return true;
		}
		public bool RemoveItem(VDrawI5.vdSectionClip Object)
		{
			return Wrapper.RemoveItem(((cvdSectionClip)Object).Wrapper);
		}
		public void RemoveAll()
		{
			 Wrapper.RemoveAll();
		}
		public System.Collections.IEnumerator GetEnumerator()
		{
			int cnt=0;
			// Snapshot sized by the filtered Count, so the same filter in the loop fills every
			// slot exactly.
			Array ary=Array.CreateInstance(typeof(object),this.Count);
			foreach(vdSectionClip sec in Wrapper)
				if (!IgnoreDeleted || !sec.Deleted)
				{
					object o=(object)new cvdSectionClip(sec);
					ary.SetValue(o,cnt);
					cnt++;
				}
			return ary.GetEnumerator();
		}
		#endregion
	}
}
