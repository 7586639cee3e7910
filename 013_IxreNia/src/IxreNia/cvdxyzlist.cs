/*
 * Exposes a plain gPoints list to COM as a VDrawI5 vdxyzlist that can also be enumerated. The
 * class keeps its own mObj instead of deriving from cvdObject. Points are read and written through
 * cvdxyz wrappers. Count can be assigned to grow or shrink the list, Value replaces the whole list
 * from a variant, and Transformby changes the stored points in place.
 */
using System;
using System.Runtime.InteropServices;
using MiviTro.Geometry;
using MiviTro.Professional.vdCollections;
using MiviTro.Serialize;

using VDRAWI = VDrawI5;
namespace IxreNia
{
	[Guid("26AE8BA0-8197-403d-87D3-860AE5C9B838")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(VDRAWI.vdxyzlist))]
	[ComVisible(true)]
	public class cvdxyzlist : VDRAWI.vdObject,  VDRAWI.vdxyzlist, System.Collections.IEnumerable
	{
		#region INTERNAL_REGION

		protected MiviTro.Geometry.gPoints mObj;
    
		public cvdxyzlist ()
		{
			// The parameterless constructor starts with an empty list.
			this.mObj = new MiviTro.Geometry.gPoints();
		}

		internal MiviTro.Geometry.gPoints Wrapper
		{
			get
			{
				return  mObj;
			}
		}
    
		public cvdxyzlist (MiviTro.Geometry.gPoints wrapObj)
		{
			this.mObj = wrapObj;
		}
		
		public object  WrapperObject
		{
			get
			{
				return Wrapper;
			}
		}
		
		public int objectptr
		{
			get
			{
				// The COM IUnknown pointer of the wrapped list is returned as a 32-bit integer.
				return Marshal.GetIUnknownForObject(Wrapper).ToInt32();
			}
		}				
		#endregion
		
		public VDRAWI.vdxyz this [int Index]
		{
			get
			{
				return new cvdxyz(Wrapper[Index]);
			}
			set
			{
				// The assigned item must be a cvdxyz, otherwise the cast throws.
				Wrapper[Index] = ((cvdxyz)value).Wrapper;
			}
		}
    
		public int Count
		{
			get
			{
				return Wrapper.Count;
			}
			set
			{
				int oldcnt = Wrapper.Count;
				// Negative values and the current size are ignored.
				if (value == oldcnt || value < 0)
					return;
				if (value > oldcnt)
				{
					// Growing adds default gPoints at the end. For example, going from 3 to 5
					// appends two points.
					int dif = value - oldcnt;
					for (int i =0 ;i <dif;i++)
						Wrapper.Add(new MiviTro.Geometry.gPoint());
				}
				else
				{
					// Shrinking removes points from the end. For example, going from 5 to 3 drops
					// the last two.
					int dif = oldcnt - value;
					for (int i=0;i<dif;i++)
						Wrapper.RemoveLast();
				}
			}
		}

		public VDRAWI.vdxyz Add(double x, double y, double z)
		{
			MiviTro.Geometry.gPoint pt = new MiviTro.Geometry.gPoint(x , y , z);
			Wrapper.Add(pt);
			return new cvdxyz(pt);
		}

		public bool AddItem(VDRAWI.vdxyz Object)
		{
			Wrapper.Add(((cvdxyz)Object).Wrapper);
			return true;
		}

		public void RemoveAll()
		{
			Wrapper.RemoveAll();
		}
		
		public object Value
		{
			set
			{
				// The existing points are cleared before the converted variant points are added,
				// so Value replaces the list rather than appending to it.
				Wrapper.RemoveAll();
				Wrapper.AddRange(Variants.Variant2GPoints(value));
			}
			get
			{
				return Variants.GPoints2Variant(Wrapper);
			}
		}

		public void Transformby(VDRAWI.vdmatrix mat)
		{
			((cvdmatrix)mat).Wrapper.Transform(Wrapper);
		}


		public System.Collections.IEnumerator GetEnumerator()
		{
			int ndx = 0;
			// A snapshot array of cvdxyz wrappers is built, and that array is what gets
			// enumerated.
			System.Array arr	=  System.Array.CreateInstance(typeof(object),Wrapper.Count);
			foreach (MiviTro.Geometry.gPoint pnt in Wrapper)
			{
				object val = new cvdxyz(pnt);
				arr.SetValue(val, ndx);
				ndx++;
			}
			return arr.GetEnumerator();		
		}

		/// <summary>
		/// The runtime type name of the list is upper-cased, so a plain gPoints list reports
		/// "GPOINTS".
		/// </summary>
		public string ObjectType { get  {  return Wrapper.GetType().Name.ToUpper();}}
	}
}
