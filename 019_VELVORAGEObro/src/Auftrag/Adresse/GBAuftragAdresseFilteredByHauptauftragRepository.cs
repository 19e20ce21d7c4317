/*
 * Repository that binds the main-order address query to a foreign-key column by passing the
 * connector, query, column name and id selection to FkColumnRepository.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.AuftragAdresse.Dal;
using 		VELVORA.GEObüro.Contracts.Data;
using System;

namespace VELVORA.GEObüro.Auftrag.Adresse
{
    public class GBAuftragAdresseFilteredByHauptauftragRepository : FkColumnRepository
    {

        public static string AuftragAdresseHauptauftragTableName { get;} = "AuftragAdresseHauptauftrag";


        public GBAuftragAdresseFilteredByHauptauftragRepository(IDbConnector connector, GBAuftragAdresseFilteredByHauptauftragQuery query, string fkColumnName, Lazy<IIdSelections> idSelections) : base(connector, query, fkColumnName, idSelections)
        {

        }
    }
}
