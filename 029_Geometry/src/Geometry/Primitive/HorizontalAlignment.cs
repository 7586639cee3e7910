/*
 * Three horizontal alignment choices, used by Text to place its string.
 */
namespace Geometry.Primitive
{
    public enum HorizontalAlignment
    {
        Left,
        Center,
        Right
    }
}
