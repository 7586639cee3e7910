/*
 * Exposes a wrapped raster image entity to COM callers. It adds the image definition, display
 * mode, scale and clip boundary to what the cvdRect base provides. The image file is chosen by
 * finding an existing definition in the owning document's Images collection, never by loading a
 * file here.
 */
using System;
using System.Runtime.InteropServices;
using MiviTro.Geometry ;
using MiviTro.Professional.vdFigures ;
using MiviTro.Professional.PrimaryObjects;
using MiviTro.Professional.vdPrimaries;

namespace IxreNia 
{
    [ComVisible(true)]
    [Guid("3A86ED36-2E9A-45b7-A9F2-CDEE58C72E51")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(VDrawI5.vdImage))]
    public class cvdImage : cvdRect , VDrawI5.vdImage
    {
        internal MiviTro.Professional.vdFigures.vdImage Wrapper
        {
            get { return (MiviTro.Professional.vdFigures.vdImage)this.mObj; }
        }
        internal cvdImage(MiviTro.Professional.vdFigures.vdImage wrapObj)
        {
            this.mObj = wrapObj;
        }


        #region vdImage Interface Implementation.
        /// <summary>
        /// Goes through base.Wrapper, the rectangle's typed wrapper, because this class's own
        /// Wrapper hides it.
        /// </summary>
        public override object ExtrusionVector
        {
            get
            {
                return Variants.GPoint2Variant(base.Wrapper.ExtrusionVector);
            }
            set
            {
                base.Wrapper.ExtrusionVector = new MiviTro.Geometry.Vector(Variants.Variant2GPoint(value));
            }
        }
        public string ImageFileName
        {
            get
            {
                // Without an image definition, an empty string is returned instead of throwing.
                if(this.Wrapper.ImageDefinition == null )
                    return "";

                return Wrapper.ImageDefinition.FileName ;
            }
            set 
            {
                // Only a full path already registered in the document's Images collection is
                // accepted. An unknown path leaves the current definition unchanged, with no
                // error.
                MiviTro.Professional.vdPrimaries.vdImageDef res = this.Wrapper .Document .Images .FindFullPathName(value );
                if (res != null)
                    this.Wrapper.ImageDefinition = res;
            }
        }
        /// <summary>
        /// Converts between the COM and wrapped image enums by their numeric values.
        /// </summary>
        public VDrawI5.VdConstImg Display
        {
            
            get
            {
                return (VDrawI5.VdConstImg)this.Wrapper .Display ;
            }
            set 
            {
                this.Wrapper.Display = (MiviTro.Professional.Constants.VdConstImg)value;
            }
        }
        public double ImageScale
        {
            get
            {
                return this.Wrapper.ImageScale ;
            }
            set 
            {
                this.Wrapper .ImageScale = value;
            }
        }
        /// <summary>
        /// Converts between a COM variant and the wrapped point list on each get and set.
        /// </summary>
        public object ClipBoundary
        {
            get 
            {
                return Variants.GPoints2Variant(this.Wrapper.ClipBoundary);
            }
            set 
            {
                this.Wrapper.ClipBoundary = Variants.Variant2GPoints(value);
                
            }
        }
        #endregion

    }
}
