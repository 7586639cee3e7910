namespace FEMModel {
    /// <summary>
    /// 构件内的集中荷载：节点荷载或杆单元集中荷载
    /// </summary>
    public interface IBeamElementLoadConc {
    }
}
