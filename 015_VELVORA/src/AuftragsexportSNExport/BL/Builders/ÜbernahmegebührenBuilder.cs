/*
 * Builds the Übernahmegebühren element for one address. Build stores the address, the
 * Ansatz-to-Kostenträger mapping, the Gesamt sums and the automatik flag in fields. It then walks
 * the values of UebernahmegebuehrenElementType in order, runs the factory registered for each one,
 * and flattens the returned lists into one object array. Each factory reads positions from the
 * Ansatz controller, works out this address's share per position, and drops positions whose share
 * is null, empty or "0". A matching array of element names is then derived from each item's
 * runtime type name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using VELVORA.AuftragsexportSN.Contracts;
using VELVORA.AuftragsexportSN.Model.PortalSn;
using VELVORA.AuftragsexportSNExport.Config;
using VELVORA.AuftragsexportSNExport.Contracts.Builders;
using VELVORA.AuftragsexportSNExport.Contracts.Controllers;
using VELVORA.AuftragsexportSNExport.DAL.Repositories;
using PortalSNExport.Model.PortalSn;
using angabeUebernahmegebuehrenType = PortalSNExport.Model.PortalSn.angabeUebernahmegebuehrenType;
using Aufteilungsart = VELVORA.AuftragsexportSN.Model.PortalSn.Aufteilungsart;
using flurstuecksBildungKategorieType = PortalSNExport.Model.PortalSn.flurstuecksBildungKategorieType;
using flurstuecksDichteType = PortalSNExport.Model.PortalSn.flurstuecksDichteType;
using LanggestreckteAnlage = VELVORA.AuftragsexportSN.Model.PortalSn.LanggestreckteAnlage;

namespace VELVORA.AuftragsexportSNExport.BL.Builders
{
    public class ÜbernahmegebührenBuilder : IÜbernahmegebührenBuilder
    {
        /// <summary>
        /// The collaborators are lazy, so each one is created only when a factory or share
        /// calculation first reads its Value.
        /// </summary>
        private readonly Lazy<IAnsatzController> ansatzController;
        private readonly Parameter parameter;
        private readonly Lazy<AlkisKennzeichenBuilder> alkisKennzeichenBuilder;
        private readonly Lazy<AuftragGemarkungRepository> auftragGemarkungRepository;
        /// <summary>
        /// Built once in the constructor; any element type without an entry here is skipped when
        /// items are generated.
        /// </summary>
        private readonly IReadOnlyDictionary<UebernahmegebuehrenElementType, Func<object>> angabeItemFactories;
        /// <summary>
        /// This field and the three after it hold the arguments of the Build call in progress. The
        /// factories and share methods read them instead of taking parameters, so they are valid
        /// only during Build.
        /// </summary>
        private IAdresse currentAdresse;
        /// <summary>
        /// The outer key is the AnsatzId and the inner key is the AdresseId, which maps to that
        /// address's Kostenträger IDs. The inner dictionary's Count is used as the divisor for an
        /// equal split.
        /// </summary>
        private Dictionary<int, Dictionary<int, List<int>>> ansatzKostenträgerMapping;
        /// <summary>
        /// Keyed by AnsatzId and read only for Aufteilungsart.Gesamt. The indexer throws
        /// KeyNotFoundException when the Ansatz has no entry.
        /// </summary>
        private Dictionary<int, List<Anteil>> gesamtSummenAnteile;
        private bool übernahmegebührenAutomatikExists;

        public ÜbernahmegebührenBuilder(Lazy<IAnsatzController> ansatzController, Parameter parameter,
            Lazy<AlkisKennzeichenBuilder> alkisKennzeichenBuilder, Lazy<AuftragGemarkungRepository> auftragGemarkungRepository)
        {
            this.ansatzController = ansatzController;
            this.parameter = parameter;
            this.alkisKennzeichenBuilder = alkisKennzeichenBuilder;
            this.auftragGemarkungRepository = auftragGemarkungRepository;
            // The delegates are bound to this instance, so when they run later they see whatever
            // fields the latest Build call has set.
            this.angabeItemFactories = this.CreateAngabeItemFactories();
        }

        public angabeUebernahmegebuehrenType Build(IAdresse currentAdresse, Dictionary<int, Dictionary<int, List<int>>> ansatzKostenträgerMapping,
            Dictionary<int, List<Anteil>> gesamtSummenAnteile, bool übernahmegebührenAutomatikExists)
        {
            // These assignments must come before item generation, because every factory computes
            // shares from these fields.
            this.currentAdresse = currentAdresse;
            this.ansatzKostenträgerMapping = ansatzKostenträgerMapping;
            this.gesamtSummenAnteile = gesamtSummenAnteile;
            this.übernahmegebührenAutomatikExists = übernahmegebührenAutomatikExists;

            var items = this.GenerateUebernahmegebuehrenItems();
            return this.CreateAngabeUebernahmegebuehrenType(items);
        }

        private IReadOnlyDictionary<UebernahmegebuehrenElementType, Func<object>> CreateAngabeItemFactories()
        {
            return new Dictionary<UebernahmegebuehrenElementType, Func<object>>
            {
                { UebernahmegebuehrenElementType.AbmarkungGrenzpunkte, this.CreateAbmarkungGrenzpunkte },
                { UebernahmegebuehrenElementType.AufnahmeGebaeude, this.CreateAufnahmeGebaeude },
                { UebernahmegebuehrenElementType.Grenzwiederherstellung, this.CreateGrenzwiederherstellung },
                { UebernahmegebuehrenElementType.LanggestreckteAnlage, this.CreateLanggestreckteAnlage },
                { UebernahmegebuehrenElementType.FlurstuecksBildung, this.CreateFlurstuecksBildung },
                { UebernahmegebuehrenElementType.SicherungGrenzmarken, this.CreateSicherungGrenzmarken },
                { UebernahmegebuehrenElementType.Sonderung, this.CreateSonderung }
            };
        }

        private object[] GenerateUebernahmegebuehrenItems()
        {
            var items = new List<object>();
            // Items come out in the order of the enum values, which Enum.GetValues returns sorted
            // by underlying value.
            foreach (var elementType in this.GetAllElementsOfUebernahmegebuehrenElementType())
            {
                if (!this.angabeItemFactories.TryGetValue(elementType, out var factory))
                    continue;

                // A factory returns either null or a list of mapped items. AddItemToList ignores
                // null and adds each list element on its own.
                this.AddItemToList(factory(), items);
            }

            return items.ToArray();
        }

        private angabeUebernahmegebuehrenType CreateAngabeUebernahmegebuehrenType(object[] items)
        {
            // The names are built from the same array, so Items and ItemsElementName line up index
            // by index.
            var elementNames = this.CreateElementNames(items);

            return new angabeUebernahmegebuehrenType
            {
                Items = items,
                ItemsElementName = elementNames
            };
        }

        private object CreateAbmarkungGrenzpunkte()
        {
            // Only the Abmarkung and Sicherung positions are filtered by Anzahl > 0. Positions
            // with a count of zero never reach the share calculation.
            var abmarkungenPositionen = this.ansatzController.Value.GetAnsatzAbmarkungen().Where(p => p.Anzahl > 0);
            return this.CreateItemsFromPositionenOrNull<AbmarkungPosition6, abmarkungGrenzpunkte>(abmarkungenPositionen,
                this.MapPosition6ToAbmarkungGrenzpunkte);
        }

        private abmarkungGrenzpunkte MapPosition6ToAbmarkungGrenzpunkte(AbmarkungPosition6 position, string anteil)
        {
            return new abmarkungGrenzpunkte
            {
                anteilUebernahmegebuehren = anteil,
                anzahlGrenzpunkte = position.Anzahl.ToString(),
                abmarkungQuelle = position.abmarkuQuelle
            };
        }

        private object CreateAufnahmeGebaeude()
        {
            var gebäudePositionen = this.ansatzController.Value.GetAnsatzGebäude();
            return this.CreateItemsFromPositionenOrNull<GebaeudePosition3, aufnahmeGebaeude>(gebäudePositionen,
                this.MapPosition3GebaeudeToAufnahmeGebaeude);
        }

        private aufnahmeGebaeude MapPosition3GebaeudeToAufnahmeGebaeude(GebaeudePosition3 position, string anteil)
        {
            return new aufnahmeGebaeude
            {
                anteilUebernahmegebuehren = anteil,
                vor1991 = position.Vor1991,
                flaeche = position.Fläche,
                anzahl = position.Anzahl.ToString(),
                hinweis = position.Text
            };
        }

        private object CreateGrenzwiederherstellung()
        {
            var grenzwiederherstellungPositionen = this.ansatzController.Value.GetAnsatzGrenzwiederherstellungen();
            return this.CreateItemsFromPositionenOrNull<GrenzwiederherstellungPosition4, grenzwiederherstellung>(
                grenzwiederherstellungPositionen, this.MapPosition4ToGrenzwiederherstellung);
        }

        private grenzwiederherstellung MapPosition4ToGrenzwiederherstellung(GrenzwiederherstellungPosition4 position,
            string anteil)
        {
            return new grenzwiederherstellung
            {
                anteilUebernahmegebuehren = anteil,
                anzahlGrenzpunkte = position.Anzahl.ToString()
            };
        }

        private object CreateLanggestreckteAnlage()
        {
            var langgestreckteAnlagen = this.ansatzController.Value.GetAnsatzLanggestreckteAnlagen();
            return this.CreateItemsFromPositionenOrNull<LanggestreckteAnlage, langgestreckteAnlage>(langgestreckteAnlagen,
                this.MapLanggestreckteAnlageToLanggestreckteAnlage);
        }

        private langgestreckteAnlage MapLanggestreckteAnlageToLanggestreckteAnlage(LanggestreckteAnlage position, string anteil)
        {
            // The Art is mapped to a model category, which is then cast by its numeric value to
            // the export enum. The two enums must keep matching underlying values.
            var kategorie = LanggestreckteAnlage.MapArtToKategorie(position.Art);
            var flurstuecksDichte = this.MapFlurstuecksDichte(position.FlurstuecksDichte);

            return new langgestreckteAnlage
            {
                anteilUebernahmegebuehren = anteil,
                streckenLaenge = position.StreckenLaenge,
                flurstuecksDichte = flurstuecksDichte,
                innerhalbGeschlossenerOrtschaften = position.InnerhalbGeschlossenerOrtschaften,
                vierOderMehrVerkehrswege = position.VierOderMehrVerkehrswege,
                kategorie = (anlageLangKategorieType)kategorie,
                hinweis = position.Text
            };
        }

        /// <summary>
        /// Thresholds are inclusive. For example, 5 gives bis5, 5.1 and 15 give über5bis15, and
        /// 15.5 gives über15. NaN fails both comparisons and ends up as über15.
        /// </summary>
        private flurstuecksDichteType MapFlurstuecksDichte(double flurstuecksDichte)
        {
            if (flurstuecksDichte <= 5)
                return flurstuecksDichteType.bis5;
            if (flurstuecksDichte <= 15)
                return flurstuecksDichteType.über5bis15;
            return flurstuecksDichteType.über15;
        }

        private object CreateFlurstuecksBildung()
        {
            var flurstuecksBildungPositionen = this.ansatzController.Value.GetAnsatzFlurstuecksBildung();
            return this.CreateItemsFromPositionenOrNull<FlurstuecksBildungPosition2b, flurstuecksBildung>(flurstuecksBildungPositionen,
                this.MapPosition2bToFlurstuecksBildung);
        }

        private flurstuecksBildung MapPosition2bToFlurstuecksBildung(FlurstuecksBildungPosition2b position, string anteil)
        {
            var auftragGemarkungen = this.auftragGemarkungRepository.Value.Items;
            // Prefers the Gemarkung entry whose FlurstuecksinfoKurzname equals the configured name
            // and otherwise takes the first one. The result is null only when the repository has
            // no items.
            var beauftragtesFlurstueck = auftragGemarkungen.FirstOrDefault(i => i.FlurstuecksinfoKurzname == this.parameter.FlurstuecksinfoNameBeauftragtesFlurstueck) ??
                               auftragGemarkungen.FirstOrDefault();

            string trennstueck;
            if (beauftragtesFlurstueck != null)
            {
                // The entry's Flurstück is set to this position's Hinweis so that the Kennzeichen
                // built next describes this Trennstück.
                beauftragtesFlurstueck.Flurstück = position.Hinweis;
                // Takes the first generated Kennzeichen. If the builder returns null or an empty
                // sequence, the raw Hinweis is used instead.
                trennstueck = this.alkisKennzeichenBuilder.Value.GetKennzeichen(beauftragtesFlurstueck)?.FirstOrDefault() ??
                              position.Hinweis;
            }
            else
            {
                trennstueck = position.Hinweis;
            }

            return new flurstuecksBildung
            {
                anteilUebernahmegebuehren = anteil,
                trennstueck = trennstueck,
                flaeche = position.Flaeche,
                kategorie = (flurstuecksBildungKategorieType)position.Kategorie,
                hinweis = null
            };
        }

        private object CreateSicherungGrenzmarken()
        {
            var sicherungGrenzmarkenPositionen = this.ansatzController.Value.GetAnsatzSicherungGrenzmarken().Where(p => p.Anzahl > 0);
            return this.CreateItemsFromPositionenOrNull<SicherungGrenzmarkenPosition82, sicherungGrenzmarken>(
                sicherungGrenzmarkenPositionen, this.MapPosition82ToSicherungGrenzmarken);
        }

        private sicherungGrenzmarken MapPosition82ToSicherungGrenzmarken(SicherungGrenzmarkenPosition82 position, string anteil)
        {
            return new sicherungGrenzmarken
            {
                anteilUebernahmegebuehren = anteil,
                anzahlGrenzmarken = position.Anzahl.ToString()
            };
        }

        private object CreateSonderung()
        {
            var sonderungPositionen = this.ansatzController.Value.GetAnsatzKatastervermessungFlurstuecke();
            return this.CreateItemsFromPositionenOrNull<KatastervermessungFlurstueckPosition87, Sonderung>(sonderungPositionen, this.MapPosition87ToSonderung);
        }

        private Sonderung MapPosition87ToSonderung(KatastervermessungFlurstueckPosition87 position, string anteil)
        {
            return new Sonderung
            {
                anteilUebernahmegebuehren = anteil,
                trennstueck = position.Hinweis,
                flaeche = position.Flaeche,
                hinweis = null
            };
        }

        /// <summary>
        /// Maps only positions that have a non-zero share for the current address. An empty result
        /// becomes null, so AddItemToList adds nothing for this element type.
        /// </summary>
        private IEnumerable<TResult> CreateItemsFromPositionenOrNull<TSource, TResult>(IEnumerable<TSource> positionen,
            Func<TSource, string, TResult> mapper)
            where TSource : class, IBaseItem
        {
            var items = new List<TResult>();

            foreach (var position in positionen)
            {
                var anteil = this.GetAnteilUebernahmegebuehren(position);
                // A null share means this address has no mapping for the position's Ansatz. A
                // share of "0" means it pays nothing. In either case the position is left out; a
                // share such as "1/3" is kept.
                if (string.IsNullOrEmpty(anteil) || anteil == "0")
                    continue;

                items.Add(mapper(position, anteil));
            }

            return items.Count > 0 ? items : null;
        }

        private string GetAnteilUebernahmegebuehren(IBaseItem item)
        {
            // A DBNull or non-string Aufteilungsart column becomes null through the as cast before
            // it is mapped.
            var aufteilungsart = KostenträgerMappingRepository.MapAufteilungsart(item.Row["Aufteilungsart"] as string);
            // Throws if AnsatzId is DBNull or not an int. No mapping, or no entry for this
            // Ansatz, gives null, which GetAnteilswert handles.
            var ansatzId = (int)item.Row["AnsatzId"];
            Dictionary<int, List<int>> dictionary = null;
            // With no mapping at all, or no entry for this Ansatz, dictionary stays null and
            // GetAnteilswert returns null.
            this.ansatzKostenträgerMapping?.TryGetValue(ansatzId, out dictionary);

            return this.GetAnteilswert(item.Anteile, item.HauptleistungAnteile, aufteilungsart, ansatzId, dictionary);
        }

        private string GetAnteilswert(List<Anteil> positionAnteile, List<Anteil> hauptleistungAnteile, Aufteilungsart aufteilungsart,
           int ansatzId, Dictionary<int, List<int>> dictionary)
        {
            // A null share makes CreateItemsFromPositionenOrNull skip the position.
            if (dictionary == null || dictionary.Count == 0)
                return null;

            // An address that is not listed as a Kostenträger for this Ansatz gets no share, so
            // the position is dropped for it.
            if (!dictionary.TryGetValue(this.currentAdresse.AdresseId, out var currentKostenträgerIDs))
                return null;

            switch (aufteilungsart)
            {
                case Aufteilungsart.Einzeln:
                    // dictionary.Count is the number of addresses mapped to this Ansatz, which is
                    // the divisor for an equal split.
                    return this.GetAnteilEinzeln(positionAnteile, hauptleistungAnteile, currentKostenträgerIDs, dictionary.Count);
                case Aufteilungsart.Gesamt:
                    // The Ansatz-wide sums are used instead of the position's own shares. The
                    // fraction covers all of this address's Kostenträger IDs.
                    return Anteil.GetWertFractionForKostenträger(this.gesamtSummenAnteile[ansatzId], currentKostenträgerIDs);
                case Aufteilungsart.Keine:
                // Keine and any other mapped value give the full share "1".
                default:
                    return "1";
            }
        }

        private string GetAnteilEinzeln(List<Anteil> positionAnteile, List<Anteil> hauptleistungAnteile,
            List<int> currentKostenträgerIDs, int totalKostenträgerCount)
        {
            // When the parameter is set, the Hauptleistung shares always replace the position's
            // own shares.
            if (this.IsAufteilungDerHauptleistungVerwenden)
                return this.GetAnteilFromHauptleistungOrGleichverteilung(hauptleistungAnteile, currentKostenträgerIDs, totalKostenträgerCount);

            // A position without any shares is split equally. For example, three mapped addresses
            // give each one "1/3".
            if (IsAnteileEmpty(positionAnteile))
                return GetAnteilGleichverteilung(totalKostenträgerCount);

            // Without the automatik, shares that are only an equal split are treated as unset, so
            // the Hauptleistung shares take precedence. With the automatik, the position's own
            // equal shares are used.
            if (!this.übernahmegebührenAutomatikExists && this.IsAnteileNullOderGleichverteilt(positionAnteile))
                return this.GetAnteilFromHauptleistungOrGleichverteilung(hauptleistungAnteile, currentKostenträgerIDs, totalKostenträgerCount);

            return Anteil.GetWertFractionForKostenträger(positionAnteile, currentKostenträgerIDs);
        }

        private static string GetAnteilGleichverteilung(int totalKostenträgerCount)
        {
            // A count of 1 or less gives "1", so a zero count never produces a "1/0" fraction. A
            // count of 4 gives "1/4".
            return totalKostenträgerCount <= 1 ? "1" : $"1/{totalKostenträgerCount}";
        }

        private static bool IsAnteileEmpty(List<Anteil> positionAnteile)
        {
            return positionAnteile == null || positionAnteile.Count == 0;
        }

        private string GetAnteilFromHauptleistungOrGleichverteilung(List<Anteil> hauptleistungAnteile, List<int> currentKostenträgerIDs,
            int totalKostenträgerCount)
        {
            if (IsAnteileEmpty(hauptleistungAnteile))
                return GetAnteilGleichverteilung(totalKostenträgerCount);

            return Anteil.GetWertFractionForKostenträger(hauptleistungAnteile, currentKostenträgerIDs);
        }

        /// <summary>
        /// Only the value "Ja", in any letter case, turns this on. Null or any other text leaves it
        /// off.
        /// </summary>
        private bool IsAufteilungDerHauptleistungVerwenden =>
            string.Equals(this.parameter.AufteilungDerHauptleistungVerwenden, "Ja", StringComparison.OrdinalIgnoreCase);

        private bool IsAnteileNullOderGleichverteilt(List<Anteil> positionAnteile)
        {
            if (positionAnteile == null || positionAnteile.Count == 0)
                return true;

            return Anteil.IsGleichaufteilung(positionAnteile);
        }

        /// <summary>
        /// Factories return whole lists, so each list is flattened into single entries. This keeps
        /// each element of Items as one exported element.
        /// </summary>
        private void AddItemToList(object itemToAdd, List<object> list)
        {
            if (itemToAdd == null)
                return;

            if (itemToAdd is IEnumerable items)
            {
                foreach (var item in items)
                    list.Add(item);
            }
            else
            {
                list.Add(itemToAdd);
            }
        }

        private IEnumerable<UebernahmegebuehrenElementType> GetAllElementsOfUebernahmegebuehrenElementType()
        {
            return Enum.GetValues(typeof(UebernahmegebuehrenElementType)).Cast<UebernahmegebuehrenElementType>();
        }

        private UebernahmegebuehrenElementType[] CreateElementNames(object[] items)
        {
            var names = new List<UebernahmegebuehrenElementType>();
            foreach (var item in items)
            {
                var elementType = this.GetElementTypeFromItem(item);
                if (elementType.HasValue) names.Add(elementType.Value);
            }

            return names.ToArray();
        }

        private UebernahmegebuehrenElementType? GetElementTypeFromItem(object item)
        {
            // Matches on the runtime type's simple name, so namespace aliases do not matter. A
            // null item or an unknown type yields null and adds no name.
            switch (item?.GetType().Name)
            {
                case nameof(abmarkungGrenzpunkte):
                    return UebernahmegebuehrenElementType.AbmarkungGrenzpunkte;
                case nameof(aufnahmeGebaeude):
                    return UebernahmegebuehrenElementType.AufnahmeGebaeude;
                case nameof(grenzwiederherstellung):
                    return UebernahmegebuehrenElementType.Grenzwiederherstellung;
                case nameof(langgestreckteAnlage):
                    return UebernahmegebuehrenElementType.LanggestreckteAnlage;
                case nameof(flurstuecksBildung):
                    return UebernahmegebuehrenElementType.FlurstuecksBildung;
                case nameof(sicherungGrenzmarken):
                    return UebernahmegebuehrenElementType.SicherungGrenzmarken;
                case nameof(Sonderung):
                    return UebernahmegebuehrenElementType.Sonderung;
                default:
                    return null;
            }
        }
    }
}
