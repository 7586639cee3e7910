/*
 * Saves and restores a current transform: Push stores a copy of Matrix, and Pop overwrites Matrix
 * with the last stored one.
 */
using System.Collections.Generic;
using System.Windows.Media.Media3D;

namespace MatrixT
{
    /// <summary>
    /// 矩阵栈（Matrix Stack Manager）：Push 保存当前矩阵，Pop 恢复
    /// </summary>
    public class MSM
    {
        private readonly Stack<Matrix3D> _stack = new Stack<Matrix3D>();

        /// <summary>
        /// A public field that callers modify directly between Push and Pop.
        /// </summary>
        public Matrix3D Matrix;

        public void Push()
        {
            _stack.Push(Matrix);
        }

        public void Pop()
        {
            // Each Pop must match an earlier Push. Stack.Pop throws on an empty stack.
            Matrix = _stack.Pop();
        }
    }
}
