/*
 * Small LINQ-style helpers. They do per-item actions with an optional running index, resize a list
 * in place, number items in sequence, and find the item with the largest or smallest key.
 * AssignNumbers and AssignIndexes build on the indexed ForAll, and MaxItem and MinItem share one
 * scan in Extreme.
 */
using System;
using System.Collections.Generic;

namespace CommonT
{
    public static class EnumerableExtensions
    {
        public static void ForAll<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
            {
                action(item);
            }
        }

        /// <summary>action 的第二个参数为序号（从 0 起）</summary>
        public static void ForAll<T>(this IEnumerable<T> items, Action<T, int> action)
        {
            int index = 0;
            foreach (var item in items)
            {
                // The index passed is taken before the increment, so the first item gets 0.
                action(item, index++);
            }
        }

        /// <summary>对 item 执行 action 后返回 item 本身</summary>
        public static T Self<T>(this T item, Action<T> action)
        {
            action(item);
            return item;
        }

        /// <summary>改变列表长度：多则从尾部删除，少则在尾部添加 create() 创建的项</summary>
        public static void SetSize<T>(this IList<T> items, int size, Func<T> create)
        {
            items.SetSize(size, index => create());
        }

        /// <summary>改变列表长度：多则从尾部删除，少则在尾部添加 create(新项序号) 创建的项</summary>
        public static void SetSize<T>(this IList<T> items, int size, Func<int, T> create)
        {
            // Surplus items are removed from the end first. The create callback then receives
            // items.Count, which is exactly the index the new item will occupy.
            while (items.Count > size)
            {
                items.RemoveAt(items.Count - 1);
            }
            while (items.Count < size)
            {
                items.Add(create(items.Count));
            }
        }

        /// <summary>改变列表长度：少则在尾部添加 value</summary>
        public static void SetSize<T>(this IList<T> items, int size, T value)
        {
            // Every added slot receives the same value, so for a reference type all new slots
            // share one instance.
            items.SetSize(size, index => value);
        }

        /// <summary>依次编号，第一项为 start</summary>
        public static void AssignNumbers<T>(this IEnumerable<T> items, int start) where T : INumber
        {
            // For example, three items with start 1 get Numbers 1, 2 and 3.
            items.ForAll((item, index) => item.Number = start + index);
        }

        /// <summary>依次设序号，第一项为 start</summary>
        public static void AssignIndexes<T>(this IEnumerable<T> items, int start) where T : IIndex
        {
            items.ForAll((item, index) => item.Index = start + index);
        }

        /// <summary>key 最大的项及其 key；无项时为 null</summary>
        public static Tuple<T, K> MaxItem<T, K>(this IEnumerable<T> items, Func<T, K> key)
        {
            return items.Extreme(key, 1);
        }

        /// <summary>key 最小的项及其 key；无项时为 null</summary>
        public static Tuple<T, K> MinItem<T, K>(this IEnumerable<T> items, Func<T, K> key)
        {
            return items.Extreme(key, -1);
        }

        /// <summary>
        /// sign is 1 for the maximum and -1 for the minimum, which reverses the comparison. The
        /// comparison is strict, so ties keep the earliest item: keys 3, 5, 5 give the first 5.
        /// </summary>
        static Tuple<T, K> Extreme<T, K>(this IEnumerable<T> items, Func<T, K> key, int sign)
        {
            // Stays null until the first item is seen, so an empty sequence returns null.
            Tuple<T, K> extreme = null;
            var comparer = Comparer<K>.Default;
            foreach (var item in items)
            {
                K k = key(item);
                if (extreme == null || sign * comparer.Compare(k, extreme.Item2) > 0)
                {
                    extreme = Tuple.Create(item, k);
                }
            }
            return extreme;
        }
    }
}
