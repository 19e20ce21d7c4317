/*
 * Builds the data blocks of a surveying order export from four sources: the order's
 * additional-data row, the order's Vorgangsarten, configuration in Parameter, and the fee
 * positions from the Ansatz controller. Setting AuftragID loads the additional-data and
 * Vorgangsart repositories, so it has to happen before any getter runs. The getters read the row
 * again on each call through GetZusätzlicheDatenDataRow and leave fields null when there is no
 * row. CreateKostenschuldner first loads the Artikelstamm, the cost-bearer mapping and the total
 * shares. It then handles one address at a time through currentAdresse, and the fee item factories
 * compute each position's share from that shared state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using VELVORA.AuftragsexportSN;
using VELVORA.AuftragsexportSN.Contracts;
using VELVORA.AuftragsexportSN.Data;
using VELVORA.AuftragsexportSN.Model.PortalSn;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using VELVORA.PortalSnExport.Contracts;
using VELVORA.PortalSnExport.Data;
using VELVORA.PortalSnExport.Model.PortalSn;
using PortalSNExport.Model.PortalSn;

namespace VELVORA.PortalSnExport.Controller
{
    /// <summary>
    /// Instance fields such as currentAdresse, ansatzKostenträgerMapping and gesamtSummenAnteile
    /// carry state from one call to the next, so results depend on the order in which the public
    /// members are used.
    /// </summary>
    public class ZusätzlicheDatenController : IZusätzlichedatenController
    {
        // CONSTRUCTORS
        public ZusätzlicheDatenController(ZusätzlicheDatenQuery zusätzlicheDatenQuery,
            ZusätzlicheAuftragsDatenRepository zusätzlicheDatenRepository, Parameter parameter,
            Lazy<IUserCommunicator> userCommunicator, Lazy<IAnsatzController> ansatzController, VorgangsartRepository vorgangsartRepository, Lazy<AlkisKennzeichenBuilder> alkisKennzeichenBuilder, Lazy<AuftragGemarkungRepository> auftragGemarkungRepository)
        {
		    this.auftragGemarkungRepository = auftragGemarkungRepository;
            this.alkisKennzeichenBuilder = alkisKennzeichenBuilder;
	        this.userCommunicator = userCommunicator;
            this.ansatzController = ansatzController;
            this.zusätzlicheDatenRepository = zusätzlicheDatenRepository;
            this.zusätzlicheDatenQuery = zusätzlicheDatenQuery;
            this.parameter = parameter;
            this.vorgangsartRepository = vorgangsartRepository;
            // The factories are delegates bound to this instance, so they read currentAdresse and
            // the loaded mappings when they are invoked, not when the table is built here.
            angabeItemFactories = CreateAngabeItemFactories();
        }

        /// <summary>
        /// Exposes the same read-only table that GenerateUebernahmegebuehrenItems uses, one creator
        /// per fee element type.
        /// </summary>
        internal IReadOnlyDictionary<UebernahmegebuehrenElementType, Func<DataRow, bool, object>> AngabeItemFactories
        {
            get { return angabeItemFactories; }
        }

        /// <summary>
        /// Element types with no entry here produce no items, because CreatePositionsItemsOrNull
        /// returns null for them. Each creator receives the row and the asXml flag, but the
        /// creators below build their items only from Ansatz positions.
        /// </summary>
        private IReadOnlyDictionary<UebernahmegebuehrenElementType, Func<DataRow, bool, object>>
            CreateAngabeItemFactories() =>
            new Dictionary<UebernahmegebuehrenElementType, Func<DataRow, bool, object>>
            {
                [UebernahmegebuehrenElementType.AbmarkungGrenzpunkte] = CreateAbmarkungGrenzpunkte,
                [UebernahmegebuehrenElementType.AufnahmeGebaeude] = CreateAufnahmeGebaeude,
                [UebernahmegebuehrenElementType.Grenzwiederherstellung] = CreateGrenzwiederherstellung,
                [UebernahmegebuehrenElementType.LanggestreckteAnlage] = CreateLanggestreckteAnlage,
                [UebernahmegebuehrenElementType.FlurstuecksBildung] = CreateFlurstuecksBildung,
                [UebernahmegebuehrenElementType.SicherungGrenzmarken] = CreateSicherungGrenzmarken,
                [UebernahmegebuehrenElementType.Sonderung] = CreateSonderung
            };

        /// <summary>
        /// Turns the integer code stored in the AuftragsAnlass column into its label for
        /// GetAuftragsAnlass. A code outside 1 to 23 has no entry and gives null.
        /// </summary>
        private static readonly Dictionary<int, string> auftragsAnlassMapping = new Dictionary<int, string>
        {
            {1, "Aufnahme der Nutzung von Flurstücken"},
            {2, "Berichtigung"},
            {3, "Erneute Abmarkung"},
            {4, "Flurstücksbildung"},
            {5, "Gebäudeaufnahme"},
            {6, "Grenzwiederherstellung"},
            {7, "Langgestreckte Anlage"},
            {8, "Nachholung der Abmarkung"},
            {9, "Sicherung von Grenzmarken"},
            {10, "Sonderung"},
            {11, "Sonstiges"},
            {12, "Aktualisierung Gebäude"},
            {13, "Aktualisierung Nutzung"},
            {14, "Berechnung Vermessungskoordinaten"},
            {15, "Bestimmung von Passpunkten"},
            {16, "Bodenordnungsverfahren"},
            {17, "Landesgrenze"},
            {18, "Revisionsvermessung"},
            {19, "Rücknahme Verschmelzung"},
            {20, "Umgemarkung"},
            {21, "Verbesserung"},
            {22, "Verschmelzung"},
            {23, "Übernahme von Daten anderer Stellen"}
        };

        // INSTANCE PROPERTIES
        public int AuftragID
        {
            // No separate field backs this property: the value is whatever was last written into
            // the query object, so reading it after construction and before any set returns the
            // query's initial value.
            get { return zusätzlicheDatenQuery.auftragID; }
            // Every assignment reloads both repositories, even when the same id is set again.
            set { SetAuftraIdToRepositories(value); }
        }

        public string AuftragsartKurzname
        {
            get { return auftragsartKurzname; }
            set { auftragsartKurzname = value; }
        }

        // CONTROLLER METHODS
        private void SetAuftraIdToRepositories(int auftragId)
        {
            // Both loads run on every set, so the additional-data row and the Vorgangsart list
            // always belong to the same order.
            LoadZusätzlicheDatenRepository(auftragId);
            LoadVorgangsartRepository(auftragId);
        }

        private void LoadVorgangsartRepository(int auftragId)
        {
            // The id must be on the repository before Load, otherwise Load would read the previous
            // order's Vorgangsarten.
            vorgangsartRepository.AuftragId = auftragId;
            vorgangsartRepository.Load();
        }

        private void LoadZusätzlicheDatenRepository(int auftragId)
        {
            // The id is written into the query object, which the AuftragID getter also reads back,
            // and only then is the repository loaded.
            zusätzlicheDatenQuery.auftragID = auftragId;
            zusätzlicheDatenRepository.Load();
        }

        public bool IsZusätzlicheDatenCreationRequired(bool dialogZusätzlicheDatenHinzufügenNichtMehrAnzeigen)
        {
            // Without a defined database connection the method reports that creation is required,
            // whatever the dialog flag says.
            if (!parameter.IsDefinedDbConnection)
            {
                return true;
            }

            // Creation is required only when some columns are missing and the user has not turned
            // the dialog off. For example, missing columns with the flag false give true, and the
            // same case with the flag true gives false.
            return !zusätzlicheDatenRepository.AllColumnsExist()
                && !dialogZusätzlicheDatenHinzufügenNichtMehrAnzeigen;
        }

        public void CreateZusätzlicheDaten()
        {
            zusätzlicheDatenRepository.CreateZusätzlicheAuftragsdaten();
            // The communicator is lazy, so the first message here is what creates it. The success
            // message is shown only if the creation call above returns without throwing.
            userCommunicator.Value.Info("Zusätzliche Daten", "Die zusätzlichen Daten wurden erfolgreich erstellt.");
        }

        public angabenVerwaltungsaktTypeRowItem GetAngabenVerwaltungsaktRowItem()
        {
            GetZusätzlicheDatenDataRow();
            // Gives null when the repository has no row, and every later "?." in the
            // Verwaltungsakt code depends on that.
            return ExecuteWithRow(dataRow => new angabenVerwaltungsaktTypeRowItem(dataRow, parameter));
        }

        public angabenVerwaltungsaktType GetAngabenVerwaltungsaktItem()
        {
            // The row item may be null. The Verwaltungsakt object is still built, because the
            // configured Vorgangsarten and the Auftragsart list can set flags without any row.
            angabenVerwaltungsaktTypeRowItem angabenVerwaltungsaktTypeRowItem = GetAngabenVerwaltungsaktRowItem();
            var angabenVerwaltungsakt = CreateAngabenVerwaltungsakt(angabenVerwaltungsaktTypeRowItem);
            // Turns the result into null when its IsEmpty check reports it as empty, so the caller
            // can leave the whole block out.
            return ResolveAngabenVerwaltungsakt(angabenVerwaltungsakt);
        }

        private angabenVerwaltungsaktType ResolveAngabenVerwaltungsakt(angabenVerwaltungsaktType angabenVerwaltungsakt)
        {
            if (!angabenVerwaltungsakt.IsEmpty())
            {
                return angabenVerwaltungsakt;
            }
            return null;
        }

        private angabenVerwaltungsaktType CreateAngabenVerwaltungsakt(angabenVerwaltungsaktTypeRowItem angabenVerwaltungsaktTypeRowItem)
        {
            // Each of the three flags follows the same rule. If its configured Vorgangsart list
            // matches one of the order's Vorgangsarten, the flag is forced to true; otherwise the
            // row's value, possibly null, is kept. For example, with config "VA1,VA2" and an order
            // Vorgangsart "va2" the flag becomes true.
            bool? verzichtAufRechtsbehelfFlag = ResolveVerwaltungsaktFlag(
                angabenVerwaltungsaktTypeRowItem?.verzichtAufRechtsbehelf,
                parameter.VerwaltungsaktVerzichtAufRechtsbehelfVorgangsarten);
            bool? rechtsbehelfEingelegtFlag = ResolveVerwaltungsaktFlag(
                angabenVerwaltungsaktTypeRowItem?.rechtsbehelfEingelegt,
                parameter.VerwaltungsaktRechtsbehelfEingelegtVorgangsarten);
            bool? offenlegungFlag = ResolveVerwaltungsaktFlag(
                angabenVerwaltungsaktTypeRowItem?.offenlegung,
                parameter.VerwaltungsaktOffenlegungVorgangsarten);

            // The Specified fields follow the XmlSerializer convention, so a flag with no value is
            // left out of the output. keinVerwaltungakt is always marked specified, so it is
            // always written, even when false.
            return new angabenVerwaltungsaktType()
            {
                keinVerwaltungakt = ResolveKeinVerwaltungsakt(angabenVerwaltungsaktTypeRowItem),
                keinVerwaltungaktSpecified = true,
                bestandskraftVerwaltungsakt = ResolveBestandskraftVerwaltungsakt(angabenVerwaltungsaktTypeRowItem?.bestandskraftVerwaltungsakt),
                verzichtAufRechtsbehelf = verzichtAufRechtsbehelfFlag,
                verzichtAufRechtsbehelfSpecified = verzichtAufRechtsbehelfFlag.HasValue,
                rechtsbehelfEingelegt = rechtsbehelfEingelegtFlag,
                rechtsbehelfEingelegtSpecified = rechtsbehelfEingelegtFlag.HasValue,
                offenlegung = offenlegungFlag,
                offenlegungSpecified = offenlegungFlag.HasValue,
            };
        }

        private bool ResolveKeinVerwaltungsakt(angabenVerwaltungsaktTypeRowItem angabenVerwaltungsaktTypeRowItem)
        {
            // The configured Auftragsart list is checked first, and the row value is consulted
            // only when no Auftragsart matches.
            return IsKeinVerwaltungsaktAuftragsart() || ExistsKeinVerwaltungsaktValueInZusDaten(angabenVerwaltungsaktTypeRowItem);
        }

        private bool ExistsKeinVerwaltungsaktValueInZusDaten(angabenVerwaltungsaktTypeRowItem angabenVerwaltungsaktTypeRowItem)
        {
            // The comparison with true treats both a missing row item and a null value as false.
            return angabenVerwaltungsaktTypeRowItem?.keinVerwaltungakt == true;
        }

        private string ResolveBestandskraftVerwaltungsakt(string zusDatenValue)
        {
            // A configured Vorgangsart with an end date takes priority over the value typed into
            // the additional data.
            string vorgangsart = parameter.VerwaltungsaktBestandskraftVorgang;
            DateTime? endeDatum = GetEndeDatumFromVorgang(vorgangsart);
            if (!endeDatum.HasValue)
            {
                // With no end date found, for example because nothing is configured or no matching
                // Vorgangsart has ended, the row's text is returned unchanged.
                return zusDatenValue;
            }

            return FormatDatumToIsoString(endeDatum);
        }

        private string FormatDatumToIsoString(DateTime? endeDatum)
        {
            // Callers check HasValue first. The time part is dropped, leaving a four-digit year, a
            // month and a day joined by hyphens.
            return endeDatum.Value.ToString("yyyy-MM-dd");
        }

        private DateTime? GetEndeDatumFromVorgang(string kurznamen)
        {
            IEnumerable<string> vorgangsarten = ParseVorgangsarten(kurznamen);
            // An empty or blank config gives an empty list here, and what the repository returns
            // for that list decides whether the row value is used.
            return vorgangsartRepository.GetLatestEndeDatumForKurznamen(vorgangsarten);
        }

        private bool IsKeinVerwaltungsaktAuftragsart()
        {
            // The match ignores case. While AuftragsartKurzname is unset (null), no entry can
            // match, so the result is false.
            return ParseVorgangsarten(parameter.VerwaltungsaktKeinVerwaltungsaktAuftragsarten)
                .Any(k => string.Equals(k, auftragsartKurzname, StringComparison.OrdinalIgnoreCase));
        }

        private bool? ResolveVerwaltungsaktFlag(bool? zusDatenValue, string configVorgangsarten)
        {
            // Configuration can only raise a flag to true and never clears one: without a list, or
            // without a match, the row value stands.
            if (string.IsNullOrWhiteSpace(configVorgangsarten))
            {
                return zusDatenValue;
            }

            if (HasMatchingVorgangsart(configVorgangsarten, vorgangsartRepository.GetKurznamen()))
            {
                return true;
            }

            return zusDatenValue;
        }

        private bool HasMatchingVorgangsart(string configVorgangsarten, IReadOnlyCollection<string> auftragVorgangsartKurznamen)
        {
            // Checks each configured name against the order's short names, ignoring case.
            return ParseVorgangsarten(configVorgangsarten)
                .Any(k => auftragVorgangsartKurznamen.Contains(k, StringComparer.OrdinalIgnoreCase));
        }

        private IEnumerable<string> ParseVorgangsarten(string configValue)
        {
            if (string.IsNullOrWhiteSpace(configValue))
            {
                return Enumerable.Empty<string>();
            }
            // The value is split on commas only. Spaces stay part of each name, so "A, B" yields
            // "A" and " B", and empty segments become empty entries.
            return configValue.Split(',');
        }

        private DataRow GetZusätzlicheDatenDataRow()
        {
            // All row access in this class goes through this call, so each getter sees the
            // repository's current row, which may be null.
            return zusätzlicheDatenRepository.GetDataRow();
        }
        public string GetAuftragsAnlass()
        {
            var row = GetZusätzlicheDatenDataRow();
            if (row == null) return null;

            var value = row["#AuftragsAnlass#P_Auftrags_Anlass"];
            // Both a missing value and a database NULL give null.
            if (value == null || value == DBNull.Value) return null;

            // Only a boxed int is matched. A value stored as another numeric type, such as long or
            // short, falls through and gives null.
            if (value is int id)
            {
                if (auftragsAnlassMapping.TryGetValue(id, out var label))
                    return label;
            }
            return null;
        }

        private object TryGetAuftragshinweis()
        {
            // The column name comes from configuration, and without one there is no hint.
            if (string.IsNullOrWhiteSpace(parameter.ZusätzlicheAuftragsDatenAuftragshinweis))
            {
                return null;
            }

            DataRow zDatenDataRow = GetZusätzlicheDatenDataRow();
            if (zDatenDataRow == null)
            {
                return null;
            }
            // The DataRow indexer throws if the configured column does not exist in the row's
            // table.
            return zDatenDataRow[parameter.ZusätzlicheAuftragsDatenAuftragshinweis];
        }

        public string GetAuftragshinweis()
        {
            // A database NULL in the column becomes an empty string here, because
            // DBNull.Value.ToString() returns "", while a missing row or column name gives null.
            return TryGetAuftragshinweis()?.ToString();
        }

        public antragstellerItemType[] GetAntragsteller(IEnumerable<IAdresse> adressen)
        {
            // A null list gives null and an empty list gives an empty array, so callers can tell
            // the two apart.
            if (adressen == null)
            {
                return null;
            }
            List<antragstellerItemType> antragstellerItemTypes = new List<antragstellerItemType>();
            foreach (IAdresse adresse in adressen)
            {
                antragstellerItemTypes.Add(GetAntragstellerItemTypeFromAdresse(adresse));
            }

            return antragstellerItemTypes.ToArray();
        }

        /// <summary>
        /// antragstellerItemType is passed where a kontaktType is expected, so the shared contact
        /// filling applies to it.
        /// </summary>
        public antragstellerItemType GetAntragstellerItemTypeFromAdresse(IAdresse adresse)
        {
            antragstellerItemType antragstellerItemType = new antragstellerItemType();
            FillKontaktFromAdresse(antragstellerItemType, adresse);
            return antragstellerItemType;
        }

        public kontaktType GetKontaktTypeFromAdresse(IAdresse adresse)
        {
            kontaktType kontaktType = new kontaktType();
            FillKontaktFromAdresse(kontaktType, adresse);
            return kontaktType;
        }

        private kostenschuldnerItemType CreateKostenschuldnerType(IAdresse adresse)
        {
            // The row is fetched and handed on, but the fee items are built from Ansatz positions.
            // Their shares come from currentAdresse, which CreateKostenschuldnerList must set
            // beforehand.
            DataRow zusätzlicheDatenRow = GetZusätzlicheDatenDataRow();
            kostenschuldnerItemType kostenschuldnerType = CreateKostenschuldnerItemFromDataRow(zusätzlicheDatenRow);
            // The contact is filled after the fee items, on the same object.
            FillKontaktFromAdresse(kostenschuldnerType, adresse);
            return kostenschuldnerType;
        }

        private kostenschuldnerItemType CreateKostenschuldnerItemFromDataRow(DataRow zusätzlicheDatenRow)
        {
            object[] angaben = GenerateUebernahmegebuehrenItems(zusätzlicheDatenRow);
            angabeUebernahmegebuehrenType angabeUebernahmegebuehrenType = CreateAngabeUebernahmegebuehrenType(angaben);
            return CreateKostenschuldnerItemType(angabeUebernahmegebuehrenType);
        }
        private kostenschuldnerItemType CreateKostenschuldnerItemType(angabeUebernahmegebuehrenType angabeUebernahmegebuehren)
        {
            return new kostenschuldnerItemType()
            {
                angabeUebernahmegebuehren = angabeUebernahmegebuehren,
            };
        }

        private angabeUebernahmegebuehrenType CreateAngabeUebernahmegebuehrenType(object[] item)
        {
            // The element names are derived item by item from each item's runtime type, in the
            // same order as Items, because the serializer pairs the two arrays by index.
            var itemsElementName = CreateElementNames(item);
            return new angabeUebernahmegebuehrenType()
            {
                Items = item,
                ItemsElementName = itemsElementName
            };
        }

        private void FillKontaktFromAdresse(kontaktType kontakt, IAdresse adresse)
        {
            // The address must not be null: its properties are read directly, and a null address
            // throws.
            kontakt.name = adresse.Nachname;
            kontakt.vorname = adresse.Vorname;
            kontakt.organisation = adresse.Firma;
            kontakt.adresse = CreateAdresseTypeFrom(adresse);
            kontakt.email = adresse.Email;

            // The landline number is preferred, then the mobile number; if PropertyValidation
            // accepts neither, the phone stays null.
            kontakt.telefon = GetTelefonnummer(adresse);
        }

        private string GetTelefonnummer(IAdresse adresse)
        {
            if (PropertyValidation.IsValidString(adresse.Telefonnummer))
            {
                return adresse.Telefonnummer;
            }
            if (PropertyValidation.IsValidString(adresse.Handynummer))
            {
                return adresse.Handynummer;
            }

            return null;
        }

        private adresseType CreateAdresseTypeFrom(IAdresse adresse)
        {
            return new adresseType()
            {
                ID = adresse.AdresseId,
                strasse = adresse.Straße,
                hnr = adresse.Hausnummer,
                plz = adresse.Postleitzahl,
                ort = adresse.Ort,
                land = adresse.Land
            };
        }

        public kostenschuldnerItemType[] CreateKostenschuldner(IEnumerable<IAdresse> kostenträgerAdressen,
            IEnumerable<IAnsatz> ansätze)
        {
            // A null address list gives null, and none of the loading steps run.
            if (kostenträgerAdressen == null)
            {
                return null;
            }

            // These steps must run before the list is built, because GetAnteilswert reads the
            // mapping, the total shares and the automatic-fee flag from fields. The Artikelstamm
            // table is loaded into the Ansatz controller before any positions are requested from
            // it.
            LoadArtikelstammDataTable(ansätze);
            LoadAnsatzKostenträgerMapping();
            LoadGesamtSummenAnteile();
            übernahmegebührenAutomatikExists = ExistsÜbernahmegebührenAutomatik(ansätze);
            return CreateKostenschuldnerList(kostenträgerAdressen).ToArray();
        }

        private void LoadAnsatzKostenträgerMapping()
        {
            ansatzKostenträgerMapping = ansatzController.Value.LoadKostenträgerMapping();
        }

        private void LoadGesamtSummenAnteile()
        {
            gesamtSummenAnteile = ansatzController.Value.GetGesamtSummenAnteileByAnsatz();
        }

        private bool ExistsÜbernahmegebührenAutomatik(IEnumerable<IAnsatz> ansätze)
        {
            // Only the first Ansatz decides. A null or empty sequence gives false.
            return ansätze?.FirstOrDefault()?.ÜbernahmegebührenAutomatikExists ?? false;
        }

        private string GetAnteilUebernahmegebuehren(IBaseItem item)
        {
            // item.Row is the Artikelstamm row and must have the Aufteilungsart and AnsatzId
            // columns.
            return GetAnteilUebernahmegebuehren(
                item.Anteile,
                item.HauptleistungAnteile,
                item.Row);
        }

        private string GetAnteilUebernahmegebuehren(
            List<Anteil> positionAnteile,
            List<Anteil> hauptleistungAnteile,
            DataRow rechnungsdatenArtikelstammRow)
        {
            var aufteilungsart = KostenträgerMappingRepository
                .MapAufteilungsart(rechnungsdatenArtikelstammRow["Aufteilungsart"] as string);
            // The cast throws if AnsatzId holds a database NULL or a type other than int.
            int ansatzId = (int)rechnungsdatenArtikelstammRow["AnsatzId"];
            // An AnsatzId from the Artikelstamm row without an entry in the loaded mapping, or no
            // mapping at all, gives null, which the later null check on the dictionary handles.
            Dictionary<int, List<int>> zeilenMapping = null;
            ansatzKostenträgerMapping?.TryGetValue(ansatzId, out zeilenMapping);

            return GetAnteilswert(positionAnteile, hauptleistungAnteile, aufteilungsart, ansatzId, zeilenMapping);
        }

        private string GetAnteilswert(List<Anteil> positionAnteile, List<Anteil> hauptleistungAnteile,
            Aufteilungsart aufteilungsart, int ansatzId, Dictionary<int, List<int>> dictionary)
        {
            // There is no share, and therefore no fee item, when the Ansatz has no mapping, when
            // the mapping is empty, or when the current address is not one of its keys.
            if (dictionary == null) return null;
            if (dictionary.Count == 0) return null;
            if (!dictionary.TryGetValue(currentAdresse.AdresseId, out List<int> currentKostenträgerIDs)) return null;

            // dictionary.Count is the number of addresses in this Ansatz's split, and it is what
            // equal splitting divides by. For example, with three addresses and Einzeln with no
            // shares, the result is "1/3".
            switch (aufteilungsart)
            {
                case Aufteilungsart.Einzeln:
                    return GetAnteilEinzeln(positionAnteile, hauptleistungAnteile, currentKostenträgerIDs, dictionary.Count);
                case Aufteilungsart.Gesamt:
                    // The indexer throws if gesamtSummenAnteile has no entry for this AnsatzId.
                    return Anteil.GetWertFractionForKostenträger(this.gesamtSummenAnteile[ansatzId], currentKostenträgerIDs);
                case Aufteilungsart.Keine:
                // Keine and any other value give the full share "1".
                default:
                    return "1";
            }
        }

        private string GetAnteilEinzeln(List<Anteil> positionAnteile, List<Anteil> hauptleistungAnteile, List<int> currentKostenträgerIDs, int totalKostenträgerCount)
        {
            // When the Hauptleistung split is switched on ("Ja", case ignored), it replaces the
            // position's own shares, falling back to an equal split only when the Hauptleistung
            // has no shares either.
            if (IsAufteilungDerHauptleistungVerwenden)
            {
                return GetAnteilFromHauptleistungOrGleichverteilung(hauptleistungAnteile, currentKostenträgerIDs, totalKostenträgerCount);
            }

            // A position without shares is split equally among the addresses in the mapping.
            if (IsAnteileEmpty(positionAnteile))
            {
                return GetAnteilGleichverteilung(totalKostenträgerCount);
            }

            // The null and empty cases are already handled above, so in practice this branch takes
            // equal shares. Without the automatic fee feature, those equal shares are replaced by
            // the Hauptleistung split; with it, they are used as they stand.
            if (!übernahmegebührenAutomatikExists && IsAnteileNullOderGleichverteilt(positionAnteile))
            {
                return GetAnteilFromHauptleistungOrGleichverteilung(hauptleistungAnteile, currentKostenträgerIDs, totalKostenträgerCount);
            }

            // Takes the fraction that belongs to the current address's cost-bearer ids.
            return Anteil.GetWertFractionForKostenträger(positionAnteile, currentKostenträgerIDs);
        }

        private static string GetAnteilGleichverteilung(int totalKostenträgerCount)
        {
            // A count of 0 or 1 gives "1" rather than "1/0" or "1/1". A count of 4 gives "1/4".
            if (totalKostenträgerCount <= 1)
            {
                return "1";
            }

            return $"1/{totalKostenträgerCount}";
        }

        private static bool IsAnteileEmpty(List<Anteil> positionAnteile)
        {
            return positionAnteile == null || positionAnteile.Count == 0;
        }

        private string GetAnteilFromHauptleistungOrGleichverteilung(List<Anteil> hauptleistungAnteile, List<int> currentKostenträgerIDs, int totalKostenträgerCount)
        {
            if (IsAnteileEmpty(hauptleistungAnteile))
            {
                return GetAnteilGleichverteilung(totalKostenträgerCount);
            }

            return Anteil.GetWertFractionForKostenträger(hauptleistungAnteile, currentKostenträgerIDs);
        }

        private bool IsAnteileNullOderGleichverteilt(List<Anteil> positionAnteile)
        {
            if (positionAnteile == null || positionAnteile.Count == 0)
            {
                return true;
            }

            // Reached only with at least one share; Anteil decides whether they are all equal.
            return Anteil.IsGleichaufteilung(positionAnteile);
        }

        /// <summary>
        /// Only the exact text "Ja", with case ignored, turns this on. Any other value, or null,
        /// leaves it off.
        /// </summary>
        private bool IsAufteilungDerHauptleistungVerwenden =>
            string.Equals(
            parameter.AufteilungDerHauptleistungVerwenden, "Ja", StringComparison.OrdinalIgnoreCase);

        private List<kostenschuldnerItemType> CreateKostenschuldnerList(
            IEnumerable<IAdresse> adressen)
        {
            List<kostenschuldnerItemType> kostenschuldnerItemTypes = new List<kostenschuldnerItemType>();
            foreach (IAdresse adresse in adressen)
            {
                // Must be set before CreateKostenschuldnerType, because share computation reads
                // it. After the loop it still holds the last address.
                currentAdresse = adresse;
                // A null mapping lets every address through. An empty but non-null mapping lets
                // none through, because Any finds no Ansatz.
                if (ExistsAdresseInAufteilung(adresse.AdresseId))
                {
                    var item = CreateKostenschuldnerType(adresse);
                    // With a non-empty mapping, an address whose shares produced no fee items is
                    // dropped. Without a mapping, every address is kept, even with no items.
                    if (IsAnsatzKostenträgerMappingEmpty() || HasUebernahmegebuehrenItems(item))
                    {
                        kostenschuldnerItemTypes.Add(item);
                    }
                }
            }

            return kostenschuldnerItemTypes;
        }

        private bool IsAnsatzKostenträgerMappingEmpty()
        {
            // Null and zero entries are both treated as empty.
            return ansatzKostenträgerMapping == null || !(ansatzKostenträgerMapping.Count > 0);
        }

        private bool ExistsAdresseInAufteilung(int adressId)
        {
            if (ansatzKostenträgerMapping == null)
            {
                return true;
            }

            return ansatzKostenträgerMapping.Values
                .Any(adressMapping => adressMapping.ContainsKey(adressId));
        }
        private bool HasUebernahmegebuehrenItems(kostenschuldnerItemType item) =>
            item.angabeUebernahmegebuehren?.Items is {Length: > 0};

        private void LoadArtikelstammDataTable(IEnumerable<IAnsatz> ansätze)
        {
            ansatzController.Value.LoadArtikelstammDataTable(ansätze);
        }

        public bevollmaechtigterItemType[] GetBevollmächtigter(IEnumerable<IAdresse> adressen)
        {
            if (adressen == null)
            {
                return null;
            }

            List<bevollmaechtigterItemType> bevollmaechtigterItemTypes = new List<bevollmaechtigterItemType>();
            foreach (IAdresse adresse in adressen)
            {
                bevollmaechtigterItemTypes.Add(GetBevollmaechtigterTypeFromAdresse(adresse));
            }

            return bevollmaechtigterItemTypes.ToArray();
        }

        private bevollmaechtigterItemType GetBevollmaechtigterTypeFromAdresse(IAdresse adresse)
        {
            bevollmaechtigterItemType bevollmaechtigterItemType = new bevollmaechtigterItemType();
            FillKontaktFromAdresse(bevollmaechtigterItemType, adresse);

            return bevollmaechtigterItemType;
        }
        private object CreatePositionsItemsOrNull(UebernahmegebuehrenElementType elementType, DataRow row, bool asXml)
        {
            if (!angabeItemFactories.TryGetValue(elementType, out var factory))
            {
                return null;
            }

            // The creator receives the row and flag unchanged and may itself return null.
            return factory(row, asXml);
        }

        private IEnumerable<TResult> CreateItemsFromPositionenOrNull<TSource, TResult>(
            IEnumerable<TSource> positionen,
            Func<TSource, string, TResult> mapper) where TSource : class, IBaseItem
        {
            var items = new List<TResult>();

            // The positions must not be null, since enumerating null throws.
            foreach (var position in positionen)
            {
                // The share depends on currentAdresse, so the same position can give different
                // shares for different addresses.
                var anteil = GetAnteilUebernahmegebuehren(position);
                // Positions with no share, an empty share or exactly "0" are skipped for this
                // address.
                if (!string.IsNullOrEmpty(anteil)
                    && anteil != "0")
                {
                    var item = mapper(position, anteil);
                    items.Add(item);
                }
            }

            // Returns null instead of an empty list, so AddItemToList adds nothing for this
            // element type.
            return items.Count > 0 ? items : null;
        }
        private IEnumerable<abmarkungGrenzpunkte> CreateAbmarkungGrenzpunkte(DataRow row, bool asXml)
        {
            // Positions with zero or negative counts are filtered out before any share is
            // computed.
            var positions = ansatzController.Value.GetAnsatzAbmarkungen()
                .Where(position => position.Anzahl > 0);
            
            return CreateItemsFromPositionenOrNull(
                positions,
                MapPosition6ToAbmarkungGrenzpunkte);
        }

        private abmarkungGrenzpunkte MapPosition6ToAbmarkungGrenzpunkte(AbmarkungPosition6 position, string anteil)
        {
            return new abmarkungGrenzpunkte()
            {
                anteilUebernahmegebuehren = anteil,
                anzahlGrenzpunkte = position.Anzahl.ToString(),
                abmarkungQuelle = position.abmarkuQuelle
            };
        }

        /// <summary>
        /// The typed sequence from CreateItemsFromPositionenOrNull is returned as object so that
        /// the method fits the factory table's delegate type.
        /// </summary>
        private object CreateAufnahmeGebaeude(DataRow row, bool asXml)
        {
            var positions = ansatzController.Value.GetAnsatzGebäude();
            
            return CreateItemsFromPositionenOrNull(
                positions,
                MapPosition3GebaeudeToAufnahmeGebaeude);
        }

        private aufnahmeGebaeude MapPosition3GebaeudeToAufnahmeGebaeude(GebaeudePosition3 position, string anteil)
        {
            return new aufnahmeGebaeude
            {
                anteilUebernahmegebuehren = anteil,
                vor1991 = position.Vor1991,
                flaeche = position.Fläche,
                anzahl = position.Anzahl.ToString(),
                hinweis = position.Text,
            };
        }

        private object CreateGrenzwiederherstellung(DataRow row, bool asXml)
        {
            var positions = ansatzController.Value.GetAnsatzGrenzwiederherstellungen();
            
            return CreateItemsFromPositionenOrNull(
                positions,
                MapPosition4ToGrenzwiederherstellung);
        }

        private grenzwiederherstellung MapPosition4ToGrenzwiederherstellung(GrenzwiederherstellungPosition4 position, string anteil)
        {
            return new grenzwiederherstellung()
            {
                anteilUebernahmegebuehren = anteil,
                anzahlGrenzpunkte = position.Anzahl.ToString(),
            };
        }

        private object CreateLanggestreckteAnlage(DataRow row, bool asXml)
        {
            var positions = ansatzController.Value.GetAnsatzLanggestreckteAnlagen();
            
            return CreateItemsFromPositionenOrNull(
                positions,
                MapLanggestreckteAnlageToLanggestreckteAnlage);
        }
        
        private langgestreckteAnlage MapLanggestreckteAnlageToLanggestreckteAnlage(LanggestreckteAnlage position, string anteil)
        {
            // The integer is cast to the enum without a range check, so a value the enum does not
            // define is passed through as it is.
            int kategorie = LanggestreckteAnlage.MapArtToKategorie(position.Art);
            flurstuecksDichteType flurstuecksDichteType = MapFlurstuecksDichte(position.FlurstuecksDichte);

            return new langgestreckteAnlage()
            {
                anteilUebernahmegebuehren = anteil,
                streckenLaenge = position.StreckenLaenge,
                flurstuecksDichte = flurstuecksDichteType,
                innerhalbGeschlossenerOrtschaften = position.InnerhalbGeschlossenerOrtschaften,
                vierOderMehrVerkehrswege = position.VierOderMehrVerkehrswege,
                kategorie = (anlageLangKategorieType)kategorie,
                hinweis = position.Text,
            };
        }

        /// <summary>
        /// Boundaries fall on the lower band: 5 gives bis5, 5.1 and 15 give über5bis15, and 15.01
        /// gives über15. NaN matches neither relational pattern and ends up as über15.
        /// </summary>
        private flurstuecksDichteType MapFlurstuecksDichte(double flurstuecksDichte)
            => flurstuecksDichte switch
            {
                <= 5 => flurstuecksDichteType.bis5,
                <= 15 => flurstuecksDichteType.über5bis15,
                _ => flurstuecksDichteType.über15
            };

        private object CreateFlurstuecksBildung(DataRow row, bool asXml)
        {
            var positions = ansatzController.Value.GetAnsatzFlurstuecksBildung();
            
            return CreateItemsFromPositionenOrNull(
                positions,
                MapPosition2bToFlurstuecksBildung);
        }

        private flurstuecksBildung MapPosition2bToFlurstuecksBildung(FlurstuecksBildungPosition2b position, string anteil)
        {
            // Chooses the Gemarkung entry whose Flurstücksinfo short name equals the configured
            // name, compared with case, and otherwise the first entry.
            var auftragGemarkungen = auftragGemarkungRepository.Value.GetItems();
            var beauftragtesFlurstück =
                auftragGemarkungen.FirstOrDefault(i => i.FlurstuecksinfoKurzname == parameter.FlurstuecksinfoNameBeauftragtesFlurstueck)
                ?? auftragGemarkungen.FirstOrDefault();
            
            string hinweisInfo;
            if (beauftragtesFlurstück != null)
            {
                // This writes the position's hint into the repository's own item, so the item
                // stays changed, and each later Flurstücksbildung position overwrites it again.
                beauftragtesFlurstück.Flurstück = position.Hinweis;
                // The first ALKIS identifier is used. If the builder returns null or nothing, the
                // raw hint is used instead.
                hinweisInfo = alkisKennzeichenBuilder.Value.GetKennzeichen(beauftragtesFlurstück)?.FirstOrDefault() ?? position.Hinweis;
            }
            else
            {
                hinweisInfo = position.Hinweis;
            }
            
            return new flurstuecksBildung()
            {
                anteilUebernahmegebuehren = anteil,
                trennstueck = hinweisInfo,
                flaeche = position.Flaeche,
                kategorie = (flurstuecksBildungKategorieType)position.Kategorie,
                hinweis = null,
            };
        }

        private object CreateSicherungGrenzmarken(DataRow row, bool asXml)
        {
            var positions = ansatzController.Value.GetAnsatzSicherungGrenzmarken()
                .Where(position => position.Anzahl > 0);
            
            return CreateItemsFromPositionenOrNull(
                positions,
                MapPosition82ToSicherungGrenzmarken);
        }

        private sicherungGrenzmarken MapPosition82ToSicherungGrenzmarken(SicherungGrenzmarkenPosition82 position, string anteil)
        {
            return new sicherungGrenzmarken()
            {
                anteilUebernahmegebuehren = anteil,
                anzahlGrenzmarken = position.Anzahl.ToString(),
            };
        }

        private object CreateSonderung(DataRow row, bool asXml)
        {
            var positions = ansatzController.Value.GetAnsatzKatastervermessungFlurstuecke();
            
            return CreateItemsFromPositionenOrNull(
                positions,
                MapPosition87ToSonderung);
        }

        private Sonderung MapPosition87ToSonderung(KatastervermessungFlurstueckPosition87 position, string anteil)
        {
            return new Sonderung()
            {
                anteilUebernahmegebuehren = anteil,
                trennstueck = position.Hinweis,
                flaeche = position.Flaeche,
                hinweis = null,
            };
        }

        private object[] GenerateUebernahmegebuehrenItems(DataRow zusätzlicheDatenRow)
        {
            List<object> kostenschuldnerItemTypes = new List<object>();
            // Each element type is visited once, in ascending enum value order, so the items end
            // up grouped by type in that order.
            foreach (var elementName in GetAllElementsOfUebernahmegebuehrenElementType())
            {
                var itemToAdd = CreatePositionsItemsOrNull(elementName, zusätzlicheDatenRow, true);
                AddItemToList(itemToAdd, kostenschuldnerItemTypes);
            }
            return kostenschuldnerItemTypes.ToArray();
        }

        private void AddItemToList(object itemToAdd, List<object> list)
        {
            if (itemToAdd == null)
            {
                return;
            }

            // A creator's list is flattened so that each fee item becomes its own entry in Items,
            // while a single object is added as it is.
            if (itemToAdd is System.Collections.IEnumerable enumerable)
            {
                foreach (var item in enumerable)
                {
                    list.Add(item);
                }
                return;
            }

            list.Add(itemToAdd);
        }

        private IEnumerable<UebernahmegebuehrenElementType> GetAllElementsOfUebernahmegebuehrenElementType()
        {
            // Enum.GetValues returns the values sorted by numeric value, not in declaration order.
            return Enum.GetValues(typeof(UebernahmegebuehrenElementType)).Cast<UebernahmegebuehrenElementType>();
        }

        private UebernahmegebuehrenElementType[] CreateElementNames(object[] items)
        {
            List<UebernahmegebuehrenElementType> elementTypes = new List<UebernahmegebuehrenElementType>();
            foreach (object item in items)
            {
                UebernahmegebuehrenElementType? elementType = GetElementTypeFromItem(item);
                if (elementType.HasValue)
                {
                    elementTypes.Add(elementType.Value);
                }
            }

            return elementTypes.ToArray();
        }

        private UebernahmegebuehrenElementType? GetElementTypeFromItem(object item)
        {
            // The runtime type name is matched exactly, with case, so "Sonderung" is capitalised
            // to match its class. An object of any other type gives null and gets no element name.
            return item?.GetType().Name switch
            {
                "abmarkungGrenzpunkte" => UebernahmegebuehrenElementType.AbmarkungGrenzpunkte,
                "aufnahmeGebaeude" => UebernahmegebuehrenElementType.AufnahmeGebaeude,
                "grenzwiederherstellung" => UebernahmegebuehrenElementType.Grenzwiederherstellung,
                "langgestreckteAnlage" => UebernahmegebuehrenElementType.LanggestreckteAnlage,
                "flurstuecksBildung" => UebernahmegebuehrenElementType.FlurstuecksBildung,
                "sicherungGrenzmarken" => UebernahmegebuehrenElementType.SicherungGrenzmarken,
                "Sonderung" => UebernahmegebuehrenElementType.Sonderung,
                _ => null
            };
        }
        
        private auftragsGebietTypeRowItem GetAuftragsGebietTypeRowItem()
        {
            GetZusätzlicheDatenDataRow();
            // Returns null when there is no row.
            return ExecuteWithRow(dataRow => new auftragsGebietTypeRowItem(dataRow, parameter));
        }

        /// <summary>
        /// If there is no additional-data row, the row item is null and wkt stays null.
        /// </summary>
        public auftragsGebietType GetAuftragsGebiet()
        {
            var auftragsGebietTypeRowItem = GetAuftragsGebietTypeRowItem();
            return new auftragsGebietType()
            {
                wkt = auftragsGebietTypeRowItem?.wkt
            };
        }

        public ausfuehrendeStelleType GetAusfuehrendeStelleItem(IAdresse adresse, IAuftrag auftrag)
        {
            // The Auftrag must not be null. A null Abschnitt leaves the running number null.
            ausfuehrendeStelleType ausfuehrendeStelle = new ausfuehrendeStelleType
            {
                geschaeftsbuchNummer = BuildGeschaeftsbuchnummer(auftrag.Nummer),
                geschaeftsbuchNummerLfdNr = auftrag.Abschnitt?.ToString()
            };
            // The contact is set only when an address is given. Otherwise the field stays unset
            // and the rest of the item is still returned.
            if (adresse != null)
            {
                ausfuehrendeStelle.kontakt = GetKontaktTypeFromAdresse(adresse);
            }

            return ausfuehrendeStelle;
        }

        private string BuildGeschaeftsbuchnummer(string auftragNummer)
        {
            // String concatenation treats a null prefix or postfix as empty. For example, prefix
            // "GB-", number "123" and no postfix give "GB-123".
            return parameter.GeschäftsbuchnummerPräfix + auftragNummer + parameter.GeschäftsbuchnummerPostfix;
        }

        public anlagenType GetAnlagen()
        {
            anlagenTypeRowItem anlagenTypeRowItem = GetAnlagenTypeRowItem();
            // The result is never null; without a row only the hint stays null.
            return new anlagenType()
            {
                katasterfehlerHinweis = anlagenTypeRowItem?.katasterfehlerHinweis,
            };
        }
        
        private anlagenTypeRowItem GetAnlagenTypeRowItem()
        {
            return ExecuteWithRow(dataRow => new anlagenTypeRowItem(dataRow, parameter));
        }

        private bool IsRowNull(DataRow row)
        {
            return row == null;
        }

        /// <summary>
        /// The class constraint allows null to be returned when there is no row. The row is fetched
        /// fresh on each call, so the item reflects the repository's current state.
        /// </summary>
        private T ExecuteWithRow<T>(Func<DataRow, T> createFromRow) where T : class
        {
            DataRow row = GetZusätzlicheDatenDataRow();
            if (IsRowNull(row))
            {
                return null;
            }
            return createFromRow(row);
        }

        public uebernehmendeStelleType GetUebernehmendeStelleItem(IAdresse firmaAdresse, IAuftrag auftrag)
        {
            uebernehmendeStelleType uebernehmendeStelleType = new uebernehmendeStelleType();
            // Without an address the returned item has no contact, but it is still returned.
            if (firmaAdresse != null)
            {
                uebernehmendeStelleType.kontakt = GetKontaktTypeFromAdresse(firmaAdresse);
            }

            return uebernehmendeStelleType;
        }

        private bool IsEmpty(object obj)
        {
            return CheckForEmptyProperties.IsEmpty(obj) == true;
        }

        private bool IsDataRowItemNull(DataRowItem dataRowItem)
        {
            return dataRowItem is null;
        }

        private object CreateObject<TObject, TRowItem>(bool asXml, TRowItem rowItem,
            Func<TRowItem, TObject> createXmlObject) where TRowItem : DataRowItem
        {
            // When asXml is false the row item itself is returned, and the converter is not
            // called.
            if (!asXml)
            {
                return rowItem;
            }

            return createXmlObject(rowItem);
        }

        // FIELDS
        private readonly Lazy<IUserCommunicator> userCommunicator;
        private readonly Lazy<IAnsatzController> ansatzController;
        private readonly ZusätzlicheAuftragsDatenRepository zusätzlicheDatenRepository;
        private readonly ZusätzlicheDatenQuery zusätzlicheDatenQuery;
        private readonly Parameter parameter;
        private readonly VorgangsartRepository vorgangsartRepository;
        /// <summary>
        /// Starts out empty, not null, until CreateKostenschuldner replaces it. The outer key is
        /// the AnsatzId. The inner key is the AdresseId, which maps to that address's cost-bearer
        /// ids.
        /// </summary>
        private Dictionary<int, Dictionary<int, List<int>>> ansatzKostenträgerMapping = new Dictionary<int, Dictionary<int, List<int>>>();
        /// <summary>
        /// Keyed by AnsatzId. The Gesamt split reads it with the indexer, so every such Ansatz
        /// needs an entry.
        /// </summary>
        private Dictionary<int, List<Anteil>> gesamtSummenAnteile = new Dictionary<int, List<Anteil>>();
        private readonly IReadOnlyDictionary<UebernahmegebuehrenElementType, Func<DataRow, bool, object>>
            angabeItemFactories;
        /// <summary>
        /// Read only by the kein-Verwaltungsakt check, so it must be set before
        /// GetAngabenVerwaltungsaktItem is called.
        /// </summary>
        private string auftragsartKurzname;
        /// <summary>
        /// Set for each address by CreateKostenschuldnerList and read by GetAnteilswert while that
        /// address's fee items are built.
        /// </summary>
        private IAdresse currentAdresse;
        /// <summary>
        /// Taken from the first Ansatz on each CreateKostenschuldner call, it decides whether equal
        /// position shares defer to the Hauptleistung.
        /// </summary>
        private bool übernahmegebührenAutomatikExists;
        private readonly Lazy<AlkisKennzeichenBuilder> alkisKennzeichenBuilder;
        private readonly Lazy<AuftragGemarkungRepository> auftragGemarkungRepository;
    }
}
