/*
 * Migrates one named setting of the GEObüro settings XML. After the base processing it looks up
 * the first element anywhere in the document with that local name. It removes the element when the
 * migration function returns null, and otherwise replaces the element's text with the returned
 * value.
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace VELVORA.GEObüro.Data
{
    class GEObüroEinstellungenElementMigrationsItem : GEObüroEinstellungenMigrationsItem
    {
        private readonly string einstellungName;
        private readonly Func<string, string> migrateValue;

        public GEObüroEinstellungenElementMigrationsItem(Guid guid, string einstellungName, Func<string, string> migrateValue)
            : base(guid, "Korrigiere die Einstellung für '" + einstellungName + "'.")
        {
            this.einstellungName = einstellungName;
            this.migrateValue = migrateValue;
        }

        protected override void ProcessKonfiguration(XDocument doc)
        {
            base.ProcessKonfiguration(doc);

            // Descendants searches the whole tree and compares only the local name, so a namespace
            // is ignored and only the first match is migrated. A missing element leaves the
            // document unchanged.
            var einstellung = doc.Descendants()
                .FirstOrDefault(d => d.Name.LocalName == einstellungName);

            if (einstellung != null)
            {
                if (migrateValue(einstellung.Value) == null)
                {
                    einstellung.Remove();
                }
                else
                {
                    einstellung.SetValue(migrateValue(einstellung.Value));
                }
            }
        }
    }
} 
