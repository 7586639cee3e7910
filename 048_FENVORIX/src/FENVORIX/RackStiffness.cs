namespace FENVORIX
{
    public enum RackStiffness
    {
        Sliding,
        FlexibleSliding,
        Fixed,

        /// <summary>
        /// 固定(别名：固定管架)
        /// </summary>
        FixedFootings = Fixed,
    }
}
