// Stand-in for DevExpress (DevExpress.Utils.Extensions.EnumerableExtensions): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.Extensions;

public static class EnumerableExtensions {
    public static void ForEach<T>(this IEnumerable<T> items, Action<T> action) { foreach (var item in items) action(item); }
}
