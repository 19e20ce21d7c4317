/*
 * Registers two steps: adding a hide flag to GBArtikelstamm, and rewriting the
 * NebenkostenAutoAuswahl values stored in GBRechnungsdaten.Konfig.
 */
using System;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data
{
    public class Migration_4_1_3 : IMigration
    {
        #region IMigration Members
        public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
        {
            dictionary.Add("D90A8EF7-1C92-40C8-9CB8-01B5F78CA0BE", AddAusblendenToArtikelstamm);
            dictionary.Add("3A927FF8-B5C2-49CF-A954-81CEAB2AD127", ChangeRechnungsdatenNebenkostenAutoAuswahl);
        }

        private MigrationItem AddAusblendenToArtikelstamm(Guid guid)
        {
            // The NOT NULL column with default 0 already gives existing rows 0, so the following
            // UPDATE sets that same value again on every row.
            return new SQLMigrationItem(guid, "Spalte 'ausblenden' für Artikelstamm bereitstellen", new[] { "ALTER TABLE GBArtikelstamm ADD ausblenden bit default 0 not null", "UPDATE GBArtikelstamm set ausblenden = 0" }, null, null);
        }
        
        /// <summary>
        /// Da nun mehr als 2 Möglichkeiten für den Schalter existieren muss er nun
        /// mit 'Ja','Nein' und 'VorbelegungsMitarbeiter' bestückt sein.
        /// Evtl vorhandene 'An' werden in 'Ja', 'Aus' in 'Nein' umgewandelt
        /// </summary>
        private MigrationItem ChangeRechnungsdatenNebenkostenAutoAuswahl(Guid guid)
        {
            // Both updates cover every row and replace whole tags.
            // '<NebenkostenAutoAuswahl>An</NebenkostenAutoAuswahl>' becomes the Ja tag and 'Aus'
            // becomes 'Nein', while any other value is left as it is. The cast to varchar(max)
            // lets REPLACE work on the XML text.
            const string sqlJa = @"update gbrechnungsdaten set Konfig = replace(cast(Konfig as varchar(max)),'<NebenkostenAutoAuswahl>An</NebenkostenAutoAuswahl>','<NebenkostenAutoAuswahl>Ja</NebenkostenAutoAuswahl>')";
            const string sqlNein = @"update gbrechnungsdaten set Konfig = replace(cast(Konfig as varchar(max)),'<NebenkostenAutoAuswahl>Aus</NebenkostenAutoAuswahl>','<NebenkostenAutoAuswahl>Nein</NebenkostenAutoAuswahl>')";
            return new SQLMigrationItem(guid, "Schalter 'Automatische Nebenkostenauswahl' in Ansätzen anpassen", new[] { sqlJa, sqlNein }, null, null);
        }

        #endregion
    }
}
