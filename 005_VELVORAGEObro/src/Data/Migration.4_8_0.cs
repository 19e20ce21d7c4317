/*
 * Registers two 4.8.0 steps. One changes the type of GBAuftragGemarkung.Buchfläche. The other
 * rewrites a boolean Steuerkennzeichen_9A setting as a Steuerkennzeichen19Prozent value.
 */
using System;
using System.Xml.Linq;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data
{
    class Migration_4_8_0 : IMigration
    {
        public void FillMigrationDictionary(Core.Collections.Generic.OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
        {
            dictionary.Add("5617FBB0-609B-403E-990E-F96AF5BA2D3B", ChangeDataTypeForBuchfläche);
            dictionary.Add("7B64CC8A-1EEF-4B3C-8A2F-C2A20F583528", MigrateMdataIdatSteuerkennzeichen);
        }

        private MigrationItem ChangeDataTypeForBuchfläche(Guid guid)
        {
            // The statement makes the column a nullable float.
            return new OleDb.SQLMigrationItem(guid, "Spalte Buchfläche zu decimal ändern.", new[] {
                @"
ALTER TABLE GBAuftragGemarkung
ALTER COLUMN [Buchfläche] [float] NULL
" });
        }
        
        private MigrationItem MigrateMdataIdatSteuerkennzeichen(Guid guid)
        {
            return new MigrateMdataIdatSteuerkennzeichenItem(guid);
        }

        public class MigrateMdataIdatSteuerkennzeichenItem : GEObüroEinstellungenMigrationsItem
        {
            public MigrateMdataIdatSteuerkennzeichenItem(Guid guid) : base(guid, "Migrieren der Einstellung \"Steuerkennzeichen 9A\"")
            {
            }

            /// <summary>
            /// Only the exact text "true" (true.ToString().ToLower()) triggers the rewrite: the
            /// flag is removed and Steuerkennzeichen19Prozent with value 9A is appended to the same
            /// settings element. "false", "True" or any other text leaves the flag in place. A
            /// missing settings or flag element leaves the document unchanged.
            /// </summary>
            protected override void ProcessKonfiguration(XDocument doc)
            {
                base.ProcessKonfiguration(doc);

                XElement einstellungenElem = this.GetRootElement(doc).Element("SFibuSap_MDAT_IDATEinstellungen");

                XElement steuerkennzeichenElem = einstellungenElem?.Element("Steuerkennzeichen_9A");

                if (steuerkennzeichenElem != null)
                {
                    if (steuerkennzeichenElem.Value.Equals(true.ToString().ToLower()))
                    {
                        steuerkennzeichenElem.Remove();
                        einstellungenElem.Add(new XElement("Steuerkennzeichen19Prozent", "9A"));
                    }
                }
            }
        }
    }
}
