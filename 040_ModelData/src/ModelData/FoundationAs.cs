using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using CommonT;
using FEMModelUI;

namespace ModelData {
    /// <summary>
    /// 基础配筋结果
    /// </summary>
    [Serializable]
    public class FoundationAs : Result {
        #region 序列化
        /// <summary>
        /// The version is stored under "FoundationAs_Version", not "Version". The constructor and
        /// GetObjectData must use the same key.
        /// </summary>
        private const int _version = 0;

        protected FoundationAs(SerializationInfo info, StreamingContext context)
            : base(info, context) {
            CheckVersion(info, "FoundationAs_Version", _version);

            // Each key must match its entry in GetObjectData exactly. Renaming a field while
            // keeping the same data still requires keeping the old key, or saved results will no
            // longer load.
            info.GetValue("_rack", ref _rack);
            info.GetValue("_support", ref _support);
            info.GetValue("_foundation", ref _foundation);
            info.GetValue("_diam", ref _diam);
            info.GetValue("_spacing", ref _spacing);
        }

        [SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            // Base data is written first, then this class's entries, in the same order the
            // constructor reads them.
            base.GetObjectData(info, context);

            info.AddValue("FoundationAs_Version", _version);

            info.AddValue("_rack", _rack);
            info.AddValue("_support", _support);
            info.AddValue("_foundation", _foundation);
            info.AddValue("_diam", _diam);
            info.AddValue("_spacing", _spacing);
        }
        #endregion

        #region 成员
        private Rack _rack;
        private Support _support;
        private Foundation _foundation;
        private int _diam;
        private double _spacing;
        #endregion

        /// <summary>
        /// isValid and actual go to Result. diam and spacing are in mm, as Diam and Spacing state.
        /// </summary>
        public FoundationAs(Rack rack, Support support, Foundation foundation, bool isValid, double actual, int diam, double spacing)
            : base(isValid, actual) {
            _rack = rack;
            _support = support;
            _foundation = foundation;
            _diam = diam;
            _spacing = spacing;
        }

        public Rack Rack {
            get { return _rack; }
        }

        public Support Support {
            get { return _support; }
        }

        public Foundation Foundation {
            get { return _foundation; }
        }

        /// <summary>
        /// 钢筋直径(mm)
        /// </summary>
        public int Diam {
            get { return _diam; }
        }

        /// <summary>
        /// 钢筋间距(mm)
        /// </summary>
        public double Spacing {
            get { return _spacing; }
        }
    }
}
