/*
 * Runs the base processing on the settings XML, then adds an ActiveKoModules element with one
 * KostenordnungsLizenzen child for each Kostenordnung reported as in use. After that it clears the
 * cached settings, so the next access reads the migrated values.
 */
using static VELVORA.GEObüro.Parameter;
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.Linq;
using System.Xml.Linq;

namespace VELVORA.GEObüro.Data
{
    public class MigrateAboAktiveKostenordnungen : GEObüroEinstellungenMigrationsItem
    {
        public MigrateAboAktiveKostenordnungen(Guid guid) : base(guid, "Aktiviere Kostenordnungen für Abo.") { }

        protected override void ProcessKonfiguration(XDocument doc)
        {
            base.ProcessKonfiguration(doc);
            var models = GEObüroEinstellungen.LoadUsedKostenordnungen();
            GetRootElement(doc).Add(new XElement("ActiveKoModules",
                models.Select(m => new XElement("KostenordnungsLizenzen", m))));

            // Clear last loaded config so that the new values are refetched
            GEObüroMain.GBEinstellungen = null;
        }
    }
}
