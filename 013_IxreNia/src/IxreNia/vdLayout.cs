using System;
using System.Runtime.InteropServices;
using System.Collections;
using MiviTro.Geometry;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdCollections;
using VDrawI5;

namespace IxreNia
{

	/// <summary>
	/// Summary description for cvdLayouts.
	/// </summary>
	[
		ClassInterface(ClassInterfaceType.None),
			ComDefaultInterface(typeof(VDrawI5.vdLayouts)),
			ComVisible (true),
			Guid("8840F1F2-E16D-49ac-B095-2D1CD08BCD06")
	]
	public class cvdLayouts:cvdObject,VDrawI5.vdLayouts,IEnumerable
	{
		#region vdLayouts Members
		internal MiviTro.Professional.vdCollections.vdLayouts Wrapper
		{
			get{return (MiviTro.Professional.vdCollections.vdLayouts)mObj;}
		}

		internal cvdLayouts(MiviTro.Professional.vdCollections.vdLayouts wrapObj)
		{
			mObj=wrapObj;
		}

        private bool IgnoreDeleted
        {
            get { return cvdDocument.mIgnoreDeleted; }
        }
		public VDrawI5.vdLayout Start
		{
			get
			{
                object obj = Wrapper.ListPosition.Start();
                if (IgnoreDeleted)
                {
                    while(obj!=null && ((MiviTro.Professional.vdPrimaries.vdLayout)obj).Deleted)
                        obj=Wrapper.ListPosition.Next();
                }
                if (obj == null) return null;
                return new cvdLayout(obj as MiviTro.Professional.vdPrimaries.vdLayout);
			}
		}

		public VDrawI5.vdLayout Last
		{
			get
			{
                object obj = Wrapper.ListPosition.Last();
                if (IgnoreDeleted)
                {
                    while(obj!=null && ((MiviTro.Professional.vdPrimaries.vdLayout)obj).Deleted)
                        obj=Wrapper.ListPosition.Previous();
                }
                if (obj == null) return null;
                return new cvdLayout(obj as MiviTro.Professional.vdPrimaries.vdLayout);
			}
		}

		public VDrawI5.vdLayout Next
		{
			get
			{
                object obj = Wrapper.ListPosition.Next();
                if (IgnoreDeleted)
                {
                    while(obj!=null && ((MiviTro.Professional.vdPrimaries.vdLayout) obj).Deleted)
                        obj=Wrapper.ListPosition.Next();
                }
                if (obj == null) return null;
                return new cvdLayout(obj as MiviTro.Professional.vdPrimaries.vdLayout);
			}
		}

		public VDrawI5.vdLayout Previous
		{
			get
			{
                object obj = Wrapper.ListPosition.Previous();
                if (IgnoreDeleted)
                {
                    while(obj!=null && ((MiviTro.Professional.vdPrimaries.vdLayout) obj).Deleted)
                        obj=Wrapper.ListPosition.Previous();
                }
                if (obj == null) return null;
                return new cvdLayout(obj as MiviTro.Professional.vdPrimaries.vdLayout);
			}
		}

        public bool SetPosition(VDrawI5.vdLayout entity)
        {
            return Wrapper.ListPosition.SetPosition(((cvdLayout)entity).Wrapper);
        }

		public VDrawI5.vdLayout this [int Index]
		{
			get
			{
				if (IgnoreDeleted)
				{
					int j=0;
					foreach(MiviTro.Professional.vdPrimaries.vdLayout Obj in Wrapper)
					{
						if (!((MiviTro.Professional.vdPrimaries.vdLayout)Obj).Deleted)
						{
							if (j==Index) 
							{
								return new cvdLayout(Obj);
							}
							j++;
						}
					}
				}
				return new cvdLayout(Wrapper[Index]);
			}
		}

		public int Count
		{
			get
			{
				if (IgnoreDeleted)
				{
					int j=0;
					foreach(MiviTro.Professional.vdPrimaries.vdLayout Obj in Wrapper)
					{
						if (!Obj.Deleted)
						{
							j++;
						}
					}
					return j;
				}
				return Wrapper.Count;
			}		
		}

		public VDrawI5.vdLayout Add(string Name)
		{
			return new cvdLayout(Wrapper.Add(Name));
		}

		public VDrawI5.vdLayout FindName(string Name)
		{
			MiviTro.Professional.vdPrimaries.vdLayout lay=Wrapper.FindName(Name);
			if (lay==null) return null;
			return new cvdLayout(lay);
		}

		public bool AddItem(VDrawI5.vdLayout Object)
		{
			Wrapper.AddItem(((cvdLayout)Object).Wrapper);
			return true;
		}
		public bool RemoveItem(VDrawI5.vdLayout Object)
		{
			return Wrapper.RemoveItem(((cvdLayout)Object).Wrapper);
		}

		public void ChangeOrder(VDrawI5.vdLayout Object,short ToBack)
		{
			Wrapper.ChangeOrder(((cvdLayout)Object).Wrapper,ToBack==1?true:false);
		}

		public bool MoveBefore(VDrawI5.vdLayout sourceObj,VDrawI5.vdLayout destObj)
		{
			MiviTro.Professional.vdPrimaries.vdLayout o1=((cvdLayout)sourceObj).Wrapper;
			MiviTro.Professional.vdPrimaries.vdLayout o2=((cvdLayout)destObj).Wrapper;
			if (object.ReferenceEquals(o1,o2)) return true;

			//get source object index
			int source = GetItemIndex(sourceObj);
			Wrapper.RemoveAt(source);

			//get destination object index
			int dest = GetItemIndex(destObj);

			Wrapper.InsertAt(dest,o1);
			return true;
		}

		private int GetItemIndex(VDrawI5.vdLayout item)
		{
			cvdLayout cl=(cvdLayout)item;
			int i=0;
			foreach(MiviTro.Professional.vdPrimaries.vdLayout l in Wrapper)                
			{
				if (object.ReferenceEquals(l,cl.Wrapper))
					return i;
				i++;
			}
			return -1;
		}

		public bool MoveAfter(VDrawI5.vdLayout sourceObj,VDrawI5.vdLayout destObj)
		{
			MiviTro.Professional.vdPrimaries.vdLayout o1=((cvdLayout)sourceObj).Wrapper;

			//get source object index
			int source = GetItemIndex(sourceObj);
			Wrapper.RemoveAt(source);

			//get destination object index
			int dest = GetItemIndex(destObj);
			Wrapper.InsertAt(dest+1,o1);
			return true;
		}


		public IEnumerator GetEnumerator()
		{
			int i=0;
			Array a=Array.CreateInstance(typeof(object),Count);
			

            foreach (MiviTro.Professional.vdPrimaries.vdLayout Obj in Wrapper)
			{
				if (!IgnoreDeleted || !Obj.Deleted)
				{
					object xobj=new cvdLayout(Obj);
					a.SetValue(xobj,i);
					i++;
				}
			}
			return a.GetEnumerator();
		}
		#endregion
	}
}
