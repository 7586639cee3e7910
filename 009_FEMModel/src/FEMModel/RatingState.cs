namespace FEMModel {
    /// <summary>
    /// 验算结果的状态
    /// </summary>
    public enum RatingState {
        /// <summary>
        /// 正常：参与控制值比较
        /// </summary>
        Normal,
        /// <summary>
        /// 不能验算（算法问题）：即为控制值
        /// </summary>
        Error,
        /// <summary>
        /// 忽略
        /// </summary>
        Ignore,

        /// <summary>
        /// 正常(别名：合格、规定值)
        /// </summary>
        Valid = Normal,
        OK = Normal,
        规定值 = Normal,

        /// <summary>
        /// 不能验算(别名：警告、算法问题)
        /// </summary>
        Warining = Error,
        算法问题 = Error,

        忽略 = Ignore,
    }
}
