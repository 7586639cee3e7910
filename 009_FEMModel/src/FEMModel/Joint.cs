/*
 * A rigid-end link. It has a new master node at the given node's position, the given node as
 * slave, and six joint conditions. StartLink fixes the first three components and the last one,
 * leaving the fourth and fifth free. EndLink leaves all last three free. Beam.Mesh attaches
 * elements to the master.
 */
using MatrixT;
using CommonT;

namespace FEMModel {
    public class Joint : INumber {
        #region 索引
        public int Number { get; set; }
        #endregion
        #region 属性
        public Node Master;
        public Node Slave;
        public SixTuple<JointInfo> Property;
        #endregion
        #region 工厂方法

        public static Joint StartLink(Node joint) {
            var jointInfoFixed = JointInfo.Fixed();
            var jointInfoFree = JointInfo.Free();
            return new Joint {
                Master = new Node { Position = joint.Position },
                Slave = joint,
                Property = new SixTuple<JointInfo>(
                    new ThreeTuple<JointInfo>(jointInfoFixed, jointInfoFixed, jointInfoFixed),
                    new ThreeTuple<JointInfo>(jointInfoFree, jointInfoFree, jointInfoFixed)),
            };
        }

        public static Joint EndLink(Node joint) {
            var jointInfoFixed = JointInfo.Fixed();
            var jointInfoFree = JointInfo.Free();
            return new Joint {
                Master = new Node { Position = joint.Position },
                Slave = joint,
                Property = new SixTuple<JointInfo>(
                    new ThreeTuple<JointInfo>(jointInfoFixed, jointInfoFixed, jointInfoFixed),
                    new ThreeTuple<JointInfo>(jointInfoFree, jointInfoFree, jointInfoFree)),
            };
        }
        #endregion
    }
}
