using System.Collections.Generic;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Suche.Data
{
    /// <summary>
    /// The select of a search result. The search builds its statement as finished SQL text, so the
    /// query holds the last statement handed to the repository and has no parameters of its own.
    /// </summary>
    public class SucheErgebnisQuery : ISelectQuery
    {
        public IEnumerable<object> Parameters => null;

        public string Select { get; set; }

        public string TableSelect => null;
    }
}
