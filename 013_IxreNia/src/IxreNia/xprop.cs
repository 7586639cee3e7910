/*
 * Presents a vdXProperties collection to COM as a cursor-navigable, indexable and enumerable list.
 * Start, Last, Next, Previous and SetPosition all move the collection's single ListPosition
 * cursor, so their results depend on every earlier cursor call. When the static
 * cvdDocument.mIgnoreDeleted flag is set, navigation, indexing, Count and enumeration skip items
 * flagged Deleted. The static helpers convert between a stored PropValue plus TransformID and the
 * COM VdConstXPropType with a variant value. AddXProperty relies on setXpropValue accepting the
 * type before it inserts the new item.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using VDrawI5;
using MiviTro.Professional.vdObjects;
using MiviTro.Geometry;
using MiviTro.Professional.vdCollections;
using IxreNia.STDOLE;
using MiviTro.Professional.Exceptions;
namespace IxreNia
{

	/// <summary>
	/// Summary description for cvdXproperties.
	/// </summary>
	[
			Guid("B05627E2-B98F-457d-A5EC-868F917C42A3"),
			ClassInterface(ClassInterfaceType.None),
			ComDefaultInterface(typeof(VDrawI5.vdXProperties)),
		    ComVisible (true)
	]
	public class cvdXproperties:cvdObject,VDrawI5.vdXProperties,IEnumerable
	{
		#region IlvdxProperties Members
		/// <summary>
		/// mObj is inherited from cvdObject; the internal constructor sets it to a vdXProperties,
		/// which this cast relies on.
		/// </summary>
		internal MiviTro.Professional.vdCollections.vdXProperties Wrapper
		{
			get{return (MiviTro.Professional.vdCollections.vdXProperties)mObj;}
		}

		internal cvdXproperties(MiviTro.Professional.vdCollections.vdXProperties wrapObj)
		{
			mObj=wrapObj;
		}

        /// <summary>
        /// Reads a static flag shared by every instance, so changing it changes the visible
        /// contents of all collections at once.
        /// </summary>
        private bool IgnoreDeleted
        {
            get { return cvdDocument.mIgnoreDeleted; }
        }
		/// <summary>
		/// Rewinds the cursor and, when deleted items are ignored, steps forward past them. It
		/// returns null when the list is empty or every item is deleted. Each call builds a new
		/// cvdXproperty, so repeated calls give distinct COM objects for the same item.
		/// </summary>
		public VDrawI5.vdXProperty Start
		{
			get
			{
				object obj=Wrapper.ListPosition.Start();
				if (IgnoreDeleted)
				{
					// The hard cast throws if the list holds anything other than a vdXProperty.
					while(obj!=null && ((MiviTro.Professional.vdObjects.vdXProperty)obj).Deleted)
						obj=Wrapper.ListPosition.Next();
				}
				if (obj==null) return null;
				MiviTro.Professional.vdObjects.vdXProperty pr=obj as MiviTro.Professional.vdObjects.vdXProperty;
				return new cvdXproperty(pr);
			}
		}

		/// <summary>
		/// Mirrors Start from the end of the list, stepping backwards over deleted items.
		/// </summary>
		public VDrawI5.vdXProperty Last
		{
			get
			{
				object obj= Wrapper.ListPosition.Last();
				if (IgnoreDeleted)
				{
					while(obj!=null && ((MiviTro.Professional.vdObjects.vdXProperty)obj).Deleted)
						obj=Wrapper.ListPosition.Previous();
				}
				if (obj==null) return null;
				MiviTro.Professional.vdObjects.vdXProperty pr=obj as MiviTro.Professional.vdObjects.vdXProperty;
				return new cvdXproperty(pr);
			}
		}

		/// <summary>
		/// Advances from wherever the shared cursor currently is. For example, after Start returns
		/// the first visible item, Next returns the second visible one, skipping deleted items in
		/// between.
		/// </summary>
		public VDrawI5.vdXProperty Next
		{
			get
			{
				object obj=Wrapper.ListPosition.Next();
				if (IgnoreDeleted)
				{
					while(obj!=null && ((MiviTro.Professional.vdObjects.vdXProperty)obj).Deleted)
						obj=Wrapper.ListPosition.Next();
				}
				if (obj==null) return null;
				MiviTro.Professional.vdObjects.vdXProperty pr=obj as MiviTro.Professional.vdObjects.vdXProperty;
				return new cvdXproperty(pr);
			}
		}

		/// <summary>
		/// Steps the shared cursor backwards, skipping deleted items when they are ignored, and
		/// returns null when no earlier item remains.
		/// </summary>
		public VDrawI5.vdXProperty Previous
		{
			get
			{
				object obj=Wrapper.ListPosition.Previous();
				if (IgnoreDeleted)
				{
					while(obj!=null && ((MiviTro.Professional.vdObjects.vdXProperty) obj).Deleted)
						obj=Wrapper.ListPosition.Previous();
				}
				if (obj==null) return null;
				MiviTro.Professional.vdObjects.vdXProperty pr=obj as MiviTro.Professional.vdObjects.vdXProperty;
				return new cvdXproperty(pr);
			}
		}


        /// <summary>
        /// Places the cursor on the given item, so that Next and Previous continue from it. entity
        /// must be a cvdXproperty or the cast throws.
        /// </summary>
        public bool SetPosition(VDrawI5.vdXProperty entity)
        {
            return Wrapper.ListPosition.SetPosition(((cvdXproperty)entity).Wrapper);
        }

		/// <summary>
		/// With the flag set, Index counts only non-deleted items. For example, with A(deleted), B,
		/// C, Index 1 returns C. If no visible item reaches Index, the lookup falls through to the
		/// raw indexer Wrapper[Index].
		/// </summary>
		public VDrawI5.vdXProperty this [int Index]
		{
			get
			{
				if (IgnoreDeleted)
				{
					int j=0;
					foreach(MiviTro.Professional.vdObjects.vdXProperty Obj in Wrapper)
					{
						if (!Obj.Deleted)
						{
							if (j==Index) 
							{
								return new cvdXproperty(Obj);
							}
							j++;
						}
					}
				}

				return new cvdXproperty(Wrapper[Index]);
			}
		}

		/// <summary>
		/// With the flag set, walks the whole list on every call and counts only the non-deleted
		/// items.
		/// </summary>
		public int Count
		{
			get
			{
				if (IgnoreDeleted)
				{
					int j=0;
					foreach(MiviTro.Professional.vdObjects.vdXProperty Obj in Wrapper)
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
		/// <summary>
		/// Always reports true; Object must be a cvdXproperty or the cast throws.
		/// </summary>
		public bool AddItem(VDrawI5.vdXProperty Object)
		{
			Wrapper.AddItem(((cvdXproperty)Object).Wrapper);
			return true;
		}
		public bool RemoveItem(VDrawI5.vdXProperty Object)
		{
			return Wrapper.RemoveItem(((cvdXproperty)Object).Wrapper);
		}
		public void EraseAll()
		{
			Wrapper.RemoveAll();
		}

		/// <summary>
		/// Classifies by the runtime type of PropValue: int, short and bool map to Int32, and long
		/// maps to Int64. For doubles, TransformID Size gives Linear, Rotation gives Angle, and
		/// anything else gives RealAngle. For points, Absolute gives AbsPoint, Polar gives zPoint,
		/// Relative gives RelPoint, and anything else gives Point. A null or unrecognised value
		/// throws vdGeneralException.
		/// </summary>
		internal static VdConstXPropType getXpropType(MiviTro.Professional.vdObjects.vdXProperty prop)
		{
			if (prop.PropValue is string)
				return VdConstXPropType.VdXPString;
			if (prop.PropValue is int ||prop.PropValue is short  ||prop.PropValue is bool)
				return VdConstXPropType.VdXPildInt32;
			if (prop.PropValue is long || prop.PropValue is long)
				return VdConstXPropType.VdXPildInt64;
			if (prop.PropValue is MiviTro.Professional.vdObjects.vdHandle)
				return VdConstXPropType.VdXPObj;
			if (prop.PropValue is MiviTro.Geometry.ByteArray)
				return VdConstXPropType.VdXPBinary;
			if (prop.PropValue is double)
			{
                if (prop.TransformID == MiviTro.Professional.vdObjects.vdXProperty.TransformationType.Standart)
                    return VdConstXPropType.VdXPRealAngle;
                if (prop.TransformID == MiviTro.Professional.vdObjects.vdXProperty.TransformationType.Size)
                    return VdConstXPropType.VdXPLinear;
                if (prop.TransformID == MiviTro.Professional.vdObjects.vdXProperty.TransformationType.Rotation)
                    return VdConstXPropType.VdXPAngle;
                return VdConstXPropType.VdXPRealAngle;

			}
			if (prop.PropValue is MiviTro.Geometry.gPoint)
			{
				if (prop.TransformID == MiviTro.Professional.vdObjects.vdXProperty.TransformationType.Standart)
					return VdConstXPropType.VdXPPoint;
				else if (prop.TransformID == MiviTro.Professional.vdObjects.vdXProperty.TransformationType.Absolute)
					return VdConstXPropType.VdXPAbsPoint;
				else if (prop.TransformID == MiviTro.Professional.vdObjects.vdXProperty.TransformationType.Polar)
					return VdConstXPropType.VdXPzPoint;
				else if (prop.TransformID == MiviTro.Professional.vdObjects.vdXProperty.TransformationType.Relative)
					return VdConstXPropType.VdXPRelPoint;
				return VdConstXPropType.VdXPPoint;
			}
			else throw new vdGeneralException("Incorect property value in Xproperty object.");
		}
		/// <summary>
		/// Scalars and strings are returned as stored, binary data becomes a byte variant, handles
		/// become their string form, and all four point kinds become a point variant.
		/// </summary>
		internal static object getXpropvariantValue(MiviTro.Professional.vdObjects.vdXProperty prop)
		{
			VdConstXPropType type=getXpropType(prop);
			switch(type)
			{
				case VdConstXPropType.VdXPildInt32 :
				case VdConstXPropType.VdXPildInt64 :
                case VdConstXPropType.VdXPAngle :
				case VdConstXPropType.VdXPLinear :
				case VdConstXPropType.VdXPRealAngle :
				case VdConstXPropType.VdXPString :
					return prop.PropValue;
				case VdConstXPropType.VdXPBinary :
					return Variants.BytesArray2Variant(prop.PropValue as ByteArray);
				case VdConstXPropType.VdXPObj :
					return ((MiviTro.Professional.vdObjects.vdHandle)prop.PropValue).ToStringValue();
				case VdConstXPropType.VdXPPoint :
				case VdConstXPropType.VdXPAbsPoint :
				case VdConstXPropType.VdXPRelPoint :
				case VdConstXPropType.VdXPzPoint :
					return Variants.GPoint2Variant(prop.PropValue as gPoint);
				default :
					break;
			}
			return null;
		}

		/// <summary>
		/// Only Angle, Linear and the Abs, Rel and z point kinds set TransformID; the other types
		/// leave it as it was. For example, a property first set as VdXPAngle and then set with
		/// VdXPRealAngle keeps Rotation and reads back as VdXPAngle. A null Value becomes the
		/// type's zero value: 0, 0.0, "" or a default point.
		/// </summary>
		internal static bool setXpropValue(MiviTro.Professional.vdObjects.vdXProperty prop,VdConstXPropType Type,object Value)
		{
			switch(Type)
			{
                case VdConstXPropType.VdXPAngle:
                    if (Value == null) Value = (double)0;
                    prop.PropValue = Value;
                    ((MiviTro.Professional.vdObjects.vdXProperty)prop).TransformID = MiviTro.Professional.vdObjects.vdXProperty.TransformationType.Rotation;
                    break;

                case VdConstXPropType.VdXPLinear:
                    if (Value == null) Value = (double)0;
                    prop.PropValue = Value;
                    ((MiviTro.Professional.vdObjects.vdXProperty)prop).TransformID = MiviTro.Professional.vdObjects.vdXProperty.TransformationType.Size;
                    break;

				case VdConstXPropType.VdXPildInt32 :
				case VdConstXPropType.VdXPildInt64 :
					// A null Value becomes an int 0 for both integer kinds; a non-null Value is
					// stored exactly as passed, without conversion.
					if (Value==null) Value=0;
					prop.PropValue=Value;
					break;
				case VdConstXPropType.VdXPRealAngle :
					if (Value==null) Value=(double)0;
					prop.PropValue=Value;
					break;
				case VdConstXPropType.VdXPBinary :
					prop.PropValue=Variants.Variant2Bytes(Value);
					break;
				case VdConstXPropType.VdXPObj :
					// A string is parsed into a new handle, and a vdPrimary contributes its own
					// handle. If the wrapper behind a vdPrimary is not a vdPrimary, the method
					// returns true and leaves PropValue untouched. Any other input, including
					// null, stores an empty handle.
					if (Value is string)
					{
						MiviTro.Professional.vdObjects.vdHandle handle=new MiviTro.Professional.vdObjects.vdHandle((string)Value);
						prop.PropValue=handle;
					}
					else if (Value is VDrawI5.vdPrimary)
					{
						MiviTro.Professional.vdObjects.vdPrimary pr=((VDrawI5.vdPrimary)Value).WrapperObject as MiviTro.Professional.vdObjects.vdPrimary;
						if (pr==null) return true;
						prop.PropValue=pr.Handle;
					}
					else prop.PropValue=new MiviTro.Professional.vdObjects.vdHandle();
					break;
				case VdConstXPropType.VdXPPoint :
					if (Value==null) Value= Variants.GPoint2Variant(new gPoint());
					prop.PropValue=Variants.Variant2GPoint(Value);
					break;

				case VdConstXPropType.VdXPString :
					if (Value==null) Value="";
					prop.PropValue=Value;
					break;
				case VdConstXPropType.VdXPAbsPoint :
					if (Value==null) Value= Variants.GPoint2Variant(new gPoint());
					prop.PropValue=Variants.Variant2GPoint(Value);
					((MiviTro.Professional.vdObjects.vdXProperty)prop).TransformID=MiviTro.Professional.vdObjects.vdXProperty.TransformationType.Absolute;
					break;
				case VdConstXPropType.VdXPRelPoint :
					if (Value==null) Value= Variants.GPoint2Variant(new gPoint());
					prop.PropValue=Variants.Variant2GPoint(Value);
					((MiviTro.Professional.vdObjects.vdXProperty)prop).TransformID=MiviTro.Professional.vdObjects.vdXProperty.TransformationType.Relative;
					break;
                case VdConstXPropType.VdXPzPoint:
					if (Value==null) Value= Variants.GPoint2Variant(new gPoint());
					prop.PropValue=Variants.Variant2GPoint(Value);
					((MiviTro.Professional.vdObjects.vdXProperty)prop).TransformID=MiviTro.Professional.vdObjects.vdXProperty.TransformationType.Polar;
					break;
				// An unknown type returns false, which makes AddXProperty return null without
				// adding anything.
				default :
					return false;
			}
			return true;
		}

		/// <summary>
		/// The value is set before insertion, so a rejected type leaves the collection unchanged.
		/// </summary>
		public VDrawI5.vdXProperty AddXProperty(string Name,VdConstXPropType Type, object Value)
		{
			MiviTro.Professional.vdObjects.vdXProperty xp=new MiviTro.Professional.vdObjects.vdXProperty();
			xp.Name=Name;
			if (!setXpropValue(xp,Type,Value)) return null;
			Wrapper.AddItem(xp);
			return new cvdXproperty(xp);
		}

        /// <summary>
        /// Never returns null: a null result from the wrapped collection is replaced by an empty
        /// collection.
        /// </summary>
        public VDrawI5.vdXProperties GetFilterData(string Name)
        {
            MiviTro.Professional.vdCollections.vdXProperties xp = Wrapper.GetFilterData(Name);
            if (xp == null) xp = new MiviTro.Professional.vdCollections.vdXProperties();
            return new cvdXproperties(xp);
        }

		public VDrawI5.vdXProperty FindName(string Name)
		{
			MiviTro.Professional.vdObjects.vdXProperty xp=Wrapper.FindName(Name);
			if (xp==null) return null;
			return new cvdXproperty(xp);
		}


		/// <summary>
		/// Takes a snapshot. The array is sized by Count, which honours the ignore flag, and is
		/// filled with new wrappers for the visible items, so later changes to the collection do
		/// not affect an enumerator already obtained.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			int i=0;
			Array a=Array.CreateInstance(typeof(object),Count);

			foreach(MiviTro.Professional.vdObjects.vdXProperty Obj in Wrapper)
			{
				if (!IgnoreDeleted || !Obj.Deleted)
				{
					object xobj =new cvdXproperty(Obj);
					a.SetValue(xobj,i);
					i++;
				}
			}
			return a.GetEnumerator();
		}

		#endregion
	}
}
