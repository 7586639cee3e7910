/*
 * Exposes the joints, supports and bars that a framework supplies so that a finite element model
 * can be built from it.
 */
using FEMModelUI;
using GUIT;

namespace ModelData
{
    /// <summary>
    /// 可转为有限元模型的框架: 节点、支座、构件
    /// </summary>
    public interface IFrame
    {
        Joint[] Joints { get; }
        BusinessCollection<Support> Supports { get; }
        Bar[] Bars { get; }
    }
}
