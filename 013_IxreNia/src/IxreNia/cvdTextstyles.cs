/*
 * Presents a text-style collection to COM as vdTextstyles, wrapping each style in a new
 * cvdTextstyle on every access. Navigation goes through the collection's ListPosition cursor:
 * Start or Last place it, Next and Previous move it, and SetPosition jumps it to a given style, so
 * the position carries over between calls. When the static cvdDocument.mIgnoreDeleted switch is
 * on, navigation, indexing, Count and enumeration all skip styles marked Deleted; otherwise they
 * see the raw list.
 */
using System;
using System.Collections.Generic;

using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdObjects;

using System.Runtime.InteropServices;

using VDrawI5;

namespace IxreNia
{
    [Guid("E9A64E7C-DF7B-4202-99A5-A7CFF3E4F687")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(VDrawI5.vdTextstyles))]
    [ComVisible(true)]
    public class cvdTextstyles : cvdObject, VDrawI5.vdTextstyles, System.Collections.IEnumerable
    {
        /// <summary>
        /// Hides the base Wrapper with a typed view of the same mObj; the cast throws if mObj holds
        /// anything else.
        /// </summary>
        internal new MiviTro.Professional.vdCollections.vdTextstyles Wrapper
        {
            get
            {
                return (MiviTro.Professional.vdCollections.vdTextstyles)mObj;
            }
        }
        internal cvdTextstyles(MiviTro.Professional.vdCollections.vdTextstyles wrapObj)
        {
            this.mObj = wrapObj;
        }

        /// <summary>
        /// Read on every call, so flipping the static switch changes results at once.
        /// </summary>
        private bool IgnoreDeleted
        {
            get { return cvdDocument.mIgnoreDeleted; }
        }

        #region constant collections

        public VDrawI5.vdTextstyle Start
        {
            get
            {
                object obj = this.Wrapper.ListPosition.Start();
                // Skips forward past deleted styles, moving the cursor with them; if every
                // remaining style is deleted the cursor runs off the end and null is returned.
                if (IgnoreDeleted)
                {
                    MiviTro.Professional.vdPrimaries.vdTextstyle tmptx = obj as MiviTro.Professional.vdPrimaries.vdTextstyle;
                    while (tmptx != null && tmptx.Deleted)
                    {
                        tmptx = this.Wrapper.ListPosition.Next() as MiviTro.Professional.vdPrimaries.vdTextstyle;
                    }
                    obj = tmptx;
                }

                if (obj == null) return null;
                return new cvdTextstyle(obj as MiviTro.Professional.vdPrimaries.vdTextstyle);
            }
        }

        public VDrawI5.vdTextstyle Last
        {
            get
            {
                object obj = this.Wrapper.ListPosition.Last();
                if (IgnoreDeleted)
                {
                    MiviTro.Professional.vdPrimaries.vdTextstyle tmptx = obj as MiviTro.Professional.vdPrimaries.vdTextstyle;
                    while (tmptx != null && tmptx.Deleted)
                    {
                        // Last skips backward, the direction it already faces.
                        tmptx = this.Wrapper.ListPosition.Previous() as MiviTro.Professional.vdPrimaries.vdTextstyle;
                    }
                    obj = tmptx;
                }
                if (obj == null) return null;
                return new cvdTextstyle(obj as MiviTro.Professional.vdPrimaries.vdTextstyle);
            }
        }

        public VDrawI5.vdTextstyle Next
        {
            get
            {
                object obj = this.Wrapper.ListPosition.Next();
                if (IgnoreDeleted)
                {
                    MiviTro.Professional.vdPrimaries.vdTextstyle tmptx = obj as MiviTro.Professional.vdPrimaries.vdTextstyle;
                    while (tmptx != null && tmptx.Deleted)
                    {
                        // Next keeps moving forward while it meets deleted styles.
                        tmptx = this.Wrapper.ListPosition.Next() as MiviTro.Professional.vdPrimaries.vdTextstyle;
                    }
                    obj = tmptx;
                }
                if (obj == null) return null;
                return new cvdTextstyle(obj as MiviTro.Professional.vdPrimaries.vdTextstyle);
            }
        }

        public VDrawI5.vdTextstyle Previous
        {
            get
            {
                object obj = this.Wrapper.ListPosition.Previous();
                if (IgnoreDeleted)
                {
                    MiviTro.Professional.vdPrimaries.vdTextstyle tmptx = obj as MiviTro.Professional.vdPrimaries.vdTextstyle;
                    while (tmptx != null && tmptx.Deleted)
                    {
                        // Previous keeps moving backward while it meets deleted styles.
                        tmptx = this.Wrapper.ListPosition.Previous() as MiviTro.Professional.vdPrimaries.vdTextstyle;
                    }
                    obj = tmptx;
                }
                if (obj == null) return null;
                return new cvdTextstyle(obj as MiviTro.Professional.vdPrimaries.vdTextstyle);
            }
        }

        public bool SetPosition(VDrawI5.vdTextstyle entity)
        {
            // The argument must be a cvdTextstyle; any other implementation makes the as-cast null
            // and reading its Wrapper throws NullReferenceException.
            return this.Wrapper.ListPosition.SetPosition((entity as cvdTextstyle).Wrapper);
        }
        #endregion

        #region vdCorrection

        public VDrawI5.vdTextstyle this[int Index]
        {
            get
            {
                // Index counts only non-deleted styles: for [A, B deleted, C], index 1 gives C. An
                // index past the last non-deleted style falls through to the raw lookup below,
                // which uses unfiltered positions.
                if (IgnoreDeleted)
                {
                    int counter = 0;
                    foreach (MiviTro.Professional.vdPrimaries.vdTextstyle obj in this.Wrapper)
                    {
                        if (obj.Deleted) continue;
                        if (counter == Index) return new cvdTextstyle(obj);
                        counter++;
                    }
                }
                return new cvdTextstyle(this.Wrapper[Index]);
            }
        }
        public int Count
        {
            get
            {
                // Walks the whole list on each call, so the cost grows with the collection size.
                if (IgnoreDeleted)
                {
                    int counter = 0;
                    foreach (MiviTro.Professional.vdPrimaries.vdTextstyle obj in this.Wrapper)
                    {
                        if (obj.Deleted) continue;
                        counter++;
                    }
                    return counter;
                }
                else
                    return this.Wrapper.Count;
            }
        }
        #endregion vdCorrection

        #region Methods

        public VDrawI5.vdTextstyle Add(string Name)
        {
            // Creation is left to the collection's Add; its result is wrapped as it is.
            return new cvdTextstyle(this.Wrapper.Add(Name));
        }

        public VDrawI5.vdTextstyle FindName(string Name)
        {
            MiviTro.Professional.vdPrimaries.vdTextstyle tx = this.Wrapper.FindName(Name);
            // Returns null rather than an empty wrapper when no style has that name.
            if (tx == null) return null;
            return new cvdTextstyle(tx);
        }

        public bool AddItem(VDrawI5.vdTextstyle Object)
        {
            // Reports true whatever AddItem did; as with SetPosition, only cvdTextstyle arguments
            // work.
            this.Wrapper.AddItem((Object as cvdTextstyle).Wrapper);
            return true;
        }

        public bool RemoveItem(VDrawI5.vdTextstyle Object)
        {
            // Passes back the collection's own result.
            return this.Wrapper.RemoveItem((Object as cvdTextstyle).Wrapper);
        }
        #endregion Methods

        #region IEnumerable Members
        public System.Collections.IEnumerator GetEnumerator()
        {
            int itemCounter = 0;
            // Takes a snapshot: the array is sized by Count, so with IgnoreDeleted on it holds
            // only non-deleted styles, and later changes to the collection do not affect an
            // enumeration already under way.
            Array enumList = Array.CreateInstance(typeof(System.Object), this.Count);
            System.Object tmp;
            foreach (MiviTro.Professional.vdPrimaries.vdTextstyle match in this.Wrapper)
            {
                // This deleted test must match the one in Count, or the array size and the number
                // of items written disagree.
                if (IgnoreDeleted && (match).Deleted) continue;
                tmp = new cvdTextstyle(match);
                enumList.SetValue(tmp, itemCounter);
                itemCounter++;
            }
            return (enumList.GetEnumerator());
        }
        #endregion IEnumerable Members
    }
}
