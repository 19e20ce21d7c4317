/*
 * Loads a single scalar query result, rewritten by the data context, into a typed Value; Range is
 * a plain start/end pair.
 */
using System;

namespace VELVORA.GEObüro.ManagementCockpit.Models
{
    public class GenericManagementDescription<T> : ManagementDescription
    {
        readonly IDataContext dataContext;
        public T Value {
            get;
            set;
        }

        /// <summary>
        /// Exposes the rewritten query text without running it.
        /// </summary>
        public override string Sql
        {
            get { return dataContext.GetSelect(SqlSource); }
        }

        public GenericManagementDescription(IDataContext dataContext)
        {
            this.dataContext = dataContext;
        }

        public override void Load()
        {
            Value = GetValue(dataContext.GetValue(SqlSource));
        }

        /// <summary>
        /// Null, and any value Convert.ChangeType rejects (such as DBNull), fall back to
        /// default(T). A decimal 12.7 with T int becomes 13.
        /// </summary>
        T GetValue(object value)
        {
            object result = null;
            if (value != null)
            {
                try
                {
                    result = Convert.ChangeType(value, typeof(T));
                }
                catch { }
            }
            if (result == null)
            {
                result = default(T);
            }
            return (T)result;
        }
    }

    class Range<T>
    {
        public T Start { get; set; }

        public T End { get; set; }
    }
}
