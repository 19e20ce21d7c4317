/*
 * Repairs the Suchobjekte list in the stored settings XML so that no two entries share a Wert
 * number.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;


namespace VELVORA.GEObüro.Data
{
    public class SuchObjekteAnpassenMigrationItem : GEObüroEinstellungenMigrationsItem
    {
        public SuchObjekteAnpassenMigrationItem(Guid guid)
            : base(guid, "Möglichen Fehler in den Sucheinstellungen beheben.")
        {
        }

        protected override void ProcessKonfiguration(XDocument doc)
        {
            base.ProcessKonfiguration(doc);

            var suchobjekte = GetRootElement(doc)?.Element("Suchobjekte");
            if (suchobjekte != null)
            {
                ReIndex(suchobjekte);
            }
        }

        void ReIndex(XElement suchObjekte)
        {
            // A repeated number becomes one above the highest number seen so far. Values 0, 1, 1,
            // 2 turn into 0, 1, 2, 3: the second 1 becomes 2, which makes the later 2 a repeat
            // that becomes 3. Entries without Wert are skipped, and a non-numeric Wert makes
            // int.Parse throw.
            var indizes = new List<int>();
            int lastUsedIndex = -1;

            foreach (var item in suchObjekte.Elements())
            {
                var wertElement = item.Element("Wert");
                if (wertElement != null)
                {
                    var index = int.Parse(wertElement.Value);

                    if (indizes.Contains(index))
                    {
                        index = lastUsedIndex + 1;
                        wertElement.Value = index.ToString();
                    }

                    if (index > lastUsedIndex)
                    {
                        lastUsedIndex = index;
                    }

                    indizes.Add(index);
                }
            }
        }
    }
}
