/*
 * Binds the Hauptauftrag-filtered address query to the FkColumnRepository base, which receives the
 * connector, the query, the foreign-key column name and the ID selections as given. The static
 * property exposes the name "AuftragAdresseHauptauftrag".
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.AuftragAdresse.Dal;
using VELVORA.GEObüro.Contracts.Data;
using System;

namespace VELVORA.GEObüro.Auftrag.Adresse
{
    public class GBAuftragAdresseFilteredByHauptauftragRepository : FkColumnRepository
    {
        public static string AuftragAdresseHauptauftragTableName { get; } = "AuftragAdresseHauptauftrag";

        public GBAuftragAdresseFilteredByHauptauftragRepository(
            IDbConnector connector, GBAuftragAdresseFilteredByHauptauftragQuery query, string fkColumnName, Lazy<IIdSelections> idSelections)
            : base(connector, query, fkColumnName, idSelections)
        { }
    }
}
