/*
 * An observable collection that tracks whether it or any of its items has changed since it was
 * last marked clean. Any change to the list sets a dirty flag through a CollectionChanged handler,
 * and items that implement ITrackStatus are asked in turn. A request Guid is passed down to every
 * nested object, so each one is evaluated once per request and cycles stop. Custom serialization
 * writes the fields of the base type, and the handler is attached again after deserialization.
 * MoveUp and MoveDown shift items by swapping each one with its neighbour.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using CommonT;
using System.Collections.Concurrent;

namespace GUIT
{
    [Serializable]
    public class BusinessCollection<T> : ObservableCollection<T>, ISerializable, ITrackStatus
    {
        /// <summary>
        /// Set by any collection change and by construction; cleared only by MarkClean.
        /// </summary>
        private bool _isDirty = false;
        /// <summary>
        /// Result of the last AnalyzeDirty, returned while the same request Guid repeats.
        /// </summary>
        private bool _cache;

        /// <summary>
        /// Guid of the most recent IsDirty or MarkClean request seen by this instance.
        /// </summary>
        private Guid _require;
        /// <summary>
        /// True only while AnalyzeDirty runs; a nested call that comes back here with the same Guid
        /// meanwhile gets false instead of recursing again.
        /// </summary>
        private bool _isLocked;

        public BusinessCollection()
        {
            this.Construct();
        }

        public BusinessCollection(IEnumerable<T> collection) : base(collection)
        {
            this.Construct();
        }

        public BusinessCollection(List<T> list) : base(list)
        {
            this.Construct();
        }

        /// <summary>
        /// The formatter uses this path, which does not call Construct, so OnDeserialized attaches
        /// the dirty handler again.
        /// </summary>
        protected BusinessCollection(SerializationInfo info, StreamingContext context)
        {
            foreach (var member in this.GetBaseSerializableMembers(context))
            {
                member.SetValue(this, info.GetValue(member.Name, member.FieldType));
            }
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext sc)
        {
            this.AttachDirtyHandler();
        }

        /// <summary>
        /// Writes every serializable field of the base type, taken from GetBaseSerializableMembers,
        /// under its field name; the constructor above reads them back by the same names.
        /// </summary>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        virtual public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            foreach (var member in this.GetBaseSerializableMembers(context))
            {
                info.AddValue(member.Name, member.GetValue(this));
            }
        }

        public bool IsDirty()
        {
            return this.IsDirty(Guid.NewGuid());
        }

        /// <summary>
        /// Example: A holds B and B refers back to A. A.IsDirty(g) stores g and locks; B calls
        /// A.IsDirty(g); the Guid matches and A is locked, so it returns false and the recursion
        /// ends.
        /// </summary>
        public bool IsDirty(Guid requie)
        {
            if (_require != requie)
            {
                _require = requie;
                _isLocked = true;
                _cache = this.AnalyzeDirty(requie);
                _isLocked = false;
            }
            else if (_isLocked) return false;

            return _cache;
        }

        public void MarkClean()
        {
            this.MarkClean(Guid.NewGuid());
        }

        /// <summary>
        /// A repeated Guid returns at once, so shared or cyclic items are cleared only once per
        /// request.
        /// </summary>
        public void MarkClean(Guid requie)
        {
            if (_require != requie)
            {
                _require = requie;
                _isDirty = false;
                if (IsTrackStatusItem)
                {
                    foreach (var item in this.Where(item => (item != null)))
                    {
                        ((ITrackStatus)item).MarkClean(requie);
                    }
                }
            }
        }

        /// <summary>
        /// Matches the interface by its simple name through reflection, and is evaluated on every
        /// access.
        /// </summary>
        private bool IsTrackStatusItem
        {
            get
            {
                return (typeof(T).GetInterface("ITrackStatus") != null);
            }
        }

        /// <summary>
        /// Every member returned is cast to FieldInfo so its value can be read and set directly.
        /// </summary>
        private FieldInfo[] GetBaseSerializableMembers(StreamingContext context)
        {
            Type baseType = this.GetType().BaseType;
            MemberInfo[] serializableMembers = FormatterServices.GetSerializableMembers(baseType, context);
            return serializableMembers.Select(mi => (FieldInfo)mi).ToArray();
        }

        #region Construction

        /// <summary>
        /// A newly built collection starts dirty.
        /// </summary>
        private void Construct()
        {
            _isDirty = true;
            this.AttachDirtyHandler();
        }

        private void AttachDirtyHandler()
        {
            this.CollectionChanged += (sender, e) =>
            {
                _isDirty = true;
            };
        }

        #endregion

        #region IsDirty Analyzer

        /// <summary>
        /// Returns true as soon as it finds the own flag set or the first dirty item; null items
        /// are skipped.
        /// </summary>
        private bool AnalyzeDirty(Guid requie)
        {
            if (_isDirty) return true;


            if (IsTrackStatusItem)
            {
                foreach (var item in this.Where(item => (item != null)))
                {
                    if (((ITrackStatus)item).IsDirty(requie)) return true;
                }
            }

            return false;
        }

        #endregion

        #region Index Shifting in Collection

        /// <summary>
        /// SetItem raises CollectionChanged, so a swap also marks the collection dirty. Example:
        /// with deltaIndex -1 and the item at index 3, the items at 2 and 3 trade places.
        /// </summary>
        private void Swap(T item, int deltaIndex)
        {
            int index = this.IndexOf(item);
            int deltedIndex = index + deltaIndex;

            T deltedItem = this.Items[deltedIndex];
            this.SetItem(deltedIndex, item);
            this.SetItem(index, deltedItem);
        }

        private void Swap(IEnumerable<T> items, int deltaIndex)
        {
            items.ForAll(item => this.Swap(item, deltaIndex));
        }

        public void MoveUp(IEnumerable<T> items)
        {
            this.Swap(items, -1);
        }

        /// <summary>
        /// Items are swapped bottom first, so adjacent selected items, for example rows 2 and 3,
        /// move to 3 and 4 instead of swapping with each other.
        /// </summary>
        public void MoveDown(IEnumerable<T> items)
        {
            this.Swap(items.OrderByDescending(item => this.IndexOf(item)).ToList(), 1);
        }

        #endregion
    }
}
