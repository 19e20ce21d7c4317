using System;
using System.Collections.Generic;
using SqlKata;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.AuftragAdresse.Dal
{
    /// <summary>
    /// The remarks of the order and address pairs of the selected orders or addresses, as the
    /// foreign key column names them.
    /// </summary>
    public class AuftragAdresseInfoQuery : ISelectQuery
    {
        private readonly string fkColumnName;
        private readonly Lazy<IIdSelections> idSelections;

        public AuftragAdresseInfoQuery(string fkColumnName, Lazy<IIdSelections> idSelections)
        {
            this.fkColumnName = fkColumnName;
            this.idSelections = idSelections;
        }

        public IEnumerable<object> Parameters { get; private set; }

        /// <summary>
        /// Read Select before Parameters; each read builds the query anew.
        /// </summary>
        public string Select
        {
            get
            {
                var compiled = new Query("GBAuftragAdresseInfo AS t")
                    .Select("t.*")
                    .WhereIn("t." + fkColumnName, idSelections.Value.Ids ?? new int[0])
                    .Compile(false);
                Parameters = compiled.Bindings;
                return compiled.RawSql;
            }
        }

        public string TableSelect => "SELECT * FROM GBAuftragAdresseInfo";
    }
}
