namespace ModelData {
    /// <summary>
    /// 节点荷载方向所在的坐标系(与 BarLoadDirection 同名称)
    /// </summary>
    public enum JointLoadDirection {
        /// <summary>
        /// 整体坐标系
        /// </summary>
        GlobalCoordinates = 0,
        /// <summary>
        /// 所在管架坐标系
        /// </summary>
        RCS = 1,
        /// <summary>
        /// 指定管架坐标系(CS)
        /// </summary>
        SpecificRackCS = 2,

        /// <summary>
        /// 所在管架坐标系(别名；管架地震作用沿管架方向)
        /// </summary>
        GCS = RCS,
        /// <summary>
        /// Each alias shares its target's value, so a switch on GCS also matches RCS and All. They
        /// cannot be separate cases.
        /// </summary>
        All = RCS,
        /// <summary>
        /// 指定管架坐标系(别名)
        /// </summary>
        LCS = SpecificRackCS,
        OCS = SpecificRackCS,
    }
}
