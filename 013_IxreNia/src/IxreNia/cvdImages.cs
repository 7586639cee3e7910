/*
 * Exposes a document's image-definition collection to COM callers. Each lookup returns a new
 * cvdImageDef wrapper around the stored item. The static cvdDocument.mIgnoreDeleted switch decides
 * whether Count and the indexer skip items marked Deleted, so both follow the same numbering.
 */
using System;
using System.Runtime.InteropServices;
using MiviTro.Professional.PrimaryObjects ;
using MiviTro.Serialize;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdCollections;
using MiviTro.Geometry;
using MiviTro.Professional.Exceptions;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdPrimaries;

namespace IxreNia 
{
    [Guid("16A85C82-EFD1-4634-A314-749DEFECCFC3")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(VDrawI5.vdImages))]
    [ComVisible(true)]
    public class cvdImages : cvdObject, VDrawI5.vdImages 
    {
        internal MiviTro.Professional.vdCollections.vdImages Wrapper
        {
            get { return (MiviTro.Professional.vdCollections.vdImages)this.mObj; }
        }
        internal cvdImages(MiviTro.Professional.vdCollections.vdImages wrapObj)
        {
            this.mObj = wrapObj;
        }

        #region vdImages Interface Implementation.
        
        /// <summary>
        /// With deleted items ignored, Index counts only live items. For example, with items [A,
        /// deleted B, C], Index 1 returns C.
        /// </summary>
        public VDrawI5.vdImageDef this[int Index]
        {
            get 
            {
                if (this.IgnoreDeleted) 
                {
                    int i = 0;
                    foreach (vdImageDef  item in this.Wrapper )
                    {
                        if (!item.Deleted)
                        {
                            if (i == Index) return new cvdImageDef(item);
                            i++;
                        }
                    }
                }
                // If deleted items are not ignored, or no live item matches the index, the raw
                // collection index is used.
                return new cvdImageDef(this.Wrapper[Index]);
            }
        }

        /// <summary>
        /// Counts live items by walking the whole collection when deleted items are ignored.
        /// Otherwise it returns the raw count, which includes deleted items.
        /// </summary>
        public int Count
        {
            get 
            {
                if (this.IgnoreDeleted)
                {
                    int i = 0;
                    foreach (vdImageDef item in this.Wrapper)
                    {
                        if (!item.Deleted)
                            i++;
                    }
                    return i;
                }
                return this.Wrapper.Count;
            }
        }
        /// <summary>
        /// Reads a static flag that is shared across every wrapper, so changing it affects all
        /// collections at once.
        /// </summary>
        private bool IgnoreDeleted { get { return cvdDocument.mIgnoreDeleted; } }

       
        /// <summary>
        /// Returns null when the wrapped Add returns null, and a new wrapper otherwise.
        /// </summary>
        public VDrawI5.vdImageDef Add(string ImageFileName)
        {
            MiviTro.Professional.vdPrimaries.vdImageDef retVal = ((MiviTro.Professional.vdCollections.vdImages)this.Wrapper).Add(ImageFileName);
            if (retVal == null) return null;

            return new cvdImageDef(retVal);
        }
        public int Purge()
        {
            return ((MiviTro.Professional.vdCollections.vdImages)this.Wrapper).Purge();
        }
        /// <summary>
        /// Matches on the full path through FindFullPathName, so a bare file name without its path
        /// is looked up as given.
        /// </summary>
        public VDrawI5.vdImageDef FindName(string ImageFileName)
        {
            MiviTro.Professional.vdPrimaries.vdImageDef retVal = ((MiviTro.Professional.vdCollections.vdImages)this.Wrapper).FindFullPathName(ImageFileName);
            if (retVal == null) return null;
            return new cvdImageDef(retVal);
        }

        #endregion
    }
}
