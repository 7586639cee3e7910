/*
 * Settable integer contracts that AssignNumbers and AssignIndexes write in sequence.
 */
namespace CommonT
{
    /// <summary>带编号的对象（AssignNumbers 编号）</summary>
    public interface INumber
    {
        int Number { get; set; }
    }

    /// <summary>带序号的对象（AssignIndexes 编号）</summary>
    public interface IIndex
    {
        int Index { get; set; }
    }
}
