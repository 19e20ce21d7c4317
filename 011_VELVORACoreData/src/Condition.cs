/*
 * Base for SQL conditions: subclasses supply the WHERE text and AddWhereTo appends it. E.g.
 * "SELECT * FROM T" with "A=1" gives "SELECT * FROM T WHERE A=1". An empty or null condition
 * leaves the select unchanged.
 */
using System;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.Core.Data
{
    public abstract class Condition : ICondition
    {
        protected abstract string GetWhere();

        public string Where
        {
            get
            {
                return GetWhere();
            }
        }

        public string AddWhereTo(string select)
        {
            string where = Where;
            if (!String.IsNullOrEmpty(where))
            {
                return String.Format("{0} WHERE {1}", select, where);
            }
            return select;
        }
    }
}
