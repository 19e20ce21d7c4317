// Stands in for Z.EntityFramework.Plus: finds the DbContext a query of a DbSet runs on.
using System.Data.Entity;
using System.Linq;
using System.Reflection;

namespace Z.EntityFramework.Plus
{
    internal static class QueryContext
    {
        private const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// A query built on a DbSet has EF's DbQueryProvider, whose InternalContext is owned by the
        /// DbContext.
        /// </summary>
        public static DbContext Of(IQueryable query)
        {
            var provider = query.Provider;
            var internalContext = provider.GetType().GetProperty("InternalContext", Members).GetValue(provider);
            return (DbContext)internalContext.GetType().GetProperty("Owner", Members).GetValue(internalContext);
        }
    }
}
