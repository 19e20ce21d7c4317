/*
 * Registers one step that rewrites the stored setting AbgabeartAusgeben through MigrateValue,
 * turning an old boolean true into the text Bezeichnung.
 */
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using System;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Data
{
    internal class Migration_210729_1600 : IMigration
    {
        public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
        {
            dictionary.Add("0CC91B49-4A10-4FF7-A01A-BD7527FA7072", (o) => new GEObüroEinstellungenElementMigrationsItem(o, "AbgabeartAusgeben",MigrateValue));
        }

        /// <summary>
        /// Compares case-insensitively with Boolean.TrueString, so "True" or "true" becomes
        /// "Bezeichnung", while "False" and any other text pass through unchanged; a null value
        /// throws at ToLower.
        /// </summary>
        private string MigrateValue(string value)
        {
            if (value.ToLower() == Boolean.TrueString.ToLower())
                return "Bezeichnung";
            else
                return value;
        }

        private MigrationItem CreateGBVorgangDatumIndex(Guid guid)
        {
            // IndexProperty yields NULL when the index is missing, so the CREATE runs only once
            // and repeating the statement does not fail.
            return new SQLMigrationItem(guid, "Index für Datum in GBVorgang erstellen.", new string[]
            {
                @"
If IndexProperty(Object_Id('GBVorgang'), 'GBVorgang_Datum_idx', 'IndexID') Is Null
BEGIN
	CREATE NONCLUSTERED INDEX GBVorgang_Datum_idx
	ON [dbo].[GBVorgang] ([Datum])
	INCLUDE ([ID],[#Vorgangsart]);
END
"
            });
        }
    }
}
