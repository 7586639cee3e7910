namespace FEMModel {
    /// <summary>
    /// 刚域连结中一个自由度的连结方式
    /// </summary>
    public enum JointType {
        /// <summary>
        /// 不连结（释放）
        /// </summary>
        Free,
        /// <summary>
        /// 刚性连结：主从节点该自由度相等
        /// </summary>
        Rigid,
        Fixed = Rigid,
    }
}
