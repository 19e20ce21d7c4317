using System.Collections.Generic;

namespace VELVORA.Core.Collections.Extensions
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// Adds the items one by one, in their order (a BindingList raises ListChanged for each).
        /// </summary>
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (T item in items)
                collection.Add(item);
        }
    }
}
