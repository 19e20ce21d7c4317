using System;
using System.Linq;
using System.Xml.Linq;
using VELVORA.GEObüro.Contracts.SFibu.IO;

namespace VELVORA.GEObüro.Data
{
    public class SABUMigrationsItem
        : GEObüroEinstellungenMigrationsItem
    {
        public SABUMigrationsItem(Guid guid)
            : base(guid, "SABU Integration")
        {

        }

        /// <summary>
        /// Replaces the DisableKOAS flag with AusgabeformatFürInterneRechnungen. True (KOAS output
        /// switched off) gives nicht_ausgeben; false or a missing flag gives KOAS, the output the
        /// old flag left switched on. (The values were named Aspera/ZubAspera here; the enum in
        /// GEObüro.Contracts knows nicht_ausgeben, KOAS and SABU.)
        /// </summary>
        protected override void ProcessKonfiguration(XDocument doc)
        {
            base.ProcessKonfiguration(doc);

            // More than one matching element makes SingleOrDefault throw.
            var sfibuSapEinstellungen = GetRootElement(doc)
                                        .Elements()
                                        .Where(item => item.Name == "SFibuSap_MDAT_IDATEinstellungen")
                                        .SingleOrDefault();
            if (sfibuSapEinstellungen != null)
            {
                var  disableKoasElement = sfibuSapEinstellungen.Elements()
                                                              .Where(e => e.Name == "DisableKOAS")
                                                              .SingleOrDefault();
                // Boolean.Parse accepts only true or false, in any letter case. Other text throws
                // FormatException.
                bool disableKoas        = Boolean.Parse(disableKoasElement?.Value ?? "false");

                disableKoasElement?.Remove();

                var value = disableKoas ? AusgabeFormatInterneRechnungen.nicht_ausgeben : AusgabeFormatInterneRechnungen.KOAS;
                sfibuSapEinstellungen.Add(new XElement("AusgabeformatFürInterneRechnungen", value));
            }
        }
    }
}
