/*
 * Holds the data of a named block: an origin point, a collection of entities, a deleted flag and
 * external-reference settings, and carries them through .NET serialization. Each property setter
 * stores the value and raises NotifyPropertyChanged only when the new value differs under !=, so
 * bound views are not refreshed by repeated assignments of the same value. The serialization
 * constructor and GetObjectData must use the same keys, and reading starts by passing the current
 * version number to CheckVersion.
 */
using System;
using System.Runtime.Serialization;
using CommonT;

namespace UIData
{
    [Serializable]
    public class Block : GUIT.BusinessBase
    {
        /// <summary>
        /// Written under the "Version" key and handed to CheckVersion on read; when stored fields
        /// are added, raise it and gate the new reads on the returned version, as RectArray does.
        /// </summary>
        private const int _version = 0; 

        private string _name = null;
        private PointEntry _origin = null;
        private bool _deleted = false;
        private GUIT.BusinessCollection<Entities> _entities = null;
        private string _externalReferencePath = null;
        private bool _isXrefUnloaded = false;
        private bool _visibleOnForms = false;

        public Block() { }

        #region 序列化

        /// <summary>
        /// Called by the formatter when deserializing; the base class restores its own state first,
        /// then each field is read back by the key GetObjectData wrote.
        /// </summary>
        protected Block(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            CheckVersion(info, "Version", _version);

            info.GetValue("_name", out _name);
            info.GetValue("_origin", out _origin);
            info.GetValue("_deleted", out _deleted);
            info.GetValue("_entities", out _entities);
            info.GetValue("_externalReferencePath", out _externalReferencePath);
            info.GetValue("_isXrefUnloaded", out _isXrefUnloaded);
            info.GetValue("_visibleOnForms", out _visibleOnForms);

        }

        /// <summary>
        /// The demand limits this method to callers holding serialization-formatter permission;
        /// every key written here must match a read in the constructor above.
        /// </summary>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("Version", _version);
            info.AddValue("_name", _name);
            info.AddValue("_origin", _origin);
            info.AddValue("_deleted", _deleted);
            info.AddValue("_entities", _entities);
            info.AddValue("_externalReferencePath", _externalReferencePath);
            info.AddValue("_isXrefUnloaded", _isXrefUnloaded);
            info.AddValue("_visibleOnForms", _visibleOnForms);
        }

        #endregion

        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

        public PointEntry Origin
        {
            get { return _origin; }
            set
            {
                if (_origin != value)
                {
                    _origin = value;
                    NotifyPropertyChanged("Origin");
                }
            }
        }

        public bool Deleted
        {
            get { return _deleted; }
            set
            {
                if (_deleted != value)
                {
                    _deleted = value;
                    NotifyPropertyChanged("Deleted");
                }
            }
        }

        /// <summary>
        /// Only replacing the whole collection raises "Entities"; adding or removing items inside
        /// the same collection does not pass through this setter.
        /// </summary>
        public GUIT.BusinessCollection<Entities> Entities
        {
            get { return _entities; }
            set
            {
                if (_entities != value)
                {
                    _entities = value;
                    NotifyPropertyChanged("Entities");
                }
            }
        }

        public string ExternalReferencePath
        {
            get { return _externalReferencePath; }
            set
            {
                if (_externalReferencePath != value)
                {
                    _externalReferencePath = value;
                    NotifyPropertyChanged("ExternalReferencePath");
                }
            }
        }

        /// <summary>
        /// Stored and serialized independently of ExternalReferencePath; nothing in this class
        /// keeps the two in step.
        /// </summary>
        public bool IsXrefUnloaded
        {
            get { return _isXrefUnloaded; }
            set
            {
                if (_isXrefUnloaded != value)
                {
                    _isXrefUnloaded = value;
                    NotifyPropertyChanged("IsXrefUnloaded");
                }
            }
        }

        public bool VisibleOnForms
        {
            get { return _visibleOnForms; }
            set
            {
                if (_visibleOnForms != value)
                {
                    _visibleOnForms = value;
                    NotifyPropertyChanged("VisibleOnForms");
                }
            }
        }
    }
}
