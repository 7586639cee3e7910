using System;

namespace CommonT
{
    /// <summary>枚举值与显示名称、序号之间的转换</summary>
    public static class EnumExtensions
    {
        /// <summary>枚举值在其类型各值中的位置对应的名称</summary>
        public static TResult Convert<TEnum, TResult>(this TEnum value, TResult[] items)
        {
            return items[Array.IndexOf(Enum.GetValues(value.GetType()), value)];
        }

        /// <summary>名称在 names 中的位置对应的枚举值</summary>
        public static T ConvertBack<T>(this Type enumType, object value, string[] names)
        {
            return (T)Enum.GetValues(enumType).GetValue(Array.IndexOf(names, value as string));
        }

        /// <summary>枚举值的个数</summary>
        public static int CountItem(this Type enumType)
        {
            return Enum.GetValues(enumType).Length;
        }

        /// <summary>位置 index 上的枚举值</summary>
        public static object Item(this Type enumType, int index)
        {
            return Enum.GetValues(enumType).GetValue(index);
        }

        /// <summary>枚举值的位置</summary>
        public static int Index(this Enum value)
        {
            return Array.IndexOf(Enum.GetValues(value.GetType()), value);
        }
    }
}
