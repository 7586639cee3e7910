/*
 * Describes a load applied along a bar: its name, whether it is concentrated or distributed, how
 * its position is measured, and force data for both modes. That data is a distributed line and a
 * concentrated point. Both force objects are kept whatever DistrMode says, so switching the mode
 * leaves the other mode's values in place. Persistence follows the same versioned, per-field
 * ISerializable pattern as the other model types. Setters notify only on real changes.
 */
using System;
using System.Runtime.Serialization;
using CommonT;
using CommonT.Numerically;
using GUIT;

namespace FEMModelUI
{
    [Serializable]
    public class BarLoad : BusinessBase
    {
        private const int _version = 0;

        private string _name;
        private LoadDistrMode _distrMode;
        private LoadPositionType _positionType;
        private ForceDistrLine _forceDistr;
        private ForceConcLine _forceConc;

        /// <summary>
        /// DistrMode and PositionType are not set here, so they start at the enum value 0, which is
        /// Concentrated and Scale.
        /// </summary>
        public BarLoad(string name)
        {
            _name = name;

            _forceDistr = new ForceDistrLine();
            // The concentrated force starts as the object returned by the new distribution's
            // Start, not as a separately built instance.
            _forceConc = _forceDistr.Start;
        }

        protected BarLoad(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            CheckVersion(info, "Version", _version);

            info.GetValue("_name", out _name);
            info.GetValue("_distrMode", out _distrMode);
            info.GetValue("_positionType", out _positionType);
            info.GetValue("_forceDistr", out _forceDistr);
            info.GetValue("_forceConc", out _forceConc);
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("Version", _version);
            info.AddValue("_name", _name);
            info.AddValue("_distrMode", _distrMode);
            info.AddValue("_positionType", _positionType);
            info.AddValue("_forceDistr", _forceDistr);
            info.AddValue("_forceConc", _forceConc);
        }

        public string Name
        {
            get { return _name; }
            set { if (value != _name) { _name = value; NotifyPropertyChanged("Name"); } }
        }

        public LoadDistrMode DistrMode
        {
            get { return _distrMode; }
            // IsConcentrated and IsDistributed are derived from this field, so they are announced
            // here as well.
            set { if (value != _distrMode) { _distrMode = value; NotifyPropertyChanged("DistrMode"); NotifyPropertyChanged("IsConcentrated"); NotifyPropertyChanged("IsDistributed"); } }
        }

        public bool IsConcentrated { get { return _distrMode == LoadDistrMode.Concentrated; } }
        public bool IsDistributed { get { return _distrMode == LoadDistrMode.Distributed; } }

        public LoadPositionType PositionType
        {
            get { return _positionType; }
            set { if (value != _positionType) { _positionType = value; NotifyPropertyChanged("PositionType"); } }
        }

        public ForceDistrLine ForceDistr
        {
            get { return _forceDistr; }
            set { if (value != _forceDistr) { _forceDistr = value; NotifyPropertyChanged("ForceDistr"); } }
        }

        public ForceConcLine ForceConc
        {
            get { return _forceConc; }
            set { if (value != _forceConc) { _forceConc = value; NotifyPropertyChanged("ForceConc"); } }
        }
    }
}
