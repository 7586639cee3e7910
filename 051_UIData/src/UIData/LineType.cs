/*
 * Named line-type definition made of a draw method, a DPI-scale flag, a comment, a Deleted flag
 * and a collection of segments. Its data follows the versioned, key-per-field serialization: the
 * deserializing constructor chains to the base reader, then reads each key written by
 * GetObjectData. Every setter assigns and raises its change notification only when the value
 * differs.
 */
namespace UIData
{
    using System;
    using System.Security.Permissions;
    using CommonT;
    using GUIT;

    [Serializable]
    public class LineType : BusinessBase
    {
        private const Int32 _version = 0;

        private string _name;

        /// <summary>
        /// Its serialization key "_DrawMethod" keeps this capitalised spelling, so renaming the key
        /// would stop existing data from loading.
        /// </summary>
        private LineTypeDrawMethod _DrawMethod;

        private bool _deleted;

        private bool _isDPIScale;

        private string _comment;

        private BusinessCollection<LineTypeSegment> _segments;

        public LineType()
            : base()
        {
            // Only the segment collection is created. The strings start null and the flags false.
            _segments = new BusinessCollection<LineTypeSegment>();
        }

        protected LineType(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            // The returned version is ignored because, with _version at 0, there is a single key
            // layout to read.
            CheckVersion(info, "Version", _version);
            info.GetValue("_name", out this._name);
            info.GetValue("_DrawMethod", out this._DrawMethod);
            info.GetValue("_deleted", out this._deleted);
            info.GetValue("_isDPIScale", out this._isDPIScale);
            info.GetValue("_comment", out this._comment);
            info.GetValue("_segments", out this._segments);
        }

        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Version", _version);
            info.AddValue("_name", this._name);
            info.AddValue("_DrawMethod", this._DrawMethod);
            info.AddValue("_deleted", this._deleted);
            info.AddValue("_isDPIScale", this._isDPIScale);
            info.AddValue("_comment", this._comment);
            // Keys written here must stay in step with those read in the deserializing
            // constructor.
            info.AddValue("_segments", this._segments);
        }

        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    this._name = value;
                    this.NotifyPropertyChanged("Name");
                }
            }
        }

        public LineTypeDrawMethod DrawMethod
        {
            get { return _DrawMethod; }
            set
            {
                if (_DrawMethod != value)
                {
                    this._DrawMethod = value;
                    this.NotifyPropertyChanged("DrawMethod");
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
                    this._deleted = value;
                    this.NotifyPropertyChanged("Deleted");
                }
            }
        }

        public bool IsDPIScale
        {
            get { return _isDPIScale; }
            set
            {
                if (_isDPIScale != value)
                {
                    this._isDPIScale = value;
                    this.NotifyPropertyChanged("IsDPIScale");
                }
            }
        }

        public string Comment
        {
            get { return _comment; }
            set
            {
                if (_comment != value)
                {
                    this._comment = value;
                    this.NotifyPropertyChanged("Comment");
                }
            }
        }

        public BusinessCollection<LineTypeSegment> Segments
        {
            get { return _segments; }
            set
            {
                // Replacing the collection notifies "Segments". Adding to or removing from the
                // existing collection does not pass through here.
                if (_segments != value)
                {
                    this._segments = value;
                    this.NotifyPropertyChanged("Segments");
                }
            }
        }
    }
}
