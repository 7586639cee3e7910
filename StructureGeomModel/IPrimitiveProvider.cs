using Geometry.Primitive;

namespace StructureGeomModel
{
    /// <summary>
    /// 可提供几何图元的对象
    /// </summary>
    public interface IPrimitiveProvider
    {
    }

    /// <summary>
    /// 简单表示（中心线）
    /// </summary>
    public interface ISimplePrimitiveProvider : IPrimitiveProvider
    {
        IPrimitive GetPrimitives();
    }

    /// <summary>
    /// 三维表示（实体）
    /// </summary>
    public interface I3DPrimitiveProvider : IPrimitiveProvider
    {
        IPrimitive GetPrimitives();
    }

    /// <summary>
    /// 一般表示（荷载、内力图、路由）
    /// </summary>
    public interface IGenericPrimitiveProvider
    {
        IPrimitive GetPrimitives();
    }
}
