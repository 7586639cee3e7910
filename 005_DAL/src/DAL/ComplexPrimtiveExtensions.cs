/*
 * Extension methods that drive the WPF default collection view over a ComplexPrimitive's
 * Parameters. RefreshGroup stamps each parameter with the Note of the group marker before it, and
 * InitializeView groups the view by that Group value, sorts it by Number and applies the filter.
 * FilterView replaces the filter when the advanced setting changes, and ClearView removes
 * grouping, sorting and filter together. RefreshGroup has to run before InitializeView for the
 * grouping to mean anything.
 */
using CommonT;
using GUIT;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using UIData;

namespace DAL
{
    public static class ComplexPrimtiveExtensions
    {
        /// <summary>
        /// 根据界面逻辑更改参数所属的分组
        /// </summary>
        /// <param name="model"></param>
        public static void RefreshGroup(this ComplexPrimitive model)
        {
            // Stays null until the first group marker is met, so parameters numbered before any
            // marker get a null Group. Example: 1 is marker A, then 2, then 3 is marker B, then 4;
            // this gives 2 → A and 4 → B, and the markers keep their own Group. The captured
            // variable carries state from item to item, so the result relies on ForAll visiting
            // items one at a time in the sorted order.
            var group = default(string);
            model.Parameters.OrderBy(para => para.Number).ForAll(para =>
            {
                if (para.Class() == ParameterType.Group)
                {
                    group = para.Note;
                }
                else
                {
                    para.Group = group;
                }
            });
        }

        /// <summary>
        /// 获取视图
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private static ICollectionView GetParametersView(this ComplexPrimitive model)
        {
            // GetDefaultView returns one view per collection, so every binding on Parameters sees
            // the filter, sort and grouping set in this class.
            return CollectionViewSource.GetDefaultView(model.Parameters);
        }

        /// <summary>
        /// 更新视图的过滤属性
        /// </summary>
        /// <param name="model"></param>
        /// <param name="isAdvanced"></param>
        /// <remarks>
        /// 过滤掉分组
        /// </remarks>
        public static void FilterView(this ComplexPrimitive model, bool isAdvanced)
        {
            var view = model.GetParametersView();
            view.Filter = item =>
            {
                var para = (Parameter)item;
                if (para.Class() == ParameterType.Group)
                {
                    return false;
                }

                // Group markers are always hidden; other parameters always show in advanced mode,
                // and otherwise only when IsAdvanced is false.
                return isAdvanced || (!para.IsAdvanced);
            };
        }

        /// <summary>
        /// 初始化视图
        /// </summary>
        /// <param name="model"></param>
        public static void InitializeView(this ComplexPrimitive model, bool isAdvanced)
        {
            var view = model.GetParametersView();
            // Each call adds one more group and sort description, so call ClearView before
            // initializing the same view again.
            view.GroupDescriptions.Add(new PropertyGroupDescription("Group"));
            view.SortDescriptions.Add(new System.ComponentModel.SortDescription("Number", System.ComponentModel.ListSortDirection.Ascending));
            model.FilterView(isAdvanced);
        }

        /// <summary>
        /// 清除视图
        /// </summary>
        /// <param name="model"></param>
        public static void ClearView(this ComplexPrimitive model)
        {
            var view = model.GetParametersView();
            view.GroupDescriptions.Clear();
            view.SortDescriptions.Clear();
            view.Filter = null;
        }
    }
}
