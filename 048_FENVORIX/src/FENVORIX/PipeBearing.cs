namespace FENVORIX
{
    /// <summary>
    /// The member order Sliding = 0, Hinged = 1 matches the label order in PipeBearingConverter.
    /// </summary>
    public enum PipeBearing
    {
        /// <summary>
        /// 滑动管座
        /// </summary>
        Sliding,
        /// <summary>
        /// 铰接管座
        /// </summary>
        Hinged
    }
}
