/*
 * One joint condition. The factories set only Type, leaving SpringStiffness at zero.
 */
using System;

namespace FEMModel {
    public class JointInfo {
        #region 属性
        public JointType Type;
        public double SpringStiffness;
        #endregion
        #region 静态方法

        public static JointInfo Fixed() {
            return new JointInfo() { Type = JointType.Fixed, };
        }

        public static JointInfo Free() {
            return new JointInfo() { Type = JointType.Free, };
        }
        #endregion
    }
}
