/*
 * Contract for types that produce a copy of themselves as T.
 */
namespace GUIT
{
    public interface ICloneDeep<T>
    {
        T Clone();
    }
}
