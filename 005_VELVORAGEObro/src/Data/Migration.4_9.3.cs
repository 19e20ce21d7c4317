/*
 * Registers one 4.9.3 step that adds three nullable foreign-key columns to GBDokument, pointing at
 * GBAuftrag, GBVorgangsart and GBAdresse.
 */
using System;
using System.Collections.Generic;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data
{
    public class Migration_4_9_3 : IMigration
    {
        public void FillMigrationDictionary(Core.Collections.Generic.OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
        {
            dictionary.Add("2907A85D-2D4E-4A21-B55A-1D0BB4770234", CreateGBVorgangVorlage);
        }

        private MigrationItem CreateGBVorgangVorlage(Guid guid)
        {
            // The SQL only alters GBDokument, and each inline REFERENCES clause creates a foreign
            // key without an explicit name.
            return new OleDb.SQLMigrationItem(guid, "Anlegen der Vorgangsvorlagen Tabelle.", new[] {
@"
ALTER TABLE dbo.GBDokument
ADD [#Auftrag#FolgeAuftrag] [int] NULL REFERENCES [dbo].[GBAuftrag] ([ID]),
[#Vorgangsart#FolgeVorgangsart] [int] NULL REFERENCES [dbo].[GBVorgangsart] ([ID]),
[#Adresse#FolgeAdresse] [int] NULL REFERENCES [dbo].[GBAdresse] ([ID]);
" });
        }

    }
}
