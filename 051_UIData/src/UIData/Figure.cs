/*
 * Describes a numbered, named drawing item that points at one primitive and carries a free-text
 * note. Each property raises a change notification when its value changes. Serialization stores
 * number, name, primitive and note by field name. The returned version lets streams without a note
 * still load.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using CommonT;
using GUIT;

namespace UIData
{
    [Serializable]
    public class Figure : BusinessBase, INumber
    {
        const int _version = 1;
        public Figure()
            : base()
        {}
        protected Figure(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            int version = CheckVersion(info, "Version", _version);
            info.GetValue("_number", out _number);
            info.GetValue("_name", out _name);
            info.GetValue("_primitive", out _primitive);
            // A version-0 stream has no "_note" entry, so reading stops here and Note stays null.
            // For example, a stream marked 0 restores number, name and primitive only.
            if (version < 1) return;
            info.GetValue("_note", out _note);
        }
        [System.Security.Permissions.SecurityPermission(
            System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Version", _version);
            info.AddValue("_number", _number);
            info.AddValue("_name", _name);
            info.AddValue("_primitive", _primitive);
            // Handles is not written, so a deserialized Figure has a null Handles list until one
            // is assigned.
            info.AddValue("_note", _note);
        }

        int _number;
        public int Number
        {
            get { return _number; }
            set
            {
                if (_number != value)
                {
                    _number = value;
                    NotifyPropertyChanged("Number");
                }
            }
        }

        string _name;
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

        /// <summary>
        /// Held through the IPrimitive interface, so any type implementing it, such as Arc,
        /// ScriptPrimitive or PolarArray, can sit here.
        /// </summary>
        IPrimitive _primitive;
        public IPrimitive Primitive
        {
            get { return _primitive; }
            set
            {
                if (_primitive != value)
                {
                    _primitive = value;
                    NotifyPropertyChanged("Primitive");
                }
            }
        }

        string _note;
        public string Note
        {
            get { return _note; }
            set
            {
                if (_note != value)
                {
                    _note = value;
                    NotifyPropertyChanged("Note");
                }
            }
        }

        /// <summary>
        /// Neither constructor creates this list, so callers must assign one before adding to it.
        /// </summary>
        List<Object> _handles;
        public List<Object> Handles
        {
            get { return _handles; }
            set
            {
                if(_handles != value)
                {
                    _handles = value;
                    NotifyPropertyChanged("Handles");
                }
            }
        }
    }
}
