/*
 * Registers two data corrections. One clears the Lagerort reference on every Auftrag row that is
 * an Abschnitt. The other deletes the 'planbar' write protection for three Vorgangsart IDs that
 * Migration_5_1_0_0_2 had protected. The two constants name the table and column for the
 * protection deletes.
 */
using System;
using VELVORA.Core.Data;
using VELVORA.Core.Collections.Generic;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Data.Queries;

namespace VELVORA.GEObüro.Data
{
    internal class Migration_5_2_0_0_3 : IMigration
    {
        const string STR_Vorgangsart = "GBVorgangsart";
        const string STR_Planbar = "planbar";

        public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
        {
            dictionary.Add("A24F886C-D426-47F3-BCC3-D2670FA952DE", CleanAbschnittLagerorte);
            dictionary.Add("95EBE247-A7FA-4FC4-BCC1-434CF09A186E", AktivierePlanbarFürVorgangsarten);
        }

        /// <summary>
        /// Each Schreibschutz.DELETE call targets one ID, 1, 10 or 256, in GBVorgangsart's planbar
        /// column. All three IDs were in the planbar list of Migration_5_1_0_0_2. The planbar value
        /// 0 written there is not changed by these statements.
        /// </summary>
        private MigrationItem AktivierePlanbarFürVorgangsarten(Guid guid)
        {
            return new SQLMigrationItem(
                guid,
                "Verschiedene Vorgangsarten wieder 'planbar' freischalten.",
                new[]
                {
                    Schreibschutz.DELETE(STR_Vorgangsart, STR_Planbar, 1),
                    Schreibschutz.DELETE(STR_Vorgangsart, STR_Planbar, 10),
                    Schreibschutz.DELETE(STR_Vorgangsart, STR_Planbar, 256)
                },
                null,
                null);
        }

        /// <summary>
        /// Runs across all of GBAuftrag. Any row with a non-null Abschnitt gets #Lagerort set to
        /// NULL, and rows without an Abschnitt keep their Lagerort.
        /// </summary>
        private MigrationItem CleanAbschnittLagerorte(Guid guid)
        {
            return new OleDb.SQLMigrationItem(
                guid,
                "Abschnitt-Lagerorte bereinigen.",
                new[]
                {
$@"
   UPDATE GBAuftrag SET #Lagerort = NULL where Abschnitt is not null
"
                },
                null,
                null);
        }
    }
}
