/*
 * Records a rating result tied to one bar of one rack. The actual value, permitted value and pass
 * flag go to the Rating base, while the rack and bar are kept here and exposed read-only.
 * Serialization writes the base state first, then a version number under its own key, then both
 * references. The deserialization constructor checks that version and reads the references back.
 */
using System;
using System.Runtime.Serialization;
using GUIT;
using FEMModelUI;
using CommonT;
namespace ModelData
{
    [Serializable]
    public class BarRating : Rating
    {
        const int _version = 0;

        private Rack _rack;
        private Bar _bar;
        public BarRating(Rack rack, Bar bar, double actual, double permit, bool isOK)
            :base(true, actual, permit, isOK)
        {
            _rack = rack;
            _bar = bar;
        }
        protected BarRating(SerializationInfo info, StreamingContext context)
            :base(info, context)
        {
            BusinessBase.CheckVersion(info, "BarRating_Version", _version);
            info.GetValue("_rack", ref _rack);
            info.GetValue("_bar", ref _bar);
        }
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("BarRating_Version", _version);
            info.AddValue("_rack", _rack);
            info.AddValue("_bar", _bar);
        }
        public Rack Rack
        {
            get { return _rack; }
        }
        public Bar Bar
        {
            get { return _bar; }
        }
    }
}
