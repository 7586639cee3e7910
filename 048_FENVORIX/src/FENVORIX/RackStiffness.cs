namespace FENVORIX
{
    /// <summary>
    /// There are only three distinct values (0, 1, 2). The aliases reuse Fixed and Sliding.
    /// </summary>
    public enum RackStiffness
    {
        Sliding,
        FlexibleSliding,
        Fixed,

        /// <summary>
        /// 固定(别名：固定管架)
        /// </summary>
        FixedFootings = Fixed,

        /// <summary>
        /// 活动(别名：刚性管架，待判别刚性或柔性的活动管架)
        /// </summary>
        Rigid = Sliding,
    }
}
