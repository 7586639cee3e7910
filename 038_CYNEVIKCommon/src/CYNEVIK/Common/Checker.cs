/*
 * Throws an exception of type T, built by reflection, when the condition is false. The arguments
 * go to T's constructor in this order: paramName, then message.
 */
using System;

namespace CYNEVIK.Common
{
    public class Checker
    {
        public static void Check<T>(bool condition, string paramName) where T : SystemException
        {
            if (!condition)
                throw Activator.CreateInstance(typeof (T), new object[] {paramName}) as T;
        }

        public static void Check<T>(bool condition, string paramName, string message) where T : ArgumentException
        {
            if (!condition)
                throw Activator.CreateInstance(typeof (T), new object[] {paramName, message}) as T;
        }
    }
}
