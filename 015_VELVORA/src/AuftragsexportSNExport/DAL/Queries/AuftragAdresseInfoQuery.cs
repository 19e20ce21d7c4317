using VELVORA.Core.Contracts.Data;
using System.Collections.Generic;

namespace VELVORA.AuftragsexportSNExport.DAL.Queries
{
    /// <summary>
    /// Returns only addresses that have a representative. The join matches both the address and
    /// the order, so only address types of this order are returned; DISTINCT removes exact
    /// duplicates.
    /// </summary>
    public class AuftragAdresseInfoQuery : ISelectQuery
    {
        public int AuftragId { get; set; }
        public IEnumerable<object> Parameters { get; }

        public string Select => $@"
SELECT 
    DISTINCT GBAuftragAdresseInfo.[#Adresse#Vertreter] AS AdresseVertreterId, 
    GBAuftragAdresseInfo.[#Adresse] AS AdresseId,
    GBAdresstyp.Kurzname AS Adresstyp
FROM GBAuftragAdresseInfo
JOIN GBAuftragAdresse
    ON GBAuftragAdresse.[#Adresse] = GBAuftragAdresseInfo.[#Adresse]
    AND GBAuftragAdresse.[#Auftrag] = GBAuftragAdresseInfo.[#Auftrag]
JOIN [dbo].[GBAdresstyp] 
    ON GBAdresstyp.ID = GBAuftragAdresse.[#Adresstyp]
WHERE GBAuftragAdresseInfo.[#Auftrag] = {AuftragId}
    AND GBAuftragAdresseInfo.[#Adresse#Vertreter] IS NOT NULL";

        public string TableSelect { get; }
    }
}
