/*
 * Describes a select of the [_GBArtikel] rows belonging to one Leistungsverzeichnis, with the id
 * formatted straight into the SQL text and also kept as Id; no parameters and no table select are
 * supplied.
 */
using VELVORA.Core.Contracts.Data;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Data.Models
{
    class ArtikelsQuery : ISelectQuery, IIdSupporting
    {
        private const string select = @"
SELECT * 
FROM [_GBArtikel] 
WHERE #Leistungsverzeichnis = {0}";

        public IEnumerable<object> Parameters => null;
        public string Select { get; private set; }
        public string TableSelect => null;

        private object id;
        public object Id { get => id; set => _ = id; }

        public ArtikelsQuery(int lvId)
        {
            Select = string.Format(select, lvId);
            id = lvId;
        }
    }
}
