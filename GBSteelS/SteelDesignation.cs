namespace GBSteelS {
	/// <summary>
	/// 钢材牌号(GB50017 表3.4.1-1); 其整数值即构件验算引擎(BeamColumnWrapper.Input.IndexSteel)的钢材序号
	/// </summary>
	public enum SteelDesignation {
		Q235,
		Q345,
		Q390,
		Q420
	}
}
