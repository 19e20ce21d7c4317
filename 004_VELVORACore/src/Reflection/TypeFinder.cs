using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.Core.Reflection
{
    /// <summary>
    /// Finds the type of the items of a list.
    /// </summary>
    public static class TypeFinder
    {
        /// <summary>
        /// The T of an IEnumerable&lt;T&gt; the list implements, else the type of its first item,
        /// else null.
        /// </summary>
        public static Type GetGenericTypeFrom(IEnumerable enumerable)
        {
            var itemType = enumerable?.GetType().GetInterfaces()
                .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                .Select(i => i.GetGenericArguments()[0])
                .FirstOrDefault(t => t != typeof(object));
            return itemType ?? enumerable?.Cast<object>().FirstOrDefault()?.GetType();
        }
    }
}
