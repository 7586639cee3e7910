/*
 * Exposes a vdFilterObject to COM clients through the vdFilterObject interface. The string-list
 * properties convert between the filter's string collections and COM variant arrays with Variants,
 * while the scalar properties pass straight through. All state lives in the wrapped object; this
 * class holds none of its own beyond the reference.
 */
using System;
using System.Collections.Generic;

using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdFigures;
using MiviTro.Geometry;

using System.Runtime.InteropServices;
using VDrawI5;
namespace IxreNia
{
    [Guid("98CCC316-FD57-40e9-ABAB-B601EF877DB9")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(VDrawI5.vdFilterObject))]
    [ComVisible(true)]
    public class cvdFilterObject:VDrawI5.vdObject, VDrawI5.vdFilterObject
    {
        /// <summary>
        /// Set by the constructor; every member reads and writes through it, so a null here makes
        /// every member throw.
        /// </summary>
        protected MiviTro.Professional.vdObjects.vdFilterObject mObj;

        internal MiviTro.Professional.vdObjects.vdFilterObject Wrapper
        {
            get { return mObj; }
        }

        /// <summary>
        /// Internal, so COM clients cannot create one themselves; they only receive wrappers built
        /// inside this assembly.
        /// </summary>
        internal cvdFilterObject(MiviTro.Professional.vdObjects.vdFilterObject wrapObj)
        {
            mObj = wrapObj;
        }

        /// <summary>
        /// Hands the wrapped filter object itself to COM callers.
        /// </summary>
        public object WrapperObject
        {
            get { return this.Wrapper; }
        }

        public int objectptr
        {
            // Gives the wrapped object's COM IUnknown pointer narrowed to a 32-bit int.
            get { return System.Runtime.InteropServices.Marshal.GetIUnknownForObject(Wrapper).ToInt32(); }
        }


        #region vdFilterObject
        /// <summary>
        /// The getter copies the layout names into a variant array. The setter replaces rather than
        /// merges: the list is emptied first and then filled from the converted variant, so setting
        /// {"A","B"} on a list holding {"C"} leaves {"A","B"}.
        /// </summary>
        public object LayOuts
        {
            get
            {
                return Variants.StringsArray2Variant(Wrapper.LayOuts);
            }
            set
            {
                Wrapper.LayOuts.RemoveAll();
                Wrapper.LayOuts.AddRange(Variants.Variant2StringsArray(value));
            }
        }

        /// <summary>
        /// Same replace-on-set pattern as LayOuts, repeated for each string-list property down to
        /// XProperties.
        /// </summary>
        public object Layers
        {
            get
            {
                return Variants.StringsArray2Variant(Wrapper.Layers);
            }
            set
            {
                Wrapper.Layers.RemoveAll();
                Wrapper.Layers.AddRange(Variants.Variant2StringsArray(value));
            }
        }

        public object Types
        {
            get
            {
                return Variants.StringsArray2Variant(Wrapper.Types);
            }
            set
            {
                Wrapper.Types.RemoveAll();
                Wrapper.Types.AddRange(Variants.Variant2StringsArray(value));
            }
        }

        public object Labels
        {
            get
            {
                return Variants.StringsArray2Variant(Wrapper.Labels);
            }
            set
            {
                Wrapper.Labels.RemoveAll();
                Wrapper.Labels.AddRange(Variants.Variant2StringsArray(value));
            }
        }

        public object PenStyles
        {
            get
            {
                return Variants.StringsArray2Variant(Wrapper.PenStyles);
            }
            set
            {
                Wrapper.PenStyles.RemoveAll();
                Wrapper.PenStyles.AddRange(Variants.Variant2StringsArray(value));
            }
        }

        public object TextStyles
        {
            get
            {
                return Variants.StringsArray2Variant(Wrapper.TextStyles);
            }
            set
            {
                Wrapper.TextStyles.RemoveAll();
                Wrapper.TextStyles.AddRange(Variants.Variant2StringsArray(value));
            }
        }

        public object DimStyles
        {
            get
            {
                return Variants.StringsArray2Variant(Wrapper.DimStyles);
            }
            set
            {
                Wrapper.DimStyles.RemoveAll();
                Wrapper.DimStyles.AddRange(Variants.Variant2StringsArray(value));
            }
        }

        public object Blocks
        {
            get
            {
                return Variants.StringsArray2Variant(Wrapper.Blocks);
            }
            set
            {
                Wrapper.Blocks.RemoveAll();
                Wrapper.Blocks.AddRange(Variants.Variant2StringsArray(value));
            }
        }

        public object PenColors
        {
            get
            {
                return Variants.StringsArray2Variant(Wrapper.PenColors);
            }
            set
            {
                Wrapper.PenColors.RemoveAll();
                Wrapper.PenColors.AddRange(Variants.Variant2StringsArray(value));
            }
        }

        public object XProperties
        {
            get
            {
                return Variants.StringsArray2Variant(Wrapper.XProperties);
            }
            set
            {
                Wrapper.XProperties.RemoveAll();
                Wrapper.XProperties.AddRange(Variants.Variant2StringsArray(value));
            }
        }

        
        /// <summary>
        /// Passed straight through to the wrapped filter, with no conversion.
        /// </summary>
        public bool NestedObjects
        {
            get
            {
                return Wrapper.NestedObjects;
            }
            set
            {
                Wrapper.NestedObjects = value;
            }
        }

        /// <summary>
        /// short, as the COM interface declares it, passed through unchanged.
        /// </summary>
        public short Visible
        {
            get
            {
                return Wrapper.Visible;
            }
            set
            {
                Wrapper.Visible = value;
            }
        }

        public string ObjectType
        {
            // Uses the runtime class name of the wrapped object in upper case, for example
            // VDFILTEROBJECT for a plain vdFilterObject; a subclass would report its own name.
            get { return this.Wrapper.GetType().Name.ToUpper(); }
        }

        #endregion
    }

}
