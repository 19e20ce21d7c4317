/*
 * Binds the Gemarkung address query to the FkColumnRepository base, passing connector, query,
 * foreign-key column name and ID selections through. The static property exposes the name
 * "AuftragAdresseGemarkung".
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.AuftragAdresse.Dal;
using VELVORA.GEObüro.Contracts.Data;
using System;

namespace VELVORA.GEObüro.Auftrag.Adresse
{
    public class GBAuftragAdresseGemarkungRepository : FkColumnRepository
    {
        public static string AuftragAdresseGemarkungTableName { get; } = "AuftragAdresseGemarkung";

        public GBAuftragAdresseGemarkungRepository(
            IDbConnector connector, GBAuftragAdresseGemarkungQuery query, string fkColumnName, Lazy<IIdSelections> idSelections)
            : base(connector, query, fkColumnName, idSelections)
        { }
    }
}
