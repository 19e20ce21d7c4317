/*
 * Builds the SQL that reads the e-invoice fields of one order from GBAuftrag: project, contract,
 * order and purchase numbers, remark settings, and the delivery name, identifiers and address. The
 * order id is written into the text, so Parameters stays null, and an unknown id returns no rows.
 */
using VELVORA.Core.Contracts.Data;
using System.Collections.Generic;

namespace VELVORA.GEObüro.IO.XRechnungen.Data
{
    internal class XRechnungAuftragQuery : ISelectQuery
    {
        public IEnumerable<object> Parameters => null;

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

        public string TableSelect => "SELECT * FROM GBAuftrag";

        public int AuftragId { get; }

        public XRechnungAuftragQuery(int auftragId)
        {
            AuftragId = auftragId;
        }
    }
}
