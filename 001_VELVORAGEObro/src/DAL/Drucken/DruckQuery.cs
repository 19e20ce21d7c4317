/*
 * Builds the SQL for one user's pending print list. It returns rows of gbdruckliste that belong to
 * SelectedUserId and either have no print host yet or carry a failure message other than
 * 'Ausgeführt', limited to drucken true or null and sorted newest first. The address expression is
 * fixed at construction. The employee-address filter is decided again on every read of Select,
 * because the delegate is called each time. TableSelect reads a narrower set of columns from the
 * same table.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts;
using System;
using System.Collections.Generic;

namespace VELVORA.GEObüro.DAL.Drucken
{
    public class DruckQuery : IDruckQuery
    {
        readonly string adressName;
        private readonly Func<bool> mitarbeiterAdresseAnzeigen;

        /// <summary>
        /// Each read rebuilds the text and writes the current SelectedUserId into it as a number.
        /// When mitarbeiterAdresseAnzeigen() returns false, rows whose #Adresse appears in
        /// GBMitarbeiter are left out, while rows with no address are kept.
        /// </summary>
        public string Select => $@"
SELECT gbdruckliste.ID, drucken, gbdokument.Name DokumentName, gbdokument.Id DokumentId, gbdokument.DokumentTyp DokumentTyp, gbdruckliste.Datum,
			GBAuftrag.Nummer Auftrag, 
			{adressName} Adresse,
			gbdruckliste.DruckHost,
			gbdruckliste.DruckStart,
			gbdruckliste.DruckMeldung,
			gbdruckliste.#Benutzer#Übergeben_von
FROM gbdruckliste
JOIN gbdokument on gbdokument.ID=#Dokument
LEFT JOIN GBAuftrag on GBAuftrag.ID=#Auftrag 
LEFT JOIN GBAdresse on GBAdresse.ID=#Adresse 
JOIN GBDruckart on GBDruckart.ID=GBDruckliste.#Druckart 
WHERE gbdruckliste.#Benutzer={SelectedUserId} 	
	/* Wenn noch nicht einem Druck-Computer zugewiesen oder Druck fehlerhaft */
	AND (DruckHost IS NULL 
		OR gbdruckliste.drucken is NULL AND (gbdruckliste.DruckMeldung IS NOT NULL AND gbdruckliste.DruckMeldung <> 'Ausgeführt'))
	AND (gbdruckliste.drucken=1 OR gbdruckliste.drucken is NULL){(mitarbeiterAdresseAnzeigen() ? string.Empty : @" AND (#Adresse is null or #Adresse not in (select #Adresse from GBMitarbeiter))")}
ORDER BY GBDruckliste.ID desc
";

        public string TableSelect => "SELECT Id, drucken,DruckStart,DruckHost,#Benutzer#Übergeben_von FROM gbdruckliste";

        public int SelectedUserId { get; set; }

        public int GEObüroUserId { get; }

        /// <summary>
        /// All values are written straight into the SQL text, so no positional parameters are
        /// supplied.
        /// </summary>
        public IEnumerable<object> Parameters => null;

        public DruckQuery(string adressName, Func<bool> mitarbeiterAdresseAnzeigen, int userId)
        {
            // Both ids start equal, but only SelectedUserId can change later. GEObüroUserId keeps
            // the constructor's id.
            SelectedUserId = userId;
            GEObüroUserId = userId;
            // Any {0} in the given expression becomes the SQL fragment ' ' + so that parts can be
            // joined with a space. A template without a placeholder passes through unchanged.
            this.adressName = string.Format(adressName, "' ' + ");
            this.mitarbeiterAdresseAnzeigen = mitarbeiterAdresseAnzeigen;
        }
    }
}
