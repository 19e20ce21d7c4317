/*
 * Builds the array of authorized-representative export items for one order from the address
 * controller's per-order info rows. Build loads those rows first, and every later step reads them
 * back through the same lazily created controller. Each distinct AdresseVertreterId whose address
 * resolves becomes one item filled from that address. Each item then gets the plot identifiers of
 * the addresses it represents and a list of formatted names of the owners it represents. When no
 * representative address resolves, the empty array is returned before the plot and owner steps
 * run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using VELVORA.AuftragsexportSNExport.Config;
using VELVORA.AuftragsexportSN.Contracts;
using VELVORA.AuftragsexportSNExport.Contracts.Builders;
using VELVORA.AuftragsexportSNExport.Contracts.Controllers;
using PortalSNExport.Model.PortalSn;

namespace VELVORA.AuftragsexportSNExport.BL.Builders
{
    public class BevollmächtigterBuilder : IBevollmächtigterBuilder
    {
        /// <summary>
        /// Lazy, so the controller is created on first use; the info items read later come from
        /// this instance after LoadAuftragAdresseInfo has run on it.
        /// </summary>
        private readonly Lazy<IAdressController> adressController;
        private readonly Parameter parameter;
        /// <summary>
        /// Used only to turn each gemarkung of a represented address into plot identifier strings.
        /// </summary>
        private readonly Lazy<AlkisKennzeichenBuilder> alkisKennzeichenBuilder;

        public BevollmächtigterBuilder(Lazy<IAdressController> adressController, Parameter parameter,
            Lazy<AlkisKennzeichenBuilder> alkisKennzeichenBuilder)
        {
            this.adressController = adressController;
            this.parameter = parameter;

            this.alkisKennzeichenBuilder = alkisKennzeichenBuilder;
        }

        public bevollmaechtigterItemType[] Build(int auftragId, IEnumerable<IAuftragGemarkung> flurstückGemarkungen,
            IEnumerable<IAdresse> auftragsAdressen)
        {
            // Must come first: GetVertreterAdresseIds and both enrichment steps read this order's
            // rows through GetAuftragAdresseInfoItems.
            adressController.Value.LoadAuftragAdresseInfo(auftragId);

            var vertreterIds = GetVertreterAdresseIds();
            var vertreterAdressen = GetVertreterAdressen(vertreterIds);
            var bevollmächtigte = CreateBevollmächtigteFromAdressen(vertreterAdressen);

            // GetVertreterAdressen always returns a list, so here the array is never null; an
            // empty one is returned as is, without the plot and owner steps.
            if (IsBevollmaechtigteNullOrEmpty(bevollmächtigte))
                return bevollmächtigte;

            var infoItems = adressController.Value.GetAuftragAdresseInfoItems();
            AddFlurstückeToBevollmächtigter(bevollmächtigte, flurstückGemarkungen, infoItems);
            AddVertreteneEigentümerToBevollmächtigter(bevollmächtigte, infoItems);

            return bevollmächtigte;
        }

        private List<int> GetVertreterAdresseIds()
        {
            var infoItems = adressController.Value.GetAuftragAdresseInfoItems();
            // Distinct collapses a representative listed on several rows, e.g. rows with vertreter
            // ids 7, 7, 9 give [7, 9] and so two items.
            return infoItems.Select(a => a.AdresseVertreterId).Distinct().ToList();
        }

        private List<IAdresse> GetVertreterAdressen(IEnumerable<int> adresseIds)
        {
            var adressen = new List<IAdresse>();
            foreach (var vertreterId in adresseIds)
            {
                // Ids without an address are dropped, so there can be fewer items than distinct
                // ids.
                var adresse = adressController.Value.GetAdresseById(vertreterId);
                if (adresse != null)
                    adressen.Add(adresse);
            }
            return adressen;
        }

        private bevollmaechtigterItemType[] CreateBevollmächtigteFromAdressen(IEnumerable<IAdresse> adressen)
        {
            // Null yields null, but Build never passes null here.
            if (adressen == null)
                return null;

            var bevollmächtigte = new List<bevollmaechtigterItemType>();
            foreach (var adresse in adressen)
            {
                var bevollmächtigter = new bevollmaechtigterItemType();
                // Later steps read adresse.ID from the filled item to find the info rows that name
                // it as representative.
                KontaktMapper.FillKontaktFromAdresse(bevollmächtigter, adresse);
                bevollmächtigte.Add(bevollmächtigter);
            }

            return bevollmächtigte.ToArray();
        }

        private void AddFlurstückeToBevollmächtigter(bevollmaechtigterItemType[] bevollmaechtigte,
            IEnumerable<IAuftragGemarkung> gemarkungen, BindingList<IAuftragAdresseInfo> auftragAdresseInfoItems)
        {
            foreach (var bevollmaechtigter in bevollmaechtigte)
            {
                // The item's adresse.ID is used as the vertreter id when matching info rows.
                bevollmaechtigter.flurstuecke = GetFlurstückskennzeichenForVertreter(gemarkungen, bevollmaechtigter.adresse.ID, auftragAdresseInfoItems).ToArray();
            }
        }

        private List<string> GetFlurstückskennzeichenForVertreter(IEnumerable<IAuftragGemarkung> gemarkungen, int adresseVertreterId,
            BindingList<IAuftragAdresseInfo> auftragAdresseInfoItems)
        {
            var flurstücke = new List<string>();
            var adressInfos = GetAdressIDsForVertreter(adresseVertreterId, auftragAdresseInfoItems);

            foreach (var adresseInfo in adressInfos)
            {
                // Identifiers are appended per represented address in row order; duplicates are
                // removed only within one address, not across addresses.
                var adresseFlurstücke = GetFlurstückskennzeichenForAdresse(gemarkungen, adresseInfo.AdresseId);
                flurstücke.AddRange(adresseFlurstücke);
            }

            return flurstücke;
        }

        private IEnumerable<IAuftragAdresseInfo> GetAdressIDsForVertreter(
            int adresseVertreterId,
            BindingList<IAuftragAdresseInfo> auftragAdresseInfoItems)
        {
            // Keeps the first row per represented AdresseId, e.g. rows (vertreter 7, adresse 3),
            // (7, 3), (7, 4) yield addresses 3 and 4, so an address listed twice contributes its
            // plots once.
            return auftragAdresseInfoItems
                .Where(a => a.AdresseVertreterId == adresseVertreterId)
                .GroupBy(a => a.AdresseId)
                .Select(g => g.First());
        }

        private List<string> GetFlurstückskennzeichenForAdresse(IEnumerable<IAuftragGemarkung> gemarkungen,
            int adresseId)
        {
            var gemarkungenVonAdresse =
                gemarkungen.Where(g => g.AdresseId == adresseId);
            var kennzeichenListe = new List<string>();

            foreach (var gemarkung in gemarkungenVonAdresse)
            {
                // A null result from the identifier builder becomes one empty string, so such a
                // gemarkung still adds an empty entry.
                var kennzeichensForGemarkung =
                    alkisKennzeichenBuilder.Value.GetKennzeichen(gemarkung) ?? new[] { string.Empty };
                foreach (var kennzeichen in kennzeichensForGemarkung) kennzeichenListe.Add(kennzeichen);
            }

            // Removes repeats within this address, e.g. gemarkungen giving "A","B" and "B" result
            // in "A","B".
            return kennzeichenListe.Distinct().ToList();
        }

        private void AddVertreteneEigentümerToBevollmächtigter(
            bevollmaechtigterItemType[] bevollmaechtigte,
            BindingList<IAuftragAdresseInfo> auftragAdresseInfoItems)
        {
            foreach (var bevollmaechtigter in bevollmaechtigte)
                bevollmaechtigter.vertreteneEigentuemer = GetEigentümerNamesForVertreter(
                    auftragAdresseInfoItems, bevollmaechtigter.adresse.ID);
        }

        private string[] GetEigentümerNamesForVertreter(
            BindingList<IAuftragAdresseInfo> auftragAdresseInfoItems, int vertreterId)
        {
            // No info rows give null rather than an empty array.
            if (auftragAdresseInfoItems == null || auftragAdresseInfoItems.Count == 0)
                return null;

            var namen = new List<string>();
            var eigentümerAdressIds = GetEigentümerAdresseIDs(auftragAdresseInfoItems, vertreterId);

            foreach (var adressId in eigentümerAdressIds)
            {
                var adresse = adressController.Value.GetAdresseById(adressId);
                if (adresse != null)
                    namen.Add(FormatEigentümerName(adresse));
            }

            return namen.ToArray();
        }

        private IEnumerable<int> GetEigentümerAdresseIDs(BindingList<IAuftragAdresseInfo> auftragAdresseInfoItems,
            int vertreterId)
        {
            // Only rows whose Kurzname equals the configured owner type name count, compared
            // case-sensitively; rows are not grouped here, so an owner on two matching rows is
            // looked up and named twice.
            return auftragAdresseInfoItems
                .Where(i => i.AdresseVertreterId == vertreterId &&
                           i.Kurzname == parameter.AdresstypNameEigentümer)
                .Select(i => i.AdresseId);
        }

        /// <summary>
        /// Joins the non-skipped parts with ", " in the order surname, first name, street, house
        /// number, postcode with place; e.g. Nachname "A", empty Vorname, Straße "W", Hausnummer
        /// "5", Postleitzahl "01234", Ort "O" give "A, W, 5, 01234 O".
        /// </summary>
        private static string FormatEigentümerName(IAdresse adresse)
        {
            var sb = new StringBuilder();
            AppendPart(sb, adresse.Nachname);
            AppendPart(sb, adresse.Vorname);
            AppendPart(sb, adresse.Straße);
            AppendPart(sb, adresse.Hausnummer);
            // Trim removes the lone space when postcode or place is missing; if both are missing
            // the part is empty and skipped.
            AppendPart(sb, $"{adresse.Postleitzahl} {adresse.Ort}".Trim());
            return sb.ToString();
        }

        private static void AppendPart(StringBuilder sb, string value)
        {
            // A value that both starts with "<" and ends with ">" is skipped just like a null or
            // empty one.
            if (string.IsNullOrEmpty(value) || (value.StartsWith("<") && value.EndsWith(">")))
                return;
            // The separator is added only before a second or later part, so the result never
            // starts with a comma.
            if (sb.Length > 0)
                sb.Append(", ");
            sb.Append(value);
        }

        private static bool IsBevollmaechtigteNullOrEmpty(bevollmaechtigterItemType[] bevollmaechtigte)
        {
            return bevollmaechtigte == null || bevollmaechtigte.Length == 0;
        }
    }
}
