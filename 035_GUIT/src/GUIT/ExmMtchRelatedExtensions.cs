/*
 * Provides three groups of extension methods: component-wise math and extremes on
 * ThreeTuple<double>, deep ValueChanged subscription on observable collections, and a depth-first
 * search of the WPF visual tree. Deep subscription hooks the handler to each item's ValueChanged
 * and also hooks a wrapper closure to CollectionChanged, so later additions are hooked and removed
 * items unhooked. Each wrapper is a new delegate, so it is kept in a weak per-collection table
 * keyed by the handler. Unsubscribe must get an equal handler to find the wrapper again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;
using CommonT;

namespace GUIT
{
    public static class ThreeDoubleExtensions
    {
        /// <summary>
        /// Exact comparison with no tolerance; a component of -0.0 also counts as zero.
        /// </summary>
        public static bool IsZero(this ThreeTuple<double> value)
        {
            return value.X == 0 && value.Y == 0 && value.Z == 0;
        }

        public static ThreeTuple<double> Average(this ThreeTuple<double> value1, ThreeTuple<double> value2)
        {
            return new ThreeTuple<double>(0.5 * (value1.X + value2.X), 0.5 * (value1.Y + value2.Y), 0.5 * (value1.Z + value2.Z));
        }
        public static ThreeTuple<double> AbsComponent(this ThreeTuple<double> value)
        {
            return new ThreeTuple<double>(Math.Abs(value.X), Math.Abs(value.Y), Math.Abs(value.Z));
        }

        public static ThreeTuple<double> MixMaxComponent(this ThreeTuple<double> value1, ThreeTuple<double> value2)
        {
            return new ThreeTuple<double>(Math.Max(value1.X, value2.X), Math.Max(value1.Y, value2.Y), Math.Max(value1.Z, value2.Z));
        }

        public static double MaxComponent(this ThreeTuple<double> value)
        {
            return Math.Max(value.X, Math.Max(value.Y, value.Z));
        }

        public static double MaxComponent(this ThreeTuple<double> value1, ThreeTuple<double> value2)
        {
            return MixMaxComponent(value1, value2).MaxComponent();
        }

        public static double MaxAbsComponent(this ThreeTuple<double> value)
        {
            return value.AbsComponent().MaxComponent();
        }

        public static double MaxAbsComponent(this ThreeTuple<double> value1, ThreeTuple<double> value2)
        {
            return MaxComponent(value1.AbsComponent(), value2.AbsComponent());
        }

        /// <summary>
        /// Per axis, the largest magnitude lies at either the minimum or the maximum, so only the
        /// two corners from ExtremeComponent are examined. For (1,-5,2) and (3,0,-1) the corners
        /// are (1,-5,-1) and (3,0,2), and the result is 5. An empty sequence throws
        /// ArgumentException.
        /// </summary>
        public static double MaxAbsComponent(this IEnumerable<ThreeTuple<double>> items)
        {
            Tuple<ThreeTuple<double>, ThreeTuple<double>> extreme = items.ExtremeComponent();
            if (extreme == null)
            {
                throw new ArgumentException();
            }
            return extreme.Item1.MaxAbsComponent(extreme.Item2);
        }

        /// <summary>
        /// Returns the per-axis minimum and maximum as a pair, or null when the sequence is empty.
        /// The sequence is enumerated twice, by Count and by ForAll, so it must yield the same
        /// items both times.
        /// </summary>
        public static Tuple<ThreeTuple<double>, ThreeTuple<double>> ExtremeComponent(this IEnumerable<ThreeTuple<double>> items)
        {
            if (items.Count() == 0)
            {
                return null;
            }
            // The seeds start at the opposite extremes so the first item replaces every component.
            // A NaN component fails every comparison and is never taken.
            ThreeTuple<double> min = new ThreeTuple<double>(Double.MaxValue, Double.MaxValue, Double.MaxValue);
            ThreeTuple<double> max = new ThreeTuple<double>(Double.MinValue, Double.MinValue, Double.MinValue);

            items.ForAll(item =>
                {
                    if (item.X < min.X) min.X = item.X;
                    if (item.Y < min.Y) min.Y = item.Y;
                    if (item.Z < min.Z) min.Z = item.Z;

                    if (item.X > max.X) max.X = item.X;
                    if (item.Y > max.Y) max.Y = item.Y;
                    if (item.Z > max.Z) max.Z = item.Z;
                });

            return Tuple.Create(min, max);
        }
    }

    public static class ValueChangedExtentions
    {
        /// <summary>
        /// Weak keys mean an entry never keeps its collection alive. For each user handler it holds
        /// one wrapper per Subscribe call, because only that exact delegate can later be removed
        /// from CollectionChanged.
        /// </summary>
        private static readonly ConditionalWeakTable<object, Dictionary<Action, List<NotifyCollectionChangedEventHandler>>> collectionHandlers = new ConditionalWeakTable<object, Dictionary<Action, List<NotifyCollectionChangedEventHandler>>>();

        /// <summary>
        /// The wrapper keeps a snapshot of the items that implement IValueChanged. It passes the
        /// pre-event snapshot to CollectionChangedHandler, then retakes it, so a Reset can still
        /// detach from items that are already gone.
        /// </summary>
        private static NotifyCollectionChangedEventHandler AddCollectionHandler(object items, Action handler)
        {
            List<IValueChanged> subscribed = ((IEnumerable)items).OfType<IValueChanged>().ToList();
            NotifyCollectionChangedEventHandler collectionHandler = (sender, e) =>
            {
                CollectionChangedHandler(e, handler, subscribed, (IEnumerable)items);
                subscribed = ((IEnumerable)items).OfType<IValueChanged>().ToList();
            };
            // The lock guards the inner Dictionary and List, which the weak table does not
            // protect. RemoveCollectionHandler takes the same lock.
            lock (collectionHandlers)
            {
                Dictionary<Action, List<NotifyCollectionChangedEventHandler>> map = collectionHandlers.GetOrCreateValue(items);
                List<NotifyCollectionChangedEventHandler> list;
                if (!map.TryGetValue(handler, out list))
                {
                    list = new List<NotifyCollectionChangedEventHandler>();
                    map[handler] = list;
                }
                list.Add(collectionHandler);
            }
            return collectionHandler;
        }

        /// <summary>
        /// Pops the newest wrapper for this handler, so two Subscribe calls need two Unsubscribe
        /// calls, undone in reverse order. Returns null when nothing is recorded for the collection
        /// or the handler.
        /// </summary>
        private static NotifyCollectionChangedEventHandler RemoveCollectionHandler(object items, Action handler)
        {
            lock (collectionHandlers)
            {
                Dictionary<Action, List<NotifyCollectionChangedEventHandler>> map;
                List<NotifyCollectionChangedEventHandler> list;
                if (!collectionHandlers.TryGetValue(items, out map) || !map.TryGetValue(handler, out list) || list.Count == 0)
                {
                    return null;
                }
                NotifyCollectionChangedEventHandler collectionHandler = list[list.Count - 1];
                list.RemoveAt(list.Count - 1);
                if (list.Count == 0)
                {
                    map.Remove(handler);
                }
                return collectionHandler;
            }
        }
        /// <summary>
        /// Subscribing twice with the same handler hooks each item twice, so the handler then runs
        /// twice per value change.
        /// </summary>
        public static void SubscribeValueChangedDeepHandler<TItem, TCollection>(this TCollection items, Action handler) where TItem : IValueChanged where TCollection : IEnumerable<TItem>, INotifyCollectionChanged
        {
            items.CollectionChanged += AddCollectionHandler(items, handler);

            items.ForAll(item => item.ValueChanged += handler);
        }

        public static void UnsubscribeValueChangedDeepHandler<TItem, TCollection>(this TCollection items, Action handler) where TItem : IValueChanged where TCollection : IEnumerable<TItem>, INotifyCollectionChanged
        {
            items.CollectionChanged -= RemoveCollectionHandler(items, handler);
            items.ForAll(item => item.ValueChanged -= handler);
        }

        /// <summary>
        /// The foreach casts every element to IValueChanged, so an element that does not implement
        /// it throws InvalidCastException after the wrapper is already attached.
        /// </summary>
        public static void SubscribeValueChangedDeepHandler<TCollection>(this TCollection items, Action handler) where TCollection : IEnumerable, INotifyCollectionChanged
        {
            items.CollectionChanged += AddCollectionHandler(items, handler);

            foreach (IValueChanged item in items)
            {
                item.ValueChanged += handler;
            }
        }

        public static void UnsubscribeValueChangedDeepHandler<TCollection>(this TCollection items, Action handler) where TCollection : IEnumerable, INotifyCollectionChanged
        {
            items.CollectionChanged -= RemoveCollectionHandler(items, handler);

            foreach (IValueChanged item in items)
            {
                item.ValueChanged -= handler;
            }
        }

        /// <summary>
        /// Runs the user handler once per structural change, before hooking or unhooking any item,
        /// then keeps item subscriptions matched to membership. subscribed is the snapshot from
        /// before this event.
        /// </summary>
        private static void CollectionChangedHandler(NotifyCollectionChangedEventArgs e, Action handler, IEnumerable<IValueChanged> subscribed, IEnumerable items)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Replace:
                    handler();
                    if (NotifyCollectionChangedAction.Add == e.Action || NotifyCollectionChangedAction.Replace == e.Action)
                    {
                        foreach (object newItem in e.NewItems)
                        {
                            // NewItemPlaceholder marks the blank new-item row of an editable WPF
                            // view and is skipped. Any other element that is not IValueChanged
                            // makes the cast throw.
                            if (newItem != CollectionView.NewItemPlaceholder)
                            {
                                ((IValueChanged)newItem).ValueChanged += handler;
                            }
                        }
                    }
                    if (NotifyCollectionChangedAction.Remove == e.Action || NotifyCollectionChangedAction.Replace == e.Action)
                    {
                        foreach (object oldItem in e.OldItems)
                        {
                            if (oldItem != CollectionView.NewItemPlaceholder)
                            {
                                ((IValueChanged)oldItem).ValueChanged -= handler;
                            }
                        }
                    }
                    break;

                // A move only reorders items, so subscriptions stay as they are.
                case NotifyCollectionChangedAction.Move:
                    handler();
                    break;

                // Reset brings no old items, so the snapshot supplies what to detach, and every
                // current IValueChanged item is attached afresh.
                case NotifyCollectionChangedAction.Reset:
                    handler();
                    subscribed.ForAll(item => item.ValueChanged -= handler);
                    items.OfType<IValueChanged>().ForAll(item => item.ValueChanged += handler);
                    break;
            }
        }
    }

    static class VisualExtensions
    {
        /// <summary>
        /// Checks each child, then searches inside it, before moving to the next sibling. For a
        /// parent holding a Border that contains a TextBox, followed by a second TextBox,
        /// GetFirstChild&lt;TextBox&gt; returns the one inside the Border. Returns null when no
        /// descendant is a T.
        /// </summary>
        public static T GetFirstChild<T>(this Visual parent) where T : Visual
        {
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                var child = (Visual)VisualTreeHelper.GetChild(parent, i);
                T correctlyTyped = child as T;
                if (correctlyTyped == null)
                {
                    correctlyTyped = GetFirstChild<T>(child);
                }
                if (correctlyTyped != null)
                {
                    return correctlyTyped;
                }
            }
            return null;
        }
    }
}
