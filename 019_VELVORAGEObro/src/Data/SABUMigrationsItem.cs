/*
 * Settings migration that replaces the DisableKOAS flag inside SFibuSap_MDAT_IDATEinstellungen
 * with an AusgabeformatFürInterneRechnungen element. After the base processing it finds that
 * settings element, reads and removes the flag, and appends the derived format. Documents without
 * the element are left as the base processing left them.
 */
using System.Linq;
using System.Xml.Linq;
using VELVORA.GEObüro.Contracts.SFibu.IO;

namespace VELVORA.GEObüro.Data
{
    public class SABUMigrationsItem : GEObüroEinstellungenMigrationsItem
    {
        public SABUMigrationsItem(System.Guid guid)
            : base(guid, "SABU Integration")
        {
        }

        protected override void ProcessGEObüroEinstellungen(XDocument doc)
        {
            base.ProcessGEObüroEinstellungen(doc);
            var einstellungenXml =
                GetGEObüroEinstellungenElement(doc).Elements()
                    .Where(item => item.Name == "SFibuSap_MDAT_IDATEinstellungen")
                    .SingleOrDefault();
            if (einstellungenXml != null)
            {
                var result =
                    einstellungenXml.Elements()
                        .Where(e => e.Name == "DisableKOAS")
                        .SingleOrDefault();
                // A missing flag counts as false and gives Excel; true gives OhneRechnungsnummer.
                // Text other than true or false makes bool.Parse throw, and more than one
                // DisableKOAS element makes SingleOrDefault throw.
                var apperanceParsed = bool.Parse(result?.Value ?? "false");
                result?.Remove();
                AusgabeFormatInterneRechnungen formatFürInterneRechnungen =
                        apperanceParsed ? AusgabeFormatInterneRechnungen.OhneRechnungsnummer : AusgabeFormatInterneRechnungen.Excel;
                einstellungenXml.Add(new XElement("AusgabeformatFürInterneRechnungen", formatFürInterneRechnungen));
            }
        }
    }
}
