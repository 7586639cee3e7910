/*
 * Base for check results: it stores whether the result is valid and the actual value, both fixed
 * at construction and read-only to callers. The fields are protected so derived ratings can read
 * validity directly. Conclusion is virtual so those ratings can replace the valid/invalid text
 * with a pass/fail verdict. The serialized values go under a Result-prefixed version key alongside
 * those of derived classes.
 */
using GUIT;
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace ModelData {
    [Serializable]
    public abstract class Result : BusinessBase {
        #region 序列化
        private const int _version = 0;

        protected Result(SerializationInfo info, StreamingContext context)
            : base(info, context) {
            CheckVersion(info, "Result_Version", _version);

            _isValid = (bool)info.GetValue("_isValid", _isValid.GetType());
            _actual = (double)info.GetValue("_actual", _actual.GetType());
        }

        [SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);

            info.AddValue("Result_Version", _version);

            info.AddValue("_isValid", _isValid);
            info.AddValue("_actual", _actual);
        }
        #endregion

        #region 成员
        protected bool _isValid;

        /// <summary>
        /// 实际值
        /// </summary>
        protected double _actual;
        #endregion

        public Result(bool isValid, double actual) {
            _isValid = isValid;

            _actual = actual;
        }

        /// <summary>
        /// 是否有效
        /// </summary>
        public bool IsValid {
            get { return _isValid; }
        }

        /// <summary>
        /// 实际值
        /// </summary>
        public double Actual {
            get { return _actual; }
        }

        /// <summary>
        /// 结论
        /// </summary>
        public virtual string Conclusion {
            // Returns 有效 when valid and 无效 otherwise; Rating overrides this with pass or fail
            // text.
            get { return (_isValid ? "有效" : "无效"); }
        }
    }
}
