// Stands in for Z.EntityFramework.Plus: sets columns of the rows a query selects, at once.
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Z.EntityFramework.Plus
{
    public static class BatchUpdateExtensions
    {
        /// <summary>
        /// Gives every entity the query selects the members that updateFactory (a member
        /// initialisation like o => new T { A = null }) assigns, and saves the context; returns
        /// their number.
        /// </summary>
        public static int Update<T>(this IQueryable<T> query, Expression<Func<T, T>> updateFactory) where T : class
        {
            var init = (MemberInitExpression)updateFactory.Body;
            var context = QueryContext.Of(query);
            var factory = updateFactory.Compile();
            var entities = query.ToList();
            foreach (var entity in entities)
            {
                var values = factory(entity);
                foreach (var binding in init.Bindings.OfType<MemberAssignment>())
                {
                    var property = (PropertyInfo)binding.Member;
                    property.SetValue(entity, property.GetValue(values));
                }
            }

            context.SaveChanges();
            return entities.Count;
        }
    }
}
