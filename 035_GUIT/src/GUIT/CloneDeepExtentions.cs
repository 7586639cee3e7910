/*
 * Deep-clones a sequence lazily by calling each item's own Clone as the result is enumerated.
 */
using System.Collections.Generic;
using System.Linq;

namespace GUIT
{
	public static class CloneDeepExtentions
	{
        public static IEnumerable<T> CloneDeep<T>(this IEnumerable<T> items) where T : ICloneDeep<T>
        {
            return items.Select(item => item.Clone());
        }
	}
}
