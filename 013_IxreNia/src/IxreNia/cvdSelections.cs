/*
 * Exposes a document's collection of named selections to COM callers through the
 * VDrawI5.vdSelections interface, keeping the underlying collection in the inherited mObj field
 * and reading it back through Wrapper. Every member that returns a selection wraps the underlying
 * object in a new cvdSelection, and members that accept one unwrap it by casting back to
 * cvdSelection. Filters are built from COM variants and then applied to a selection newly added to
 * the document.
 */
namespace IxreNia

{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;

    using VDrawI5;
    using MiviTro.Professional.vdCollections;
    using MiviTro.Professional.vdObjects;

	[ClassInterface(ClassInterfaceType.None),
     Guid("D0969380-9971-45ee-BCD9-F629A551D640"),
     ComDefaultInterface(typeof(VDrawI5.vdSelections)),
     ComVisible(true)]
	public class cvdSelections :
        cvdObject,
        VDrawI5.vdSelections,
        IEnumerable
	{

        internal new MiviTro.Professional.vdCollections.vdSelections Wrapper
        {
            get { return (MiviTro.Professional.vdCollections.vdSelections)this.mObj; }
        }
		
        internal cvdSelections(MiviTro.Professional.vdCollections.vdSelections wrapObj)
        {
            this.mObj = wrapObj;
        }

        public VDrawI5.vdSelection this[int Index]
        {
            // Each read builds a new cvdSelection, so two reads of the same index return distinct
            // wrapper objects over the same selection.
            get { return new cvdSelection(this.Wrapper[Index]); }
        }
		
        public int Count
        {
            get { return Wrapper.Count; }
        }

        public VDrawI5.vdSelection Add(string Name)
        {
            return new cvdSelection(Wrapper.Add(Name));
        }

        public VDrawI5.vdSelection FindName(string Name)
        {
            MiviTro.Professional.vdCollections.vdSelection selection = Wrapper.FindName(Name);

            // A name that is not found yields null rather than a wrapper around null.
            if (selection == null)
                return null;

            return new cvdSelection(selection);
        }

        public bool AddItem(VDrawI5.vdSelection Object)
        {
            // The argument must be a cvdSelection, because any other implementation of the
            // interface fails the cast. The result of AddItem is not inspected, so true is
            // returned regardless.
            Wrapper.AddItem(((cvdSelection)Object).Wrapper);
            return true;
        }

        public bool RemoveItem(VDrawI5.vdSelection Object)
        {
            return Wrapper.RemoveItem(((cvdSelection)Object).Wrapper);
        }

        public void FreeAll()
        {
            // Each selection's contents are emptied before the collection itself is cleared,
            // because after the clear they can no longer be reached through this collection.
            foreach (MiviTro.Professional.vdCollections.vdSelection s in this.Wrapper)
                s.RemoveAll();
            this.Wrapper.RemoveAll();
        }

        public VDrawI5.vdSelection FilterSelect(string Name, VDrawI5.vdFilterObject filter)
        {
            // The new selection is added to the document's Selections collection, reached through
            // Wrapper.Document, and is then filled by the filter.
            MiviTro.Professional.vdCollections.vdSelection slct = this.Wrapper.Document.Selections.Add(Name);
            slct.FilterSelect(((cvdFilterObject)filter).Wrapper);
            return new cvdSelection(slct);
        }

        public VDrawI5.vdFilterObject CreateFilter(object Types, object Layers)
        {
            MiviTro.Professional.vdObjects.vdFilterObject filter = new MiviTro.Professional.vdObjects.vdFilterObject();
            // Types and Layers are COM variants that are converted to string arrays. The resulting
            // filter is returned unattached to any selection.
            filter.Types.AddRange(Variants.Variant2StringsArray(Types));
            filter.Layers.AddRange(Variants.Variant2StringsArray(Layers));
            return new cvdFilterObject(filter);
        }

        public IEnumerator GetEnumerator()
        {
            int i = 0;
            // This is a snapshot sized to Count and filled with fresh wrappers, so the enumeration
            // reflects the collection as it stood when the call was made.
            Array arr = Array.CreateInstance(typeof(object), this.Wrapper.Count);
            foreach (MiviTro.Professional.vdCollections.vdSelection slc in this.Wrapper)
            {
                object o= new cvdSelection(slc);
                arr.SetValue(o, i);
                ++i;
            }
            return arr.GetEnumerator();
        }
    }//Class end

} //Namespace end
