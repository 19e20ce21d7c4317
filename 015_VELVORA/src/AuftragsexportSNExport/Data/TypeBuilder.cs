/*
 * Builds the auftragType export object for one order from the order itself, its addresses, its
 * Gemarkung records and its Ansätze. CreateAuftragType first gathers the parts (executing and
 * receiving office, area, applicants, fee debtors, representatives, administrative data,
 * attachments) from the lazily resolved controllers and passes them to the auftragType
 * constructor. It then fills parcel identifier arrays on the order and on each party. Identifiers
 * come from AlkisKennzeichenBuilder, only for Gemarkung records whose Flurstücksinfo short name
 * matches one of two configured names, and are matched to parties by address id. Representatives
 * also get the parcels and owner names of the addresses they represent, read from the address
 * controller's address-info list, which GetBevollmaechtigte loads for the order id before those
 * reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using VELVORA.AuftragsexportSN;
using VELVORA.AuftragsexportSN.Contracts;
using VELVORA.AuftragsexportSN.Data;
using PortalSNExport.Model.PortalSn;
using VELVORA.PortalSnExport.Contracts;
using System.ComponentModel;

namespace VELVORA.AuftragsexportSNExport.Data
{
    internal class TypeBuilder
    {
        /// <summary>
        /// The controllers and builders are held as Lazy wrappers and only created on the first
        /// Value access. The constructor does not touch Value, so building a TypeBuilder creates
        /// none of them.
        /// </summary>
        private Lazy<IZusätzlichedatenController> ZusätzlichedatenController;
        private Lazy<IAdressController> AdressController;
        private Lazy<IAuftragGemarkungController> AuftragGemarkungController;
        /// <summary>
        /// Supplies the two Flurstücksinfo short names used to select parcel records and the
        /// address-type name that marks owner entries.
        /// </summary>
        private readonly Lazy<Parameter> parameter;
        private readonly Lazy<AlkisKennzeichenBuilder> alkisKennzeichenBuilder;

        public TypeBuilder(
            Lazy<Parameter> parameter,
            Lazy<IZusätzlichedatenController> zusätzlichedatenController,
            Lazy<IAdressController> adressController,
            Lazy<IAuftragGemarkungController> auftragGemarkungController,
            Lazy<AlkisKennzeichenBuilder> alkisKennzeichenBuilder
            )
        {
            this.parameter = parameter;
            this.alkisKennzeichenBuilder = alkisKennzeichenBuilder;
            ZusätzlichedatenController = zusätzlichedatenController;
            AdressController = adressController;
            AuftragGemarkungController = auftragGemarkungController;
        }

        /// <summary>
        /// GetBevollmaechtigte must run before
        /// AddFlurstückeAndVertreteneEigentümerToBevollmächtigter. The former calls
        /// LoadAuftragAdresseInfo with auftrag.Id, and the latter reads the controller's info list.
        /// The parcel arrays are set after construction, on the party arrays read back from the
        /// returned auftragType.
        /// </summary>
        public auftragType CreateAuftragType(
            IAuftrag auftrag,
            IEnumerable<IAdresse> auftragsAdressen,
            IEnumerable<IAuftragGemarkung> auftragGemarkungen,
            IEnumerable<IAnsatz> ansätze
            )
        {
            var ausfuehrendeStelle = GetAusfuehrendeStelle(auftrag);
            // The receiving office gets the unfiltered auftragGemarkungen, while the parcel steps
            // below only see the filtered set.
            var uebernehmendeStelle = GetUebernehmendeStelle(auftrag, auftragsAdressen, auftragGemarkungen);
            var auftragsGebiet = GetAuftragsGebiet();
            var antragsteller = GetAntragsteller(auftragsAdressen);
            // Fee debtors are combined with the ansätze here; parcels are added to them only
            // later, in AddFlurstückeToKostenschuldner.
            var kostenschuldner = GetKostenschuldnerWithLeistungen(auftragsAdressen, ansätze);
            var bevollmächtigte = GetBevollmaechtigte(auftrag.Id);
            var angabenVerwaltungsakt = GetAngabenVerwaltungsakt();
            var anlagen = ZusätzlichedatenController.Value.GetAnlagen();

            var auftragType = CreateAuftrag(
                auftrag,
                ausfuehrendeStelle,
                uebernehmendeStelle,
                auftragsGebiet,
                antragsteller,
                kostenschuldner,
                bevollmächtigte,
                angabenVerwaltungsakt,
                anlagen);

            // The same filtered set goes to the order and to every party. The order receives
            // identifiers from all of these records, whereas a party with address 10 receives only
            // those from records with AdresseId 10.
            var gemarkungen = GetFlurstückGemarkungen(auftragGemarkungen);
            var flurstückeList = CreateFlurstückskennzeichenList(gemarkungen);

            AddFlurstückeToAuftrag(auftragType, flurstückeList);
            AddFlurstückeToKostenschuldner(auftragType.kostenschuldner, gemarkungen);
            AddFlurstückeToAntragsteller(auftragType.antragsteller, gemarkungen);
            AddFlurstückeAndVertreteneEigentümerToBevollmächtigter(auftragType.bevollmaechtigte, gemarkungen, auftragsAdressen);

            return auftragType;
        }

        /// <summary>
        /// A record is kept when its short name equals either configured name, compared with string
        /// ==, which is ordinal and case-sensitive. Records with any other name contribute no
        /// identifiers anywhere in the export.
        /// </summary>
        private IEnumerable<IAuftragGemarkung> GetFlurstückGemarkungen(IEnumerable<IAuftragGemarkung> auftragGemarkungen)
        {
            return auftragGemarkungen.Where(g =>
                g.FlurstuecksinfoKurzname == parameter.Value.FlurstuecksinfoNameNeuesFlurstueck ||
                g.FlurstuecksinfoKurzname == parameter.Value.FlurstuecksinfoNameBeauftragtesFlurstueck);
        }

        /// <summary>
        /// A null or empty array is left unchanged. Otherwise each applicant's flurstuecke is
        /// overwritten, and it becomes an empty array when no record matches the applicant's
        /// address.
        /// </summary>
        private void AddFlurstückeToAntragsteller(antragstellerItemType[] antragsteller, IEnumerable<IAuftragGemarkung> auftragGemarkungen)
        {
            if (IsAntragstellerNullOrEmpty(antragsteller))
                return;

            foreach (var item in antragsteller)
                AddFlurstückeToEachAntragsteller(auftragGemarkungen, item);
        }

        /// <summary>
        /// item.adresse must be non-null, since its ID selects the records.
        /// </summary>
        private void AddFlurstückeToEachAntragsteller(IEnumerable<IAuftragGemarkung> auftragGemarkungen, antragstellerItemType item)
        {
            var kennzeichenList = GetFlurstückskennzeichenForAdresse(auftragGemarkungen, item.adresse.ID);
            item.flurstuecke = kennzeichenList.ToArray();
        }

        private bool IsAntragstellerNullOrEmpty(antragstellerItemType[] antragsteller)
        {
            return antragsteller == null || !antragsteller.Any();
        }

        /// <summary>
        /// The info list is fetched once and the same reference is passed to both steps, so parcels
        /// and owner names are derived from the same list.
        /// </summary>
        private void AddFlurstückeAndVertreteneEigentümerToBevollmächtigter(bevollmaechtigterItemType[] bevollmaechtigte, IEnumerable<IAuftragGemarkung> auftragGemarkungen, IEnumerable<IAdresse> adressen)
        {
            if (IsBevollmaechtigteNullOrEmpty(bevollmaechtigte))
                return;

            var auftragAdresseInfoItems = GetAuftragAdresseInfoItems();

            AddFlurstückeToBevollmächtigter(bevollmaechtigte, auftragGemarkungen, auftragAdresseInfoItems);
            AddVertreteneEigentümerToBevollmächtigter(bevollmaechtigte, adressen, auftragAdresseInfoItems);
        }

        /// <summary>
        /// A debtor without Übernahmegebühren entries is left untouched. angabeUebernahmegebuehren
        /// itself must be non-null, because its Items is read.
        /// </summary>
        private void AddFlurstückeToKostenschuldnerItem(IEnumerable<IAuftragGemarkung> gemarkungen, kostenschuldnerItemType item)
        {
            if (IsUebernahmegebuehrenItemsEmpty(item))
                return;

            var kennzeichenList = GetFlurstückskennzeichenForKostenschuldner(gemarkungen, item.adresse.ID);
            SetFlurstückeForKostenschuldnerItems(item, kennzeichenList);
        }

        private bool IsUebernahmegebuehrenItemsEmpty(kostenschuldnerItemType item)
        {
            // Both a null Items and a zero-length Items count as empty.
            return item.angabeUebernahmegebuehren.Items == null || !item.angabeUebernahmegebuehren.Items.Any();
        }

        /// <summary>
        /// Example: for records with AdresseId 10, 10 and 11 and adresseID 10, identifiers come
        /// from the first two records only, with repeats removed.
        /// </summary>
        private List<string> GetFlurstückskennzeichenForAdresse(IEnumerable<IAuftragGemarkung> gemarkungen, int adresseID)
        {
            var gemarkungenByAdresseId = GetGemarkungenByAdresseId(gemarkungen, adresseID);
            return CreateFlurstückskennzeichenList(gemarkungenByAdresseId);
        }

        /// <summary>
        /// Works like GetFlurstückskennzeichenForAdresse but also applies the two-name filter. On
        /// input already filtered by GetFlurstückGemarkungen, that filter keeps every record of the
        /// address.
        /// </summary>
        private List<string> GetFlurstückskennzeichenForKostenschuldner(IEnumerable<IAuftragGemarkung> gemarkungen, int adresseID)
        {
            var gemarkungenByAdresseId = GetGemarkungenForKostenschuldner(gemarkungen, adresseID);
            return CreateFlurstückskennzeichenList(gemarkungenByAdresseId);
        }

        /// <summary>
        /// A new assigner table is built for each debtor. Every Items entry whose runtime type is
        /// in the table receives the same identifier list, each time as a fresh array. Entries of
        /// other types keep their current values.
        /// </summary>
        private void SetFlurstückeForKostenschuldnerItems(kostenschuldnerItemType item, List<string> kennzeichenList)
        {
            var assigners = CreateFlurstueckAssigners();

            foreach (var angabeItem in item.angabeUebernahmegebuehren.Items)
            {
                if (TryGetFlurstueckAssigner(kennzeichenList, assigners, angabeItem, out var assign))
                    assign(angabeItem, kennzeichenList);
            }
        }

        private IEnumerable<IAuftragGemarkung> GetGemarkungenForKostenschuldner(IEnumerable<IAuftragGemarkung> gemarkungen, int adresseID)
        {
            var gemarkungenByAdresseId = GetGemarkungenByAdresseId(gemarkungen, adresseID);
            return GetRelevantGemarkungenForKostenschuldner(gemarkungenByAdresseId);
        }

        private IEnumerable<IAuftragGemarkung> GetRelevantGemarkungenForKostenschuldner(IEnumerable<IAuftragGemarkung> gemarkungenByAdresseId)
        {
            return gemarkungenByAdresseId.Where(g =>
                g.FlurstuecksinfoKurzname == parameter.Value.FlurstuecksinfoNameNeuesFlurstueck ||
                g.FlurstuecksinfoKurzname == parameter.Value.FlurstuecksinfoNameBeauftragtesFlurstueck);
        }

        /// <summary>
        /// The result is evaluated lazily and is enumerated only when
        /// CreateFlurstückskennzeichenList iterates it.
        /// </summary>
        private IEnumerable<IAuftragGemarkung> GetGemarkungenByAdresseId(IEnumerable<IAuftragGemarkung> gemarkungen, int adresseID)
        {
            return gemarkungen.Where(g => g.AdresseId == adresseID);
        }

        /// <summary>
        /// Returns false and leaves assign null for a null entry or an empty list, so an empty list
        /// never overwrites an entry's existing flurstuecke. The lookup uses the exact runtime
        /// type, so a subclass of a listed type finds no assigner.
        /// </summary>
        private bool TryGetFlurstueckAssigner(List<string> kennzeichenList, Dictionary<Type, Action<object, List<string>>> assigners, object angabeItem, out Action<object, List<string>> assign)
        {
            assign = null;

            if (angabeItem == null)
                return false;

            if (!ShouldSetFlurstuecke(kennzeichenList))
                return false;

            return assigners.TryGetValue(angabeItem.GetType(), out assign);
        }

        /// <summary>
        /// All six types map to the same reflection-based setter. Adding a type here is enough for
        /// it to be filled, provided the type has a writable flurstuecke property that accepts
        /// string[].
        /// </summary>
        private Dictionary<Type, Action<object, List<string>>> CreateFlurstueckAssigners()
        {
            return new Dictionary<Type, Action<object, List<string>>>
            {
                { typeof(abmarkungGrenzpunkte), AssignFlurstueck },
                { typeof(aufnahmeGebaeude), AssignFlurstueck },
                { typeof(aufnahmeNutzungFlurstueck), AssignFlurstueck },
                { typeof(grenzwiederherstellung), AssignFlurstueck },
                { typeof(langgestreckteAnlage), AssignFlurstueck },
                { typeof(sicherungGrenzmarken), AssignFlurstueck }
            };
        }

        /// <summary>
        /// Looks up a public instance property named exactly "flurstuecke" and does nothing if
        /// there is none. If the property cannot take a string[], SetValue throws
        /// ArgumentException. ToArray gives each entry its own array.
        /// </summary>
        private void AssignFlurstueck(object item, List<string> list)
        {
            var prop = item.GetType().GetProperty("flurstuecke");
            if (prop != null)
                prop.SetValue(item, list.ToArray());
        }

        private bool ShouldSetFlurstuecke(List<string> kennzeichenList)
        {
            return kennzeichenList.Count > 0;
        }

        /// <summary>
        /// Identifiers are collected record by record in input order, then Distinct drops repeats.
        /// Example: a record yielding "A","B" followed by one yielding "B","C" gives "A","B","C".
        /// Empty input gives an empty list.
        /// </summary>
        private List<string> CreateFlurstückskennzeichenList(IEnumerable<IAuftragGemarkung> gemarkungen)
        {
            var kennzeichenList = new List<string>();

            foreach (var gemarkung in gemarkungen)
            {
                foreach (var kennzeichen in GetKennzeichen(gemarkung))
                {
                    kennzeichenList.Add(kennzeichen);
                }
            }

            return kennzeichenList.Distinct().ToList();
        }

        private IEnumerable<string> GetKennzeichen(IAuftragGemarkung auftragGemarkung)
        {
            // When the builder returns null for a record, that record contributes a single empty
            // string. The list then contains "" and counts as non-empty in ShouldSetFlurstuecke.
            return alkisKennzeichenBuilder.Value.GetKennzeichen(auftragGemarkung) ?? new[] { string.Empty };
        }

        private void AddFlurstückeToAuftrag(auftragType auftrag, List<string> flurstückeList)
        {
            // Overwrites beantragteFlurstuecke with the identifiers of all filtered records,
            // regardless of their address.
            auftrag.beantragteFlurstuecke = flurstückeList.ToArray();
        }

        private bool IsBevollmaechtigteNullOrEmpty(bevollmaechtigterItemType[] bevollmaechtigte)
        {
            return bevollmaechtigte == null || (bevollmaechtigte.Count() < 0);
        }

        /// <summary>
        /// Each representative's adresse must be non-null, and its flurstuecke is overwritten even
        /// when nothing matches.
        /// </summary>
        private void AddFlurstückeToBevollmächtigter(bevollmaechtigterItemType[] bevollmaechtigte, IEnumerable<IAuftragGemarkung> gemarkungen, BindingList<IAuftragAdresseInfo> auftragAdresseInfoItems)
        {
            foreach (var bevollmaechtigter in bevollmaechtigte)
                bevollmaechtigter.flurstuecke = GetFlurstückskennzeichenForVertreterAdresses(gemarkungen, bevollmaechtigter.adresse.ID, auftragAdresseInfoItems).ToArray();
        }

        /// <summary>
        /// Each represented address's list is de-duplicated on its own, but the lists are
        /// concatenated without a further Distinct. A parcel shared by two represented addresses
        /// therefore appears twice. A representative with no info entries gets an empty list.
        /// </summary>
        private List<string> GetFlurstückskennzeichenForVertreterAdresses(IEnumerable<IAuftragGemarkung> gemarkungen, int adresseVertreterId, BindingList<IAuftragAdresseInfo> auftragAdresseInfoItems)
        {
            var kennzeichenList = new List<string>();

            foreach (var adresse in GetAllAdressIDsFromVertreter(adresseVertreterId, auftragAdresseInfoItems))
                kennzeichenList.AddRange(GetFlurstückskennzeichenForAdresse(gemarkungen, adresse.AdresseId));

            return kennzeichenList;
        }

        /// <summary>
        /// Grouping by AdresseId keeps only the first entry per address, so an address listed
        /// several times for this representative is counted once. Example: entries (Vertreter 5,
        /// Adresse 10), (5, 10) and (5, 11) queried with id 5 give addresses 10 and 11.
        /// </summary>
        private IEnumerable<IAuftragAdresseInfo> GetAllAdressIDsFromVertreter(int adresseVertreterId, BindingList<IAuftragAdresseInfo> auftragAdresseInfoItems)
        {
            return auftragAdresseInfoItems
                .Where(a => a.AdresseVertreterId == adresseVertreterId)
                .GroupBy(a => a.AdresseId)
                .Select(g => g.First());
        }

        /// <summary>
        /// A null or empty array is left unchanged. Each debtor is handled independently with the
        /// same filtered records.
        /// </summary>
        private void AddFlurstückeToKostenschuldner(kostenschuldnerItemType[] kostenschuldner, IEnumerable<IAuftragGemarkung> gemarkungen)
        {
            if (IsKostenschuldnerNullOrEmpty(kostenschuldner))
                return;

            foreach (var item in kostenschuldner)
            {
                AddFlurstückeToKostenschuldnerItem(gemarkungen, item);
            }
        }

        private bool IsKostenschuldnerNullOrEmpty(kostenschuldnerItemType[] kostenschuldner)
        {
            return kostenschuldner == null || !kostenschuldner.Any();
        }

        /// <summary>
        /// Overwrites vertreteneEigentuemer on every representative, with the names looked up by id
        /// through AdressController.
        /// </summary>
        private void AddVertreteneEigentümerToBevollmächtigter(bevollmaechtigterItemType[] bevollmaechtigte, IEnumerable<IAdresse> alleAdressen, BindingList<IAuftragAdresseInfo> auftragAdresseInfoItems)
        {
            foreach (var bevollmaechtigter in bevollmaechtigte)
                bevollmaechtigter.vertreteneEigentuemer = GetEigentümerNamesForVertreter(auftragAdresseInfoItems, bevollmaechtigter.adresse.ID);
        }

        /// <summary>
        /// A null or empty info list returns null rather than an empty array. Otherwise the result
        /// is an array, which is empty when no owner entry matches or no address is found.
        /// </summary>
        private string[] GetEigentümerNamesForVertreter(BindingList<IAuftragAdresseInfo> auftragAdresseInfoItems, int vertreterId)
        {
            if (auftragAdresseInfoItems == null || auftragAdresseInfoItems.Count == 0)
                return null;

            var namen = new List<string>();

            foreach (var adresseId in GetEigentümerAdresseIDs(auftragAdresseInfoItems, vertreterId))
                AddAdresseNameToVertreteneEigentümer(namen, adresseId);

            return namen.ToArray();
        }

        /// <summary>
        /// Ids whose lookup returns null are skipped silently, so there can be fewer names than
        /// ids.
        /// </summary>
        private void AddAdresseNameToVertreteneEigentümer(List<string> namen, int adresseId)
        {
            var adresse = AdressController.Value.GetAdresseById(adresseId);
            if (adresse != null)
                namen.Add(FormatEigentümerName(adresse));
        }

        /// <summary>
        /// Joins the non-skipped parts with ", " in this order: surname, first name, street, house
        /// number, then postcode and city. Postcode and city are joined by a space and trimmed, so
        /// either one stands alone when the other is empty, and the part is dropped when both are
        /// empty. Example: "Muster", "", "Hauptstraße", "1", "12345" and "Musterstadt" give
        /// "Muster, Hauptstraße, 1, 12345 Musterstadt".
        /// </summary>
        private static string FormatEigentümerName(IAdresse adresse)
        {
            var sb = new System.Text.StringBuilder();

            AppendPart(sb, adresse.Nachname);
            AppendPart(sb, adresse.Vorname);
            AppendPart(sb, adresse.Straße);
            AppendPart(sb, adresse.Hausnummer);
            AppendPart(sb, (adresse.Postleitzahl + " " + adresse.Ort).Trim());

            return sb.ToString();
        }

        private static void AppendPart(System.Text.StringBuilder sb, string value)
        {
            // Skips null, empty, and any value that both starts with "<" and ends with ">", such
            // as "<x>".
            if (string.IsNullOrEmpty(value) || (value.StartsWith("<") && value.EndsWith(">")))
                return;

            // The separator is written only before the second and later parts, so the result never
            // starts with a comma.
            if (sb.Length > 0)
                sb.Append(", ");

            sb.Append(value);
        }

        /// <summary>
        /// Selects only entries for this representative whose Kurzname equals the configured owner
        /// type. The ids are not de-duplicated, so an owner with two matching entries is named
        /// twice.
        /// </summary>
        private IEnumerable<int> GetEigentümerAdresseIDs(BindingList<IAuftragAdresseInfo> auftragAdresseInfoItems, int vertreterId)
        {
            return auftragAdresseInfoItems
                .Where(i => i.AdresseVertreterId == vertreterId && i.Kurzname == parameter.Value.AdresstypNameEigentümer)
                .Select(i => i.AdresseId);
        }

        private ausfuehrendeStelleType GetAusfuehrendeStelle(IAuftrag selectedAuftrag)
        {
            // The lookup result is passed on to the controller as it is, even when it is null.
            var firmaAdresse = GetFirmaAdresse(selectedAuftrag);
            return GetAusfuehrendeStelleItem(firmaAdresse, selectedAuftrag);
        }

        private ausfuehrendeStelleType GetAusfuehrendeStelleItem(IAdresse firmaAdresse, IAuftrag selectedAuftrag)
        {
            return ZusätzlichedatenController.Value.GetAusfuehrendeStelleItem(firmaAdresse, selectedAuftrag);
        }

        private IAdresse GetFirmaAdresse(IAuftrag selectedAuftrag)
        {
            return AdressController.Value.GetAdresseById(selectedAuftrag.FirmaAdresseId);
        }

        private auftragType CreateAuftrag(
            IAuftrag selectedAuftrag,
            ausfuehrendeStelleType ausfuehrendeStelle,
            uebernehmendeStelleType uebernehmendeStelle,
            auftragsGebietType auftragsGebiet,
            antragstellerItemType[] antragsteller,
            kostenschuldnerItemType[] kostenschuldner,
            bevollmaechtigterItemType[] bevollmächtigte,
            angabenVerwaltungsaktType angabenVerwaltungsakt,
            anlagenType anlagen
            )
        {
            return new auftragType(
                selectedAuftrag.AuftragsErstellungsDatum,
                selectedAuftrag.AuftragsAenderungsDatum,
                selectedAuftrag.Name,
                ausfuehrendeStelle,
                uebernehmendeStelle,
                selectedAuftrag.Anlass,
                auftragsGebiet,
                antragsteller,
                kostenschuldner,
                bevollmächtigte,
                angabenVerwaltungsakt,
                anlagen,
                selectedAuftrag.Hinweis
                );
        }


        private angabenVerwaltungsaktType GetAngabenVerwaltungsakt()
        {
            return ZusätzlichedatenController.Value.GetAngabenVerwaltungsaktItem();
        }

        /// <summary>
        /// LoadAuftragAdresseInfo runs here before the info list is read, both by this method and
        /// by the later parcel and owner steps in CreateAuftragType.
        /// </summary>
        private IEnumerable<IAdresse> GetAdresseForBevollmächtigte(int auftragId)
        {
            LoadAuftragAdresseInfo(auftragId);
            var adressen = GetVertreterAdresseIds();
            return GetVertreterAdressen(adressen);
        }

        /// <summary>
        /// Collects the distinct AdresseVertreterId values over all entries in the loaded info
        /// list, so each representative is looked up once.
        /// </summary>
        private List<int> GetVertreterAdresseIds()
        {
            var auftragAdresseInfoItems = GetAuftragAdresseInfoItems();
            return auftragAdresseInfoItems.Select(a => a.AdresseVertreterId).Distinct().ToList();
        }

        private BindingList<IAuftragAdresseInfo> GetAuftragAdresseInfoItems()
        {
            return AdressController.Value.GetAuftragAdresseInfoItems();
        }

        private void LoadAuftragAdresseInfo(int auftragId)
        {
            AdressController.Value.LoadAuftragAdresseInfo(auftragId);
        }

        /// <summary>
        /// Each id is looked up separately, and ids whose lookup returns null are dropped, so fewer
        /// addresses than ids may come back.
        /// </summary>
        private List<IAdresse> GetVertreterAdressen(IEnumerable<int> auftragAdresseInfoItems)
        {
            var result = new List<IAdresse>();
            foreach (var item in auftragAdresseInfoItems)
            {
                var adresse = AdressController.Value.GetAdresseById(item);
                if (adresse != null)
                    result.Add(adresse);
            }

            return result;
        }

        private bevollmaechtigterItemType[] GetBevollmaechtigte(int auftragId)
        {
            var adresseForBevollmächtigte = GetAdresseForBevollmächtigte(auftragId);
            return GetBevollmächtigteFromAdressen(adresseForBevollmächtigte);
        }

        private bevollmaechtigterItemType[] GetBevollmächtigteFromAdressen(IEnumerable<IAdresse> adresseForBevollmächtigte)
        {
            return ZusätzlichedatenController.Value.GetBevollmächtigter(adresseForBevollmächtigte);
        }

        /// <summary>
        /// The address controller picks the cost bearers from the order addresses, and the data
        /// controller combines them with the ansätze into debtor items.
        /// </summary>
        private kostenschuldnerItemType[] GetKostenschuldnerWithLeistungen(
            IEnumerable<IAdresse> auftragsAdressen,
            IEnumerable<IAnsatz> ansätze)
        {
            var kostenträgerFrom = AdressController.Value.GetKostenträgerFrom(auftragsAdressen);
            return ZusätzlichedatenController.Value.CreateKostenschuldner(kostenträgerFrom, ansätze);
        }

        private antragstellerItemType[] GetAntragsteller(IEnumerable<IAdresse> adressen)
        {
            var adressenForAntragsteller = GetAdresseForAntragsteller(adressen);
            return GetAntragstellerFromAdressen(adressenForAntragsteller);
        }

        private antragstellerItemType[] GetAntragstellerFromAdressen(IEnumerable<IAdresse> adresseForAntragsteller)
        {
            return ZusätzlichedatenController.Value.GetAntragsteller(adresseForAntragsteller);
        }

        private IEnumerable<IAdresse> GetAdresseForAntragsteller(IEnumerable<IAdresse> adressen)
        {
            return AdressController.Value.GetAdresseForAntragsteller(adressen);
        }

        private auftragsGebietType GetAuftragsGebiet()
        {
            return ZusätzlichedatenController.Value.GetAuftragsGebiet();
        }

        private uebernehmendeStelleType GetUebernehmendeStelle(IAuftrag selectedAuftrag, IEnumerable<IAdresse> adressen, IEnumerable<IAuftragGemarkung> auftragGemarkungen)
        {
            var adresseForUebernehmendeStelle = GetKatasteramtAdresse(adressen, auftragGemarkungen);
            return GetUebernehmendeStelleItem(adresseForUebernehmendeStelle, selectedAuftrag);
        }

        /// <summary>
        /// First tries the address id derived from the Gemarkung records. It falls back to choosing
        /// from the order's addresses only when that lookup returns null.
        /// </summary>
        private IAdresse GetKatasteramtAdresse(IEnumerable<IAdresse> adressen, IEnumerable<IAuftragGemarkung> auftragGemarkungen)
        {
            // Versuch Katasteramt aus den Info des Auftrags (auch Gemarkungssätze) zubestimmen
            var gemarkungen = auftragGemarkungen;
            var katasteramtAdresseId = GetKatasteramtAdresseID(gemarkungen);

            var katasteramtAdresse = AdressController.Value.GetAdresseById(katasteramtAdresseId);

            // wenn nicht erfolgreich, dann das Katasteramt aus den Adressen bestimmen.
            if (katasteramtAdresse == null)
                katasteramtAdresse = AdressController.Value.GetAdresseForKatasteramt(adressen);
            
            return katasteramtAdresse;
        }

        private uebernehmendeStelleType GetUebernehmendeStelleItem(IAdresse adresseForUebernehmendeStelle, IAuftrag selectedAuftrag)
        {
            return ZusätzlichedatenController.Value.GetUebernehmendeStelleItem(adresseForUebernehmendeStelle, selectedAuftrag);
        }

        /// <summary>
        /// A null id from the controller becomes 0, and 0 is still passed to GetAdresseById. Only a
        /// null result from that lookup triggers the fallback in GetKatasteramtAdresse.
        /// </summary>
        private int GetKatasteramtAdresseID(IEnumerable<IAuftragGemarkung> gemarkungen)
        {
            return AuftragGemarkungController.Value.GetKatasteramtAdresseIDOrNull(gemarkungen) ?? 0;
        }
    }

}
