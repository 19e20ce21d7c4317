/*
 * Builds the query that reads the XRechnung fields of one order from GBAuftrag.
 */
using VELVORA.Core.Contracts.Data;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.IO.XRechnungen.Data
{
    class XRechnungAuftragQuery : ISelectQuery
    {
        public int AuftragId { get; }

        public XRechnungAuftragQuery(int auftragId)
        {
            AuftragId = auftragId;
        }

        public IEnumerable<object> Parameters => null;

        /// <summary>
        /// Parameters is null because the id is written straight into the SQL text.
        /// </summary>
        public string Select => $@"
SELECT
	XRechnungProjektnummer,
	XRechnungProjektname,
	XRechnungVertragsnummer,
	XRechnungAuftragsnummer,
	XRechnungBemerkungsart,
	XRechnungGeschäftsnummer,
	XRechnungBestellnummer,
	[XRechnungLieferName],
	[XRechnungLieferKennung],
	[XRechnungLieferKennungID],
	[XRechnungLieferStraßeHausnummer] ,
	[XRechnungLieferinfoPlz],
	[XRechnungLieferinfoOrt],
	[XRechnungLieferinfoLand],
	[XRechnungLieferinfoAdressZusatz1],
	[XRechnungLieferinfoAdressZusatz2],
	[XRechnungVergabenummer],
	[XRechnungBemerkung]
from GBAuftrag
where GBAuftrag.ID = {AuftragId}";
        

        /// <summary>
        /// Unlike Select, this query is limited neither to one order nor to the XRechnung columns.
        /// </summary>
        public string TableSelect => "SELECT * FROM GBAuftrag";
    }
}
