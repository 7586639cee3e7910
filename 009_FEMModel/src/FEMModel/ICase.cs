namespace FEMModel {
    /// <summary>
    /// 工况：荷载工况或组合工况
    /// </summary>
    public interface ICase {
    }
}
