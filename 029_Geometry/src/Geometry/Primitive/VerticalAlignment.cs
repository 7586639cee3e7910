/*
 * Three vertical alignment choices, used by Text with its horizontal alignment.
 */
namespace Geometry.Primitive
{
    public enum VerticalAlignment
    {
        Top,
        Center,
        Bottom
    }
}
