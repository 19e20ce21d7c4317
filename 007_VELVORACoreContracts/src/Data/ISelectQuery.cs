/*
 * Exposes a select string, a table select string, and its parameters as objects.
 */
using System.Collections.Generic;

namespace VELVORA.Core.Contracts.Data
{
    public interface ISelectQuery
    {
        IEnumerable<object> Parameters { get; }
        string Select { get; }
        string TableSelect { get; }
    }
}
