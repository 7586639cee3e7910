/*
 * Exposes a block insert entity to COM clients by holding the library insert object and forwarding
 * each property and method to it. Points and vectors cross the boundary as variants, which the
 * Variants helpers convert in both directions. Attributes are returned as new cvdAttrib wrappers
 * built on each request, whether through the indexer, the interface accessor or enumeration.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using MiviTro.Geometry;
using MiviTro.Professional.ActionUtilities;
using MiviTro.Serialize;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.ComponentModel;
using MiviTro.Professional.Interop;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdCollections;
using MiviTro.Actions;

namespace IxreNia
{
    /// <summary>
    ///This is the Com wrapper class for the actual vdInsert entity.vdInsert is used
    /// to define an instance of a vdBlock.	
    /// </summary>
    [Guid("E440ED37-0F36-48cb-BBA9-E3045800DDDC")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(VDrawI5.vdInsert))]
    public class cvdInsert : cvdFigure, VDrawI5.vdInsert ,IEnumerable
    {

        /// <summary>
        /// Typed view of the stored object; the cast relies on the constructor having set mObj to
        /// an insert.
        /// </summary>
        internal MiviTro.Professional.vdFigures.vdInsert Wrapper
        {
            get
            {
                return (MiviTro.Professional.vdFigures.vdInsert)mObj;
            }

        }

        internal cvdInsert(MiviTro.Professional.vdFigures.vdInsert wrapObj)
        {
            this.mObj = wrapObj;
        }
    

        public override object ExtrusionVector
        {
            get
            {
                return Variants.GPoint2Variant(Wrapper.ExtrusionVector);
            }
            set
            {
                Wrapper.ExtrusionVector = new Vector(Variants.Variant2GPoint(value));
            }
        }


        /// <summary>
        /// Each read builds a new cvdAttrib around the attribute at Index, so two reads of one
        /// index give two distinct wrapper objects.
        /// </summary>
        public VDrawI5.vdAttrib this[int Index]
        {
            get { return new cvdAttrib(Wrapper.Attributes[Index]); }
        }

	    public object InsertionPoint {get {return Variants.GPoint2Variant(Wrapper.InsertionPoint);} set {Wrapper.InsertionPoint=Variants.Variant2GPoint(value);}} 
	    public double Xscale {get {return Wrapper.Xscale;} set {Wrapper.Xscale=value;}} 
	    public double Yscale {get {return Wrapper.Yscale;} set {Wrapper.Yscale=value;}} 
	    public double Rotation {get {return Wrapper.Rotation;} set {Wrapper.Rotation=value;}} 
	    /// <summary>
	    /// The getter gives an empty string when no block is attached. The setter looks the name up
	    /// in the document's block table and keeps the current block when nothing matches, without
	    /// reporting it.
	    /// </summary>
	    public string BlockName {get {if(Wrapper.Block==null) return "";else return Wrapper.Block.Name;} set {vdBlock bl=Wrapper.Document.Blocks.FindName(value); if(bl!=null) Wrapper.Block= bl;}}
        public int Count { get { return Wrapper.Attributes.Count; } }
	    public int GetNumOfAttributes() { return Wrapper.Attributes.Count;}
	    public bool SetAttribValue(string TagString, string ValueString) {return Wrapper.SetAttribValue(TagString,ValueString);}
	    /// <summary>
	    /// An index that yields no attribute returns an empty string rather than null.
	    /// </summary>
	    public string GetAttribTagItem(short Index) {MiviTro.Professional.vdFigures.vdAttrib  att=Wrapper.Attributes[Index];if(att==null) return ""; else return att.TagString;}
	    public string GetAttribValue(string TagString){MiviTro.Professional.vdFigures.vdAttrib  att=Wrapper.Attributes.FindTagName(TagString);if(att==null) return ""; else return att.ValueString;}
	    public double Zscale {get {return Wrapper.Zscale;} set {Wrapper.Zscale=value;}} 
        public VDrawI5.vdmatrix TransformMatrix { get { return new cvdmatrix(Wrapper.ECSMatrix); } }

        public IEnumerator GetEnumerator()
        {
            int i = 0;
            // The array is sized from the attribute count and filled once, so the enumerator is a
            // snapshot that does not see attributes added or removed later.
            Array arr = Array.CreateInstance(typeof(object), Wrapper.Attributes.Count);

            object retObj;
            foreach (MiviTro.Professional.vdFigures.vdAttrib item in Wrapper.Attributes)
            {
                retObj =new cvdAttrib(item);
                arr.SetValue(retObj, i); i++;
            }
            return arr.GetEnumerator();
        }


        /// <summary>
        /// The explicit interface accessor goes through the indexer, so it also builds a new
        /// wrapper on every call.
        /// </summary>
        VDrawI5.vdAttrib VDrawI5.vdInsert.get_Attribute(int i)
        {
            return this[i];
        }


    }
}
