namespace FENVORIX
{
    /// <summary>
    /// The aliases share values 0 and 1, so they compare equal to Independent and LongitudeBeam.
    /// </summary>
    public enum RackType
    {
        Independent,
        LongitudeBeam,

        /// <summary>
        /// 独立式(别名：仅由管道相连)
        /// </summary>
        WithPipe = Independent,
        /// <summary>
        /// 纵梁式(别名)
        /// </summary>
        LongBeam = LongitudeBeam,
    }
}
