/*
 * Point extended with a number, a name and a note, with versioned serialization layered on the
 * base Point data. The note belongs to layout version 1. The reader checks the stored version and
 * skips "_note" for version-0 data, leaving Note null. GetObjectData always writes all three keys
 * at the current version.
 */
namespace UIData
{
    using System;
    using System.Security.Permissions;
    using CommonT;
    using GUIT;

    [Serializable]
    public class PointEntry : Point, INumber
    {
        private const Int32 _version = 1;
        private int _number;
        private string _name;
        private string _note;

        public PointEntry()
            : base()
        {
        }

        protected PointEntry(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            // The returned value is the version recorded in the stored data, and it decides which
            // keys are read.
            int version = CheckVersion(info, "Version", _version);
            info.GetValue("_number", out _number);
            info.GetValue("_name", out _name);
            // For example, data stored with Version 0 returns here with Number and Name restored
            // and Note still null.
            if (version < 1)
                return;

            info.GetValue("_note", out _note);
        }

        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Version", _version);
            info.AddValue("_number", _number);
            info.AddValue("_name", _name);
            // This key is always written, so data saved now carries Version 1 and a "_note" entry
            // even when the note is null.
            info.AddValue("_note", _note);
        }

        public int Number
        {
            get { return _number; }
            set
            {
                if (_number != value)
                {
                    this._number = value;
                    this.NotifyPropertyChanged("Number");
                }
            }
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

        public string Note
        {
            get { return _note; }
            set
            {
                if (_note != value)
                {
                    this._note = value;
                    this.NotifyPropertyChanged("Note");
                }
            }
        }
    }
}
