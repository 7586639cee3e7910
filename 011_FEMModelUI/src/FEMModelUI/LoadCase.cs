/*
 * Represents a named load case identified by a Guid. It uses versioned ISerializable persistence,
 * and its setters notify only when the value changes.
 */
using System;
using System.Runtime.Serialization;
using CommonT;
using CommonT.Numerically;
using GUIT;

namespace FEMModelUI
{
    [Serializable]
    public class LoadCase : BusinessBase
    {
        private const int _version = 0;

        private Guid _id;
        private string _name;

        /// <summary>
        /// Each new load case gets a fresh Id, while deserialization restores the stored one, so
        /// the Id survives a save and load.
        /// </summary>
        public LoadCase(string name)
        {
            _id = Guid.NewGuid();
            _name = name;
        }

        protected LoadCase(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            CheckVersion(info, "Version", _version);

            info.GetValue("_id", out _id);
            info.GetValue("_name", out _name);
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("Version", _version);
            info.AddValue("_id", _id);
            info.AddValue("_name", _name);
        }

        public Guid Id
        {
            get { return _id; }
            // The Id can also be reassigned from outside, which raises a change notification like
            // the other properties.
            set { if (value != _id) { _id = value; NotifyPropertyChanged("Id"); } }
        }

        public string Name
        {
            get { return _name; }
            set { if (value != _name) { _name = value; NotifyPropertyChanged("Name"); } }
        }
    }
}
