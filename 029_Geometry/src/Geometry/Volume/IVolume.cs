/*
 * Contract for solids that turn themselves into drawable primitives.
 */
namespace Geometry.Volume
{
    public interface IVolume
    {
        Primitive.IPrimitive GetPrimitives();
    }
}
