/*
 * Wraps a library primary object (block, dimstyle, layer, layout, text style or figure) as a
 * COM-visible object that implements the vdPrimary interface. Two Create overloads act as
 * factories. One builds a new library object from a type name. The other chooses a wrapper class
 * from the runtime type of an existing object and hands figures to cvdFigure.Create. Every member
 * forwards to the wrapped object through Wrapper, which casts the inherited mObj, so mObj must
 * hold a vdPrimary before any member is used.
 */
using System;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdCollections;
using System.Runtime.InteropServices;
using MiviTro.Professional.vdFigures;
using MiviTro.Geometry;
using MiviTro.Serialize;

namespace IxreNia
{
    [Guid("3CDA66C1-9977-45d8-90BF-604063F902B1"), ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(VDrawI5.vdPrimary))]
    public abstract class cvdPrimary : IxreNia.cvdObject, VDrawI5.vdPrimary
    {
        internal cvdPrimary()
        {
        }
        internal cvdPrimary(MiviTro.Professional.vdObjects.vdPrimary wrapObj)
        {
            mObj = wrapObj;
        }
        internal MiviTro.Professional.vdObjects.vdPrimary Wrapper
        {
            get { return (MiviTro.Professional.vdObjects.vdPrimary)mObj; }
        }
        #region vdPrimary Members
        public static cvdPrimary Create(string primarytype)
        {
            // ToLower makes the match case-insensitive, so "VDLayer" finds the layer case. A null
            // name throws, and an unknown name returns null.
            switch (primarytype.ToLower())
            {
                case "vdblock":
                    return new IxreNia.cvdBlock(new vdBlock());
                case "vddimstyle":
                    return new IxreNia.cvdDimstyle(new vdDimstyle());
                case "vdlayer":
                    return new IxreNia.cvdLayer(new vdLayer());
                case "vdlayout":
                    return new IxreNia.cvdLayout(new vdLayout());
                case "vdtextstyle":
                    return new IxreNia.cvdTextstyle(new vdTextstyle());
                default:
                    break;
            }
            return null;
        }
        public static VDrawI5.vdPrimary Create(MiviTro.Professional.vdObjects.vdPrimary wrapObj)
        {
            if (wrapObj == null)
                return null;
            // Figures are tested with "is", so subclasses match. The switch below matches exact
            // type names only, so a subclass of, say, vdLayer falls to default and returns null.
            if (wrapObj is MiviTro.Professional.vdPrimaries.vdFigure)
                return IxreNia.cvdFigure.Create((wrapObj as vdFigure)) as VDrawI5.vdPrimary;
            switch (wrapObj.GetType().Name)
            {
                case "vdBlock":
                    return new cvdBlock((vdBlock)wrapObj);
                case "vdDimstyle":
                    return new cvdDimstyle((vdDimstyle)wrapObj);
                case "vdLayer":
                    return new cvdLayer((vdLayer)wrapObj);
                case "vdLayout":
                    return new cvdLayout((vdLayout)wrapObj);
                case "vdTextstyle":
                    return new cvdTextstyle((vdTextstyle)wrapObj);
                default:
                    break;
            }
            return null;
        }

        public string Label
        {
            get
            {
                return Wrapper.Label;
            }
            set
            {
                Wrapper.Label = value;
            }
        }

        public string Type
        {
            get
            {
                // Proxy figures keep their type name's casing, while every other type is
                // upper-cased: vdLayer gives "VDLAYER".
                if (Wrapper is MiviTro.Serialize.IvdProxyFigure)
                    return Wrapper.GetType().Name;
                return Wrapper.GetType().Name.ToUpper();
            }
        }

        public int ID
        {
            get
            {
                return objectptr;
            }
        }

        public string Handle
        {
            get { return Wrapper.Handle.ToStringValue(); }
            // The string is parsed into the existing handle object, which is then passed to
            // ModifyHandle along with the owning document.
            set { Wrapper.Handle.SetValueFromString(value); Wrapper.ModifyHandle(Wrapper.Handle, Wrapper.Document); }
        }

        public void Update()
        {
            Wrapper.Update();
        }
        public void Erase()
        {
            // This has the same effect as setting Deleted to true.
            Wrapper.Deleted = true;
        }

        public VDrawI5.vdPrimary Copy()
        {
            // The clone goes into the same document and is wrapped by the type-based Create, so
            // Copy returns null for types that overload does not recognise.
            return cvdPrimary.Create(Wrapper.Clone(Wrapper.Document));
        }

        public VDrawI5.vdXProperties XProperties
        {
            get
            {
                // Each read builds a new wrapper around the same XProperties.
                return new IxreNia.cvdXproperties(Wrapper.XProperties);
            }
        }
        public bool Deleted
        {
            get { return Wrapper.Deleted; }
            set { Wrapper.Deleted = value; }
        }
        #endregion
        public virtual object GetDefaultInterface()
        {
            // This returns a new wrapper chosen by runtime type, not this instance.
            return IxreNia.cvdPrimary.Create(Wrapper);
        }
    }
}
