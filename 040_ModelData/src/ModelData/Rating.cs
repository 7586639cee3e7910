/*
 * Extends a result with a permitted value and a pass flag, and turns validity and the pass flag
 * into text. The pass flag is supplied by the caller rather than computed here from the actual and
 * permitted values. An invalid result reports as invalid whatever the flag says.
 */
using GUIT;
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace ModelData {
    [Serializable]
    public abstract class Rating : Result {
        #region 序列化
        private const int _version = 0;

        protected Rating(SerializationInfo info, StreamingContext context)
            : base(info, context) {
            CheckVersion(info, "Rating_Version", _version);

            _permit = (double)info.GetValue("_permit", _permit.GetType());
            _isOK = (bool)info.GetValue("_isOK", _isOK.GetType());
        }

        [SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);

            // A class-specific key keeps this version entry apart from the entries of Result and
            // derived classes in the shared SerializationInfo.
            info.AddValue("Rating_Version", _version);

            info.AddValue("_permit", _permit);
            info.AddValue("_isOK", _isOK);
        }
        #endregion

        #region 成员
        private double _permit;

        /// <summary>
        /// 是否通过
        /// </summary>
        private bool _isOK;
        #endregion

        public Rating(bool isValid, double actual, double permit, bool isOK)
            : base(isValid, actual) {
            _permit = permit;
            _isOK = isOK;
        }

        /// <summary>
        /// 允许值
        /// </summary>
        public double Permit {
            get { return _permit; }
        }

        public override string Conclusion {
            get {
                if (_isValid) {
                    return (_isOK ? "通过" : "未通过");
                }

                return "无效";
            }
        }

        public string SymbolResult {
           get {
               if (_isValid) {
                   // Example: valid and OK gives √, valid and not OK gives ×, and invalid gives -
                   // regardless of the flag.
                   return (_isOK ? "√" : "×");
               }

               return "-";
           }
        }
    }
}
