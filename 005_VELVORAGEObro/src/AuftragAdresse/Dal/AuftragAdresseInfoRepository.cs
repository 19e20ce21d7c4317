using System;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.AuftragAdresse.Dal
{
    /// <summary>
    /// Repository of the remarks that an order keeps for each of its addresses.
    /// </summary>
    public class AuftragAdresseInfoRepository : FkColumnRepository
    {
        public static string AuftragAdresseInfoTableName { get; } = "AuftragAdresseInfo";

        public AuftragAdresseInfoRepository(IDbConnector connector, string fkColumnName, Lazy<IIdSelections> idSelections)
            : base(connector, new AuftragAdresseInfoQuery(fkColumnName, idSelections), fkColumnName, idSelections)
        {
        }
    }
}
