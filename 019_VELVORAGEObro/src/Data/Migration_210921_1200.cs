/*
 * Registers two SQL steps: one adds a gesperrt flag to GBKostenstelle, the other moves stored
 * start times in GBTagezeile onto the row's Datum.
 */
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using System;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Data
{
    internal class Migration_210921_1200 : IMigration
    {
        public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
        {
            dictionary.Add("96A236FC-7B6E-44D4-ABAF-7384EA1507CD", AddGesperrtToKostenstelle);
            dictionary.Add("6B4F9E2C-9903-40D1-B21E-3BE2D91A5F87", KorrigiereStartUhrzeit);
        }

        /// <summary>
        /// NOT NULL with default 0, so every existing row gets gesperrt 0.
        /// </summary>
        private MigrationItem AddGesperrtToKostenstelle(Guid guid)
        {
            return new SQLMigrationItem(guid, "Feld 'gesperrt' zu Kostenstelle hinzufügen.", new string[]
            {
                @"
alter table GBKostenstelle
  add gesperrt bit not null default(0);
"
            });
        }

        /// <summary>
        /// Adds the time of day of Start_Uhrzeit, its value minus its own midnight, to Datum. If
        /// Datum is day D at midnight and Start_Uhrzeit holds another day at 08:30, the result is D
        /// 08:30. Rows where Datum already equals that midnight are skipped.
        /// </summary>
        private MigrationItem KorrigiereStartUhrzeit(Guid guid)
        {
            return new SQLMigrationItem(guid, "'Start_Uhrzeit' der GBTagezeilen korrigieren", new string[]
            {
                @"
UPDATE gbtagezeile
SET Start_Uhrzeit = Datum + (Start_Uhrzeit - cast(cast(Start_Uhrzeit as date) as smalldatetime))
where Datum <> cast(cast(Start_Uhrzeit as date) as smalldatetime);
"
            });
        }
    }
}
