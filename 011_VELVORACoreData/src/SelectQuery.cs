/*
 * Holds a SELECT text, an optional table select and a parameter sequence the caller may replace;
 * Select is set only by the constructor.
 */
using VELVORA.Core.Contracts.Data;
using System.Collections.Generic;

namespace VELVORA.Core.Data
{
    public class SelectQuery : ISelectQuery
    {
        public IEnumerable<object> Parameters { get; set; }
        public string Select { get; private set; }
        public string TableSelect { get; }

        public SelectQuery(string select, string tableSelect = null)
        {
            TableSelect = tableSelect;
            Select = select;
        }
    }
}
