/*
 * Adds a gesperrt flag to cost centres and moves the start time of each diary row onto the day
 * stored in Datum.
 */
using System;
using System.Windows.Forms;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data {
    class Migration_210921 : IMigration {
        public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
        {
            //weil AddColumn im SQLSchemaProcessor, was verwendet wird, keine Standardparameter beachtet, muss die Spalte von Hand hinzugeügt werden
            dictionary.Add("96A236FC-7B6E-44D4-ABAF-7384EA1507CD", AddGesperrtToKostenstelle);
            dictionary.Add("6B4F9E2C-9903-40D1-B21E-3BE2D91A5F87", KorrigiereStartUhrzeit);
        }

        /// <summary>
        /// NOT NULL with default 0 sets every existing cost centre to 0, so the column can be added
        /// to a filled table.
        /// </summary>
        MigrationItem AddGesperrtToKostenstelle(Guid guid) {
            string[] cmds = {
                @"
alter table GBKostenstelle
  add gesperrt bit not null default(0);
"
            };
            return new GEObüro.Data.OleDb.SQLMigrationItem(guid, "Feld 'gesperrt' zu Kostenstelle hinzufügen.", cmds);
        }

        /// <summary>
        /// Subtracting midnight of Start_Uhrzeit leaves only its time of day, which is then added
        /// to Datum. For example, a start of 08:15 stored on a different day becomes 08:15 on
        /// Datum's day. Rows whose dates already match, or where either value is NULL, are left
        /// unchanged.
        /// </summary>
        MigrationItem KorrigiereStartUhrzeit(Guid guid) {
            string[] cmds = {
                @"
UPDATE gbtagezeile
SET Start_Uhrzeit = Datum + (Start_Uhrzeit - cast(cast(Start_Uhrzeit as date) as smalldatetime))
where Datum <> cast(cast(Start_Uhrzeit as date) as smalldatetime);
"
            };
            return new GEObüro.Data.OleDb.SQLMigrationItem(guid, "'Start_Uhrzeit' der GBTagezeilen korrigieren", cmds);
        }
    }
}
