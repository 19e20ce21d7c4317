/*
 * Builds the SQL that lists the documents of the gbvorgang rows tied to one print-list entry. Each
 * row carries an auswahl flag that starts as false. PrintjobId must be set before Select is read,
 * because the SQL is rebuilt on every read.
 */
using System.Collections.Generic;

using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.MailAddress.Data
{
    public class DokumentAnhängeQuery : IDokumentAnhängeQuery
    {
        public int PrintjobId { get; set; }

        public IEnumerable<object> Parameters { get; }
        public string Select => GetSelect();

        private string GetSelect()
        {
            // PrintjobId is put straight into the text. The join matches on #Auftrag when the
            // print-list row has one, and otherwise on #Adresse. The print-list entry's own
            // #Dokument is left out.
            return $@"
select
	cast(0 as bit) as auswahl,
	gbvorgang.#vorgangsart,
	gbvorgang.id,
	gbvorgang.#Dokument,
	gbvorgang.Datum,
	gbvorgang.Bemerkung,
	gbvorgang.#auftrag,
	gbvorgang.#adresse,
	ISNULL(GBDokument.Name,'') + ISNULL(GBDokument.Dokumenttyp,'') as Name
from gbdruckliste
inner join gbvorgang
on
	(gbdruckliste.#Auftrag is null and gbvorgang.#Adresse = GBDruckliste.#Adresse)
or
	(gbdruckliste.#Auftrag is NOT null AND gbvorgang.#Auftrag = gbdruckliste.#Auftrag)

inner join GBDokument
on
	GBDokument.ID = GBVorgang.#Dokument

where GBDruckliste.ID = {PrintjobId} and GBVorgang.#Dokument <> GBDruckliste.#Dokument";
        }

        public string TableSelect { get; }
    }
}
