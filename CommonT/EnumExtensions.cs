/*
 * Maps enum values to and from their positions in the list of an enum type's distinct values. This
 * lets parallel arrays, such as display names, be indexed by enum value. Every method goes through
 * Values, so positions skip aliased members.
 */
using System;
using System.Linq;

namespace CommonT
{
    /// <summary>枚举值与显示名称、序号之间的转换</summary>
    public static class EnumExtensions
    {
        /// <summary>枚举值在其类型各值中的位置对应的名称</summary>
        public static TResult Convert<TEnum, TResult>(this TEnum value, TResult[] items)
        {
            // The items array must be in the same order as Values. For example, with values A, B,
            // C and items {"a","b","c"}, B gives "b".
            return items[Array.IndexOf(Values(value.GetType()), value)];
        }

        /// <summary>名称在 names 中的位置对应的枚举值</summary>
        public static T ConvertBack<T>(this Type enumType, object value, string[] names)
        {
            // The position of the name in names selects the enum value at that same position, so
            // names must be parallel to Values.
            return (T)Values(enumType).GetValue(Array.IndexOf(names, value as string));
        }

        /// <summary>枚举值的个数</summary>
        public static int CountItem(this Type enumType)
        {
            return Values(enumType).Length;
        }

        /// <summary>位置 index 上的枚举值</summary>
        public static object Item(this Type enumType, int index)
        {
            return Values(enumType).GetValue(index);
        }

        /// <summary>枚举值的位置</summary>
        public static int Index(this Enum value)
        {
            return Array.IndexOf(Values(value.GetType()), value);
        }

        /// <summary>枚举的各个值，别名(同值的成员)只算一次</summary>
        static object[] Values(Type enumType)
        {
            // Distinct on the boxed values drops members that share a number. The order follows
            // Enum.GetValues.
            return Enum.GetValues(enumType).Cast<object>().Distinct().ToArray();
        }
    }
}
