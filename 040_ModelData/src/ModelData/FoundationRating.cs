/*
 * Records one foundation check result: the rack, support and foundation it concerns, plus the
 * validity, actual value, permitted value and pass flag held by the Rating and Result bases. The
 * three references are set once in the constructor and exposed read-only. Serialization runs up
 * the chain Result, Rating, FoundationRating, and each level writes its own prefixed version key
 * into the same SerializationInfo.
 */
using CommonT;
using FEMModelUI;
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace ModelData {
    /// <summary>
    /// 基础验算结果
    /// </summary>
    [Serializable]
    public class FoundationRating : Rating {
        #region 序列化
        private const int _version = 0;

        protected FoundationRating(SerializationInfo info, StreamingContext context)
            : base(info, context) {
            CheckVersion(info, "FoundationRating_Version", _version);

            info.GetValue("_rack", ref _rack);
            info.GetValue("_support", ref _support);
            info.GetValue("_foundation", ref _foundation);
        }

        [SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);

            // The key carries the class name because the base classes write their version entries
            // into the same SerializationInfo, and AddValue rejects a name that is already
            // present.
            info.AddValue("FoundationRating_Version", _version);

            info.AddValue("_rack", _rack);
            info.AddValue("_support", _support);
            info.AddValue("_foundation", _foundation);
        }
        #endregion

        #region 成员
        private Rack _rack;
        private Support _support;
        private Foundation _foundation;
        #endregion

        public FoundationRating(Rack rack, Support support, Foundation foundation, bool isValid, double actual, double permit, bool isOK)
            : base(isValid, actual, permit, isOK) {
            _rack = rack;
            _support = support;
            _foundation = foundation;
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
    }
}
