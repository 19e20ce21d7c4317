/*
 * Builds SQL Server text for addresses. Select lists the addresses linked to the order in
 * AuftragId, each with its street, postcode and town switched to the post-box fields when a
 * post-box postcode or town exists. Each row also gets its first phone, mobile and email entry and
 * a comma-joined list of its address types in that order. GetSelectAdresseById applies the same
 * shaping to one address ID. Both write the IDs straight into the SQL and reuse
 * AdresseKommunikationSelect as a correlated subquery.
 */
using VELVORA.Core.Contracts.Data;
using System.Collections.Generic;

namespace VELVORA.AuftragsexportSNExport.DAL.Queries
{
    public class AdressQuery : ISelectQuery
    {
        public int AuftragId { get; set; }
        /// <summary>
        /// Only valid inside a query with GBAdresse in scope, since it correlates on GBAdresse.ID.
        /// It returns the _Wert of the lowest-ID row of the given Typ, or NULL when there is none,
        /// so an address with several entries of one type yields only the first.
        /// </summary>
        private string AdresseKommunikationSelect(int typ) => $@"
        SELECT TOP 1 GBAdresseKommunikation._Wert
        FROM GBAdresseKommunikation
        WHERE GBAdresseKommunikation.#Adresse = GBAdresse.ID
            AND GBAdresseKommunikation.Typ = {typ}
        ORDER BY GBAdresseKommunikation.ID ASC
";
        public IEnumerable<object> Parameters { get; }

        /// <summary>
        /// DISTINCT in adr folds the duplicate rows an address gets when the order links it under
        /// several types. STUFF over FOR XML PATH joins ', ' + Kurzname, sorted by Sortierung then
        /// Kurzname, and cuts the first two characters, so types AB and CD give ', AB, CD' and then
        /// 'AB, CD'. Auswahl is a constant false bit.
        /// </summary>
        public string Select => $@"
DECLARE @id INT = {AuftragId};

SELECT 
    CAST(0 AS BIT) AS Auswahl,
    adr.*,
    STUFF((
        /* Alle Adresstypen der Adressen vom Auftrag und deren Abschnitten */ 
        SELECT
					', ' + GBAdresstyp.Kurzname
        FROM GBAuftrag 
        join GBAuftragAdresse aa
        ON 
          GBAuftrag.ID = aa.#Auftrag
        JOIN GBAdresstyp 
        ON
		  GBAdresstyp.ID = aa.#Adresstyp
    
        WHERE
			aa.#Adresse = adr.ID 
            AND 
            (GBAuftrag.ID = @id)
    
    ORDER BY GBAdresstyp.Sortierung, GBAdresstyp.Kurzname
        FOR XML PATH('')
    ), 1, 2, '') AS Adresstypen


FROM

(
/*  Alle Adressen vom Auftrag und deren Abschnitten */

SELECT distinct
    GBAdresse.ID,
    GBAdresse.Nachname,
		GBAdresse.Vorname,
    GBAdresse.Firma,
    GBAdresse.Abteilung,
    CASE
			WHEN GBAdresse.PostfachPLZ IS NOT NULL OR GBAdresse.PostfachOrt IS NOT NULL
      THEN 'Postfach' ELSE GBAdresse.Strasse END AS Strasse,
    CASE
			WHEN GBAdresse.PostfachPLZ IS NOT NULL OR GBAdresse.PostfachOrt IS NOT NULL
      THEN GBAdresse.Postfach ELSE GBAdresse.Hausnr END AS Hausnummer,
		COALESCE(GBAdresse.PostfachPLZ, GBAdresse.PLZ) AS Postleitzahl,
		COALESCE(GBAdresse.PostfachOrt, GBAdresse.Ort) AS Ort,
    GBLand.SAPid AS Land,
    GBAdresse.#PAnrede,
    GBAdresse.#PAnrede#PAnrede2,
    ({AdresseKommunikationSelect(TelefonTyp)}) AS Telefonnummer,
    ({AdresseKommunikationSelect(HandyTyp)}) AS Handynummer,
    ({AdresseKommunikationSelect(EmailTyp)}) AS Email

FROM GBAuftrag
JOIN GBAuftragAdresse
ON
	GBAuftragAdresse.#Auftrag = GBAuftrag.ID

JOIN GBAdresse
ON
	GBAdresse.ID = GBAuftragAdresse.#Adresse

LEFT OUTER JOIN GBLand
ON
	GBLand.ID = GBAdresse.#Land

WHERE 
	GBAuftrag.ID = @id

GROUP BY 
    GBAuftrag.ID,
    GBAdresse.ID,
    GBAdresse.Nachname,
    GBAdresse.Vorname,
    GBAdresse.Firma,
    GBAdresse.Abteilung,
    GBAdresse.Strasse,
    GBAdresse.Hausnr,
    GBAdresse.Postfach,
    GBAdresse.PLZ,
    GBAdresse.Ort,
    GBAdresse.PostfachPLZ,
    GBAdresse.PostfachOrt,
    GBLand.SAPid,
    GBAdresse.#PAnrede,
    GBAdresse.[#PAnrede#PAnrede2],
    GBAuftrag.Abschnitt,
    GBAuftrag.[#Auftrag#Hauptauftrag]
) adr;
";

        public string TableSelect { get; }
        /// <summary>
        /// Typ values passed to AdresseKommunikationSelect for the three communication columns.
        /// </summary>
        private const int TelefonTyp = 0;
        private const int HandyTyp = 1;
        private const int EmailTyp = 3;

        /// <summary>
        /// Unlike Select, this leaves out Abteilung, the salutation keys and the type list, and
        /// returns no row for an unknown ID.
        /// </summary>
        public string GetSelectAdresseById(int id)
        {
            return $@"
SELECT
		GBAdresse.ID,
    GBAdresse.Nachname,
    GBAdresse.Vorname,
    GBAdresse.Firma,
    CASE
			WHEN GBAdresse.PostfachPLZ IS NOT NULL OR GBAdresse.PostfachOrt IS NOT NULL
      THEN 'Postfach' ELSE GBAdresse.Strasse END AS Strasse,
    CASE
			WHEN GBAdresse.PostfachPLZ IS NOT NULL OR GBAdresse.PostfachOrt IS NOT NULL
      THEN GBAdresse.Postfach ELSE GBAdresse.Hausnr END AS Hausnummer,
		COALESCE(GBAdresse.PostfachPLZ, GBAdresse.PLZ) AS Postleitzahl,
		COALESCE(GBAdresse.PostfachOrt, GBAdresse.Ort) AS Ort,
    GBLand.SAPid AS Land,
    ({AdresseKommunikationSelect(TelefonTyp)}) AS Telefonnummer,
		({AdresseKommunikationSelect(HandyTyp)}) AS Handynummer,
    ({AdresseKommunikationSelect(EmailTyp)}) AS Email
FROM GBAdresse
LEFT OUTER JOIN GBLand ON GBLand.ID = GBAdresse.#Land
WHERE GBAdresse.ID = {id}
";
        }
    }
}
