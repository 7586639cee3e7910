/*
 * Named hatch pattern holding a collection of pattern-line definitions and a Deleted flag,
 * persisted by key-based serialization with a version entry. Each property setter stores and
 * notifies only on change. Replacing grPatternLines swaps the whole collection and notifies once.
 * Changes made inside the existing collection do not pass through that setter.
 */
namespace UIData
{
    using System;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using CommonT;
    using GUIT;

    /// <summary>
    /// 图案填充
    /// </summary>
    [Serializable]
    public class HatchPattern : BusinessBase
    {
        /// <summary>
        /// Serialize version
        /// </summary>
        private const Int32 _version = 0;

        private string _name;

        /// <summary>
        /// Kept as data and serialized with the pattern; nothing in this class acts on it.
        /// </summary>
        private bool _deleted;

        private BusinessCollection<grPatternLine> _patternLines;

        public HatchPattern()
            : base()
        {
            // Only the line collection is created up front, so a new pattern has an empty line
            // list but a null Name.
            _patternLines = new BusinessCollection<grPatternLine>();
        }

        /// <summary>
        /// Deserialize constructor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected HatchPattern(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The returned version is ignored because this class reads a single key layout at
            // version 0.
            BusinessBase.CheckVersion(info, "Version", _version);
            info.GetValue("_name", out this._name);
            info.GetValue("_deleted", out this._deleted);
            info.GetValue("_patternLines", out this._patternLines);
        }

        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Version", _version);
            info.AddValue("_name", this._name);
            info.AddValue("_deleted", this._deleted);
            info.AddValue("_patternLines", this._patternLines);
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

        public BusinessCollection<grPatternLine> grPatternLines
        {
            get { return _patternLines; }
            set
            {
                if (_patternLines != value)
                {
                    this._patternLines = value;
                    this.NotifyPropertyChanged("grPatternLines");
                }
            }
        }
    }
}
