namespace ModelData {
    /// <summary>
    /// 构件荷载方向所在的坐标系(名称见 BarLoadDirectionConverter)
    /// </summary>
    public enum BarLoadDirection {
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
        /// 构件坐标系
        /// </summary>
        OCS = 3,

        /// <summary>
        /// 整体坐标系(别名：竖向自重)
        /// </summary>
        Axial = GlobalCoordinates,
        /// <summary>
        /// 所在管架坐标系(别名)
        /// </summary>
        GCS = RCS,
        /// <summary>
        /// 指定管架坐标系(别名)
        /// </summary>
        LCS = SpecificRackCS,
        /// <summary>
        /// Several names share each value, so Enum.ToString or Enum.GetName may return any alias.
        /// Only the values 0 to 3 are distinct directions.
        /// </summary>
        CS = SpecificRackCS,
        CSX = SpecificRackCS,
        /// <summary>
        /// 构件坐标系(别名)
        /// </summary>
        UCS = OCS,
    }
}
