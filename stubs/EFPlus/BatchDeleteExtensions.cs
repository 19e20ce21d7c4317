// Stands in for Z.EntityFramework.Plus: deletes the rows a query selects, at once.
using System.Linq;

namespace Z.EntityFramework.Plus
{
    public static class BatchDeleteExtensions
    {
        /// <summary>
        /// Deletes every entity the query selects and saves the context; returns their number.
        /// </summary>
        public static int Delete<T>(this IQueryable<T> query) where T : class
        {
            var context = QueryContext.Of(query);
            var entities = query.ToList();
            context.Set<T>().RemoveRange(entities);
            context.SaveChanges();
            return entities.Count;
        }
    }
}
