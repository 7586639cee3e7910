/*
 * Extension methods for BusinessCollection<T>. CloneDeep wraps the result of
 * CloneDeepExtentions.CloneDeep in a new BusinessCollection. The subscribe and unsubscribe pair
 * forward to the two-type-parameter overloads in ValueChangedExtentions, with the collection type
 * fixed to BusinessCollection<T>.
 */
using System;

namespace GUIT
{
    public static class BusinessCollectionExtensions 
    {
        public static BusinessCollection<T> CloneDeep<T>(this BusinessCollection<T> items) where T : ICloneDeep<T>
        {
            return new BusinessCollection<T>(CloneDeepExtentions.CloneDeep<T>(items));
        }

        public static void SubscribeValueChangedDeepHandler<T>(this BusinessCollection<T> items, Action handler) where T : IValueChanged
        {
            items.SubscribeValueChangedDeepHandler<T, BusinessCollection<T>>(handler);
        }

        public static void UnsubscribeValueChangedDeepHandler<T>(this BusinessCollection<T> items, Action handler) where T : IValueChanged
        {
            items.UnsubscribeValueChangedDeepHandler<T, BusinessCollection<T>>(handler);
        }
    }
}
