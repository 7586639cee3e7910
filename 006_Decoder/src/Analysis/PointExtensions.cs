/*
 * Maps a Point onto two Python variables, name_x and name_y, in both directions, and can evaluate
 * its coordinates directly. The _x/_y suffix is the form the converter produces from .x/.y in user
 * expressions.
 */
using System.Text;
using PythonWrapper;
using UIData;

namespace Analysis
{
    static class PointExtensions
    {
        #region SetVariable
        /// <summary>
        /// 设置变量
        /// </summary>
        /// <param name="builder"></param>
        /// <param name="name"></param>
        /// <param name="point"></param>
        public static void SetVariablePoint(this StringBuilder builder, string name, Point point)
        {
            // Coordinates are written as unevaluated Content, so the script computes them.
            builder.SetVariable(name + "_x", point.X);
            builder.SetVariable(name + "_y", point.Y);
        }
        #endregion

        #region GetVariable
        /// <summary>
        /// 获取点的值
        /// </summary>
        /// <param name="module"></param>
        /// <param name="name"></param>
        /// <param name="point"></param>
        public static void GetVariablePoint(this PyModule module, string name, Point point)
        {
            module.GetVariable(name + "_x", point.X);
            module.GetVariable(name + "_y", point.Y);
        }
        #endregion

        #region 表达式立即解码

        /// <summary>
        /// 立即解码值
        /// </summary>
        /// <param name="module"></param>
        /// <param name="point"></param>
        public static void DecodeImmediatelyValue(this PyModule module, Point point)
        {
            // Each coordinate's Content is evaluated on its own, and a blank coordinate is
            // evaluated as ''.
            module.DecodeImmediatelyValue<double>(point.X);
            module.DecodeImmediatelyValue<double>(point.Y);
        }
        #endregion
    }
}
