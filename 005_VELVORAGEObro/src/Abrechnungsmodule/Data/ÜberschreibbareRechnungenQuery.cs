using System.Collections.Generic;

using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Abrechnungsmodule.Data
{
	/// <summary>
	/// Selects the invoices of one job that a new invoice could overwrite, newest first. An
	/// invoice is locked once it is paid or evaluated in the invoice book (a payment booking or a
	/// booking no longer marked to be booked); BenutzerName names the user who has its document
	/// open, as the document monitor records it.
	/// </summary>
	public class ÜberschreibbareRechnungenQuery : ISelectQuery
	{
		public int AuftragId { get; set; }

		public ÜberschreibbareRechnungenQuery(int auftragId)
		{
			AuftragId = auftragId;
		}

		public IEnumerable<object> Parameters => new object[] { AuftragId };

		public string Select => @"
	select GBRechnung.ID
				, GBRechnung.#Auftrag
				, GBRechnung.#Vorgang
				, GBRechnung.Nummer
				, cast(case when exists (select 1 from GBBuchung
						where GBBuchung.#Rechnung = GBRechnung.ID and (GBBuchung.#Buchungsart = -1 or GBBuchung.buchen = 0))
					then 1 else 0 end as bit) Gesperrt
				, (select top 1 GBBenutzer.Name
						from GBDokumentMonitor
						join GBBenutzer on GBDokumentMonitor.#Benutzer#Bearbeiter = GBBenutzer.ID
						join GBDokumentInfo on GBDokumentMonitor.#DokumentInfo = GBDokumentInfo.ID
						where GBDokumentInfo.#Dokument = GBVorgang.#Dokument) BenutzerName
			from GBRechnung
			join GBVorgang on GBVorgang.ID = GBRechnung.#Vorgang
			where GBRechnung.#Auftrag = ? and GBVorgang.#Vorgangsart <> 5
			order by GBRechnung.ID desc
";

		public string TableSelect => null;
	}
}
