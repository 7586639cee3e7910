/*
 * Lets deserialization code read a named entry straight into a variable, either by ref into an
 * assigned field or by out into an unassigned one. The object returned by
 * SerializationInfo.GetValue is cast to T.
 */
using System.Runtime.Serialization;

namespace CommonT
{
    /// <summary>info.GetValue(name, ref field)</summary>
    public static class SerializationInfoExtensions
    {
        public static void GetValue<T>(this SerializationInfo info, string name, ref T value)
        {
            // The requested type is typeof(T), so the stored entry must be convertible to T.
            value = (T)info.GetValue(name, typeof(T));
        }
    }

    /// <summary>info.GetValue(name, out field)（C# 不能按 ref/out 重载，故另设一类）</summary>
    public static class SerializationInfoOutExtensions
    {
        public static void GetValue<T>(this SerializationInfo info, string name, out T value)
        {
            value = (T)info.GetValue(name, typeof(T));
        }
    }
}
