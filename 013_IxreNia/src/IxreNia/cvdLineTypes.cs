/*
 * Exposes a document's line-type table to COM by wrapping the library collection held in mObj and
 * returning each line type as a new cvdLineType. Indexing and counting follow the static
 * cvdDocument.mIgnoreDeleted flag and skip deleted line types when it is set.
 */
using System;

using System.Runtime.InteropServices;
namespace IxreNia
{ 
    using MiviTro.Professional.Primitives;
using MiviTro.Professional.vdObjects;    
    using VDrawI5;
    [ComVisible(true),ClassInterface(ClassInterfaceType.None),ComDefaultInterface(typeof(vdLineTypes))]
    [Guid("F7D458AB-75A1-4dfb-8223-6FED78062C1B")] 
    public class cvdLineTypes : cvdObject, vdLineTypes
    {
        internal MiviTro.Professional.vdCollections.vdLineTypes Wrapper
        {
            get { return this.mObj as MiviTro.Professional.vdCollections.vdLineTypes; }
        }
        internal cvdLineTypes(MiviTro.Professional.vdCollections.vdLineTypes wrapObj)
        {
            this.mObj = wrapObj;
        }
        #region vdLineTypes Members
        private bool IgnoreDeleted
        {
            get
            {
                return cvdDocument.mIgnoreDeleted;
            }
        }
        public vdLineType this[int Index]
        {
            get 
            {
                // With deleted entries hidden, Index counts only live line types: for A, B
                // (deleted), C, index 1 returns C. If no live entry has that position, the loop
                // ends and the raw collection index below is used.
                if(IgnoreDeleted)
                {
                    int tmp = 0;
                    foreach(MiviTro.Professional.vdPrimaries.vdLineType tmpEntity in Wrapper)
                        if (!tmpEntity.Deleted)
                        {
                            if (tmp == Index)
                                return new cvdLineType(tmpEntity);
                            tmp++;
                        }
                }
                return new cvdLineType(Wrapper[Index]);                
            }
        }
        public int Count
        {
            get
            {
                if (IgnoreDeleted)
                {
                    int tmp = 0;
                    // Full pass over the table counting only entries not marked deleted.
                    foreach (MiviTro.Professional.vdPrimaries.vdLineType tmpEntity in Wrapper)
                        if (!tmpEntity.Deleted)
                            tmp++;                        
                    return tmp;
                }
                return Wrapper.Count;
            }
        }
        public vdLineType Add(string LineTypeName)
        {
            // Each call returns a new wrapper, so repeated lookups of the same line type give
            // distinct COM objects.
            return new cvdLineType(Wrapper.Add(LineTypeName));
        }
        public vdLineType FindName(string LineTypeName)
        {
            MiviTro.Professional.vdPrimaries.vdLineType tmp = Wrapper.FindName(LineTypeName);
            // Returns null when the library lookup yields nothing, rather than a wrapper around
            // null.
            if (tmp == null)
                return null;
            return new cvdLineType(tmp);
        }
        #endregion
    }
}
