/*
 * Drives the creation of an XRechnung e-invoice for an invoice that has already been produced.
 * Each property setter raises PropertyChanged only when the value actually changes. A new
 * cost-bearer address rebuilds XRechnungData through the controller, and a new company address
 * refreshes the seller on existing data. CreateERechnungCommand asks Verify whether it may run;
 * Verify can load the data lazily and validates it through the controller. Execution runs
 * CreateERechnung, which checks its preconditions and copies the invoice options into
 * XRechnungData. For partial and final invoices it attaches the referenced earlier invoices, then
 * hands off to a controller method chosen by the kind of invoice. Both the branch choice and the
 * referenced invoices come from the static AbrechnungsartBerechnung.BerechnungsInfo.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using VELVORA.Core;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Exceptions;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Standard;
using VELVORA.GEObüro.BL.ERechnung;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data.ERechnung;
using VELVORA.GEObüro.Data.ERechnung;
using VELVORA.GEObüro.Data.RTF;

namespace VELVORA.GEObüro.IO.XRechnungen
{
    public class XRechnungViewModel : INotifyPropertyChanged
    {
        private readonly XRechnungController controller;
        private readonly IUserCommunicator userCommunicator;
        private readonly IGEObüroEinstellungen geobüroEinstellungen;

        private int firmenAdressId;
        /// <summary>
        /// -1 means no cost bearer chosen; LoadXRechnungData builds data only for ids of 1 or more.
        /// </summary>
        private int kostenträgerAdressId = -1;
        private int anzahlKostenträger;
        private AufteilungsManager.AUFTEILUNGSART aufteilungsart;
        private IXRechnungData xRechnungData;
        private RechnungsArten? rechnungsart;
        private DefaultCommand createERechnungCommand;
        private int rechnungsId;
        private RechnungsOptionen rechnungsOptionen;
        private string auftragsNummer;

        public event PropertyChangedEventHandler PropertyChanged;

        public int FirmenAdressId
        {
            get { return firmenAdressId; }
            set
            {
                if (firmenAdressId == value)
                {
                    return;
                }

                firmenAdressId = value;
                // The seller is reloaded before listeners are notified, so handlers of
                // PropertyChanged already see updated XRechnungData.
                OnFirmenAdressIdChanged();
                OnPropertyChanged(nameof(FirmenAdressId));
            }
        }

        public int KostenträgerAdressId
        {
            get { return kostenträgerAdressId; }
            set
            {
                if (kostenträgerAdressId == value)
                {
                    return;
                }

                // Any value below 1 (0, -1) clears XRechnungData to null. An id of 1 or more
                // builds a brand-new data object, dropping everything MapRechnungsData wrote to
                // the previous one.
                kostenträgerAdressId = value;
                OnKostenträgerAdressIdChanged();
                OnPropertyChanged(nameof(KostenträgerAdressId));
            }
        }

        public int AnzahlKostenträger
        {
            get { return anzahlKostenträger; }
            set
            {
                if (anzahlKostenträger == value)
                {
                    return;
                }

                anzahlKostenträger = value;
                OnPropertyChanged(nameof(AnzahlKostenträger));
            }
        }

        public AufteilungsManager.AUFTEILUNGSART Aufteilungsart
        {
            get { return aufteilungsart; }
            set
            {
                if (aufteilungsart == value)
                {
                    return;
                }

                aufteilungsart = value;
                OnPropertyChanged(nameof(Aufteilungsart));
            }
        }

        /// <summary>
        /// Only LoadXRechnungData assigns this, through the private setter.
        /// </summary>
        public IXRechnungData XRechnungData
        {
            get { return xRechnungData; }
            private set
            {
                if (Equals(xRechnungData, value))
                {
                    return;
                }

                xRechnungData = value;
                OnPropertyChanged(nameof(XRechnungData));
            }
        }

        public RechnungsArten? Rechnungsart
        {
            get { return rechnungsart; }
            set
            {
                if (rechnungsart == value)
                {
                    return;
                }

                rechnungsart = value;
                OnPropertyChanged(nameof(Rechnungsart));
            }
        }

        public DefaultCommand CreateERechnungCommand
        {
            get { return createERechnungCommand; }
        }

        public int RechnungsId
        {
            get { return rechnungsId; }
            set
            {
                if (rechnungsId == value)
                {
                    return;
                }

                rechnungsId = value;
                OnPropertyChanged(nameof(RechnungsId));
            }
        }

        public RechnungsOptionen RechnungsOptionen
        {
            get { return rechnungsOptionen; }
            set
            {
                if (Equals(rechnungsOptionen, value))
                {
                    return;
                }

                rechnungsOptionen = value;
                OnPropertyChanged(nameof(RechnungsOptionen));
            }
        }

        public string AuftragsNummer
        {
            get { return auftragsNummer; }
            set
            {
                // string.Equals treats two nulls as equal, so assigning null over null raises no
                // notification.
                if (string.Equals(auftragsNummer, value))
                {
                    return;
                }

                auftragsNummer = value;
                OnPropertyChanged(nameof(AuftragsNummer));
            }
        }

        public XRechnungViewModel(XRechnungController controller, IUserCommunicator userCommunicator,
            IGEObüroEinstellungen geobüroEinstellungen)
        {
            this.geobüroEinstellungen = geobüroEinstellungen;
            this.userCommunicator = userCommunicator;
            this.controller = controller;

            // Default auf Büroadresse setzen (-1 while the settings name no office address)
            FirmenAdressId = geobüroEinstellungen.Büroadresse as int? ?? -1;

            // CanExecute is bound to Verify, so validation, lazy loading and error messages happen
            // whenever the UI queries whether the command can run.
            createERechnungCommand = new DefaultCommand(o => CreateERechnung(), o => Verify());
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void OnFirmenAdressIdChanged()
        {
            // Without data there is nothing to update; data built later takes the current
            // FirmenAdressId in CreateXRechnungData anyway. This also covers the assignment in the
            // constructor, which runs before any data exists.
            if (XRechnungData == null)
            {
                return;
            }

            controller.ReloadSeller(FirmenAdressId, XRechnungData);
        }

        private void OnKostenträgerAdressIdChanged()
        {
            LoadXRechnungData();
        }

        /// <summary>
        /// The delegate reads Adresse.UsePostfach each time it is invoked, so the controller gets
        /// the flag's value at that moment, not at construction.
        /// </summary>
        private IXRechnungData CreateXRechnungData() =>
            controller.CreateXRechnungData(() => global::VELVORA.GEObüro.Data.RTF.Symbols.Adresse.UsePostfach, FirmenAdressId);

        private void LoadXRechnungData()
        {
            XRechnungData = kostenträgerAdressId >= 1 ? CreateXRechnungData() : null;
        }

        /// <summary>
        /// True only for Nebenrechnung, Abschlagsrechnung and Schlußrechnung; a null Rechnungsart
        /// or any other kind gives false.
        /// </summary>
        private bool IsRechnungsausgabe()
        {
            RechnungsArten? arten = Rechnungsart;
            if (arten != null)
            {
                RechnungsArten rechnungsArt = arten.GetValueOrDefault();
                if (rechnungsArt == RechnungsArten.Nebenrechnung
                    || rechnungsArt == RechnungsArten.Abschlagsrechnung
                    || rechnungsArt == RechnungsArten.Schlußrechnung)
                {
                    return true;
                }
            }

            return false;
        }

        private bool IsEineRechnungErzeugtWorden(int rechnungsID)
        {
            // An id of 0 or below counts as no invoice produced yet.
            return rechnungsID > 0;
        }

        /// <summary>
        /// All three guards return silently, so the command does nothing visible when no invoice
        /// exists, no data is loaded or the cost bearer has no e-invoice output.
        /// </summary>
        private void CreateERechnung()
        {
            if (!IsEineRechnungErzeugtWorden(RechnungsId))
            {
                return;
            }

            // XRechnungData muss vorhanden sein
            if (XRechnungData == null)
            {
                return;
            }

            // Kostenträger darf nicht kein ERechnungsausgabe = Keine definiert sein
            if (!KostenträgerHatEineERechnungsAusgabeDefiniert())
            {
                return;
            }

            // Requires Rechnungsart and RechnungsOptionen to be set, since mapping reads
            // Rechnungsart.Value and the options' fields. The order id comes from the options, not
            // from the AuftragsNummer property.
            MapRechnungsData(RechnungsId, rechnungsOptionen, rechnungsOptionen.AuftragID);

            // The first two branches test the output type in BerechnungsInfo, the third tests this
            // view model's Rechnungsart. A Schlußrechnung without any numbered partial invoices
            // fails IsAbschlagsSchlussrechnung. It then falls through to IsRechnungsausgabe, which
            // accepts Schlußrechnung, and goes out as a plain invoice.
            if (IsAbschlagsrechnung())
            {
                AddReferencedRechnungen(XRechnungData);
                controller.CreateAbschlagToAblageAndDruckliste(XRechnungData);
            }
            else if (IsAbschlagsSchlussrechnung())
            {
                AddReferencedRechnungen(XRechnungData);
                controller.CreateSchlussrechnungToAblageAndDruckliste(XRechnungData);
            }
            else if (IsRechnungsausgabe())
            {
                controller.CreateRechnungToAblageAndDruckliste(XRechnungData);
            }
        }

        private void AddReferencedRechnungen(IXRechnungData xRechnungData)
        {
            AbrechnungsartBerechnung abschlag = GetAbschlagAbrechnungsart();
            TryToAddAbschlägeUndVorschüsse(xRechnungData, abschlag);
        }

        private void TryToAddAbschlägeUndVorschüsse(IXRechnungData xRechnungData, AbrechnungsartBerechnung abschlag)
        {
            // Without a matching calculation, ReferencedRechnungen is left as it was.
            if (abschlag == null)
            {
                return;
            }

            List<VorschussAbschlagBerechnung> abschläge = GetAbschlägeUndVorschüsseOrNull(abschlag);
            AddAbschlägeUndVorschüsse(xRechnungData, abschläge);
        }

        private List<VorschussAbschlagBerechnung> GetAbschlägeUndVorschüsseOrNull(AbrechnungsartBerechnung abschlag)
        {
            if (abschlag == null)
            {
                return null;
            }

            // Cast throws InvalidCastException if any child is not a VorschussAbschlagBerechnung.
            // Children with a null or empty Rechnungsnummer are dropped, so they never become
            // references.
            return abschlag.VirtualChildren.Cast<VorschussAbschlagBerechnung>()
                .Where(b => !string.IsNullOrEmpty(b.Rechnungsnummer)).ToList();
        }

        /// <summary>
        /// Picks the first calculation of type VorschussAbschlagBaseBerechnung that has at least
        /// one child, or null when none has. IsAbschlagsSchlussrechnung repeats the same filter
        /// inline.
        /// </summary>
        private static AbrechnungsartBerechnung GetAbschlagAbrechnungsart() =>
            AbrechnungsartBerechnung.BerechnungsInfo.Berechnungen.Where(b =>
                    b is VorschussAbschlagBaseBerechnung
                    && b.VirtualChildren != null
                    && b.VirtualChildren.Length != 0)
                .FirstOrDefault();

        private void AddAbschlägeUndVorschüsse(IXRechnungData xRechnungData,
            List<VorschussAbschlagBerechnung> abschläge)
        {
            // A null or empty list keeps any existing ReferencedRechnungen instead of overwriting
            // them with an empty list.
            if (abschläge == null)
            {
                return;
            }

            if (abschläge.Count == 0)
            {
                return;
            }

            List<ReferencedRechnung> list = CreateReferencedRechnungen(abschläge);

            AddReferencedRechnungenTo(xRechnungData, list);
        }

        private void AddReferencedRechnungenTo(IXRechnungData xRechnungData, List<ReferencedRechnung> list)
        {
            // Replaces the whole list rather than appending, so a repeated call does not duplicate
            // references.
            xRechnungData.ReferencedRechnungen = list;
        }

        private List<ReferencedRechnung> CreateReferencedRechnungen(List<VorschussAbschlagBerechnung> abschläge)
        {
            // Summiere alle Werte (falls vorhanden) mit gleicher Rechnungsnr.
            Dictionary<string, ReferencedRechnung> list = new();
            // Children sharing a number merge into one entry. Example: numbers A, B, A produce two
            // entries, with A holding the sums of both A children.
            foreach (VorschussAbschlagBerechnung child in abschläge)
            {
                string rechnungsnummer = child.Rechnungsnummer;
                if (list.ContainsKey(rechnungsnummer))
                {
                    RefreshAbschlagItem(list, child, rechnungsnummer);
                }
                else
                {
                    AddAbschlagItem(list, child, rechnungsnummer);
                }
            }
            return list.Values.ToList();
        }

        private void AddAbschlagItem(Dictionary<string, ReferencedRechnung> list,
            VorschussAbschlagBerechnung child,
            string rechnungsnummer)
        {
            ReferencedRechnung item = new ReferencedRechnung
            {
                ReferencedRechnungsNummer = rechnungsnummer,
                NettoBetrag = GetNettoBetragAusgabe(child),
                UstBetrag = GetUstBetragAusgabe(child)
            };

            AddDatum(child, item);

            // Add cannot hit a duplicate key here because the caller only takes this path after
            // ContainsKey was false.
            list.Add(item.ReferencedRechnungsNummer, item);
        }

        private void RefreshAbschlagItem(Dictionary<string, ReferencedRechnung> list,
            VorschussAbschlagBerechnung child,
            string rechnungsnummer)
        {
            ReferencedRechnung item = list[rechnungsnummer];

            // Later children add their amounts to the entry. Example:
            // net 100 then 40 gives 140; net 0 then 40 gives 40.
            item.NettoBetrag += GetNettoBetragAusgabe(child);

            item.UstBetrag += GetUstBetragAusgabe(child);

            AddDatum(child, item);
        }

        private void AddDatum(VorschussAbschlagBerechnung child, ReferencedRechnung item)
        {
            // A child without a date keeps the date already stored. Among several children with
            // dates, the last one processed wins.
            if (!child.DatumValue.HasValue)
            {
                return;
            }

            item.ReferencedRechnungsDatum = child.DatumValue.Value;
        }

        private decimal GetUstBetragAusgabe(VorschussAbschlagBerechnung child) => child.UstBetragAusgabe;

        private decimal GetNettoBetragAusgabe(VorschussAbschlagBerechnung child) => child.NettoBetragAusgabe;

        private bool IsAbschlagsrechnung() =>
            AbrechnungsartBerechnung.BerechnungsInfo.Ausgabe.Rechnungsart == RechnungsArten.Abschlagsrechnung;

        private bool IsAbschlagsSchlussrechnung()
        {
            // True only when the output type is Schlußrechnung and at least one partial or advance
            // child carries an invoice number.
            AbrechnungsartBerechnung abschlag = AbrechnungsartBerechnung.BerechnungsInfo.Berechnungen.Where(b =>
                    b is VorschussAbschlagBaseBerechnung
                    && b.VirtualChildren != null
                    && b.VirtualChildren.Length != 0)
                .FirstOrDefault();
            List<VorschussAbschlagBerechnung> abschläge = GetAbschlägeUndVorschüsseOrNull(abschlag);
            return AbrechnungsartBerechnung.BerechnungsInfo.Ausgabe.Rechnungsart ==
                RechnungsArten.Schlußrechnung
                && abschläge != null
                && abschläge.Count > 0;
        }

        private bool KostenträgerHatEineERechnungsAusgabeDefiniert()
        {
            return controller.HasAdresseXRechnungAusgabe();
        }

        private bool Verify()
        {
            try
            {
                // A missing output definition throws SilentException, which is caught below and
                // returns true. The command stays enabled, and CreateERechnung then stops at the
                // same check without a message.
                if (!KostenträgerHatEineERechnungsAusgabeDefiniert())
                {
                    throw new SilentException("Für die Adresse wurde keine AusgabeArt definiert!");
                }

                // Loads data on demand, so querying CanExecute can itself build XRechnungData from
                // the current cost-bearer id.
                if (XRechnungData == null)
                {
                    LoadXRechnungData();
                }

                controller.Verify(XRechnungData);
                return true;
            }
            catch (FailedException ex)
            {
                userCommunicator.Error("E-Rechnung", ex);
                return false;
            }
            catch (SilentException)
            {
                return true;
            }
        }

        private void MapRechnungsData(int rechnungsID, IRechnungsOptionen optionen, int auftragsId)
        {
            XRechnungData.Rechnungsart = Rechnungsart.Value;
            XRechnungData.AuftragsId = auftragsId;
            XRechnungData.Auftragsnummer = optionen.XRechnungAuftragsnummer;
            XRechnungData.RechnungsId = rechnungsID;
            XRechnungData.Rechnungsdatum = optionen.RechnungsDatum;
            XRechnungData.Rechnungsnummer = optionen.Rechnungsnummer;
            XRechnungData.Bemerkung = optionen.XRechnungBemerkung;
            XRechnungData.Zahlungsbedingungen = optionen.XRechnungZahlungsbedingungen;
            XRechnungData.Verwendungszweck = GetVerwendungszweck(optionen);
            XRechnungData.Bestellnummer = optionen.XRechnungBestellnummer;
            XRechnungData.Vergabenummer = optionen.XRechnungVergabenummer;
            XRechnungData.AbrechnungszeitraumVon = optionen.XRechnungAbrechnungszeitraumVon;
            XRechnungData.AbrechnungszeitraumBis = optionen.XRechnungAbrechnungszeitraumBis;
            XRechnungData.LeistungsDatum = optionen.Leistungsdatum;
            XRechnungData.Bemerkungsart = optionen.XRechnungBemerkungsart;
            XRechnungData.AuftragInfo.Projektnummer = optionen.XRechnungProjektnummer;
            XRechnungData.AuftragInfo.Projektname = optionen.XRechnungProjektname;
            XRechnungData.Vertragsnummer = optionen.XRechnungVertragsnummer;
            XRechnungData.Geschäftsnummer = optionen.XRechnungGeschäftsnummer;
            XRechnungData.LieferinfoName = optionen.XRechnungLieferinfoName;
            XRechnungData.LieferinfoAdresszusatz1 = optionen.XRechnungLieferinfoAdressZusatz1;
            XRechnungData.LieferinfoAdresszusatz2 = optionen.XRechnungLieferinfoAdressZusatz2;
            XRechnungData.LieferinfoKennungOrt = optionen.XRechnungLieferinfoKennungOrt;
            XRechnungData.LieferinfoKennungOrtID = optionen.XRechnungLieferinfoKennungOrtID;
            XRechnungData.LieferinfoLand = optionen.XRechnungLieferinfoLand;
            XRechnungData.LieferinfoPlz = optionen.XRechnungLieferinfoPlz;
            XRechnungData.LieferinfoOrt = optionen.XRechnungLieferinfoOrt;
            XRechnungData.LieferinfoStraßeHausnummer = optionen.XRechnungLieferinfoStraßeHausnummer;
        }

        private string GetVerwendungszweck(IRechnungsOptionen optionen)
        {
            string verwendungszweck = optionen.XRechnungVerwendungszweck;
            // Prefixes the Buchzeichen only if all three strings are non-empty, the purpose starts
            // with the controller's BT83 marker and does not already start with the Buchzeichen.
            // Example: Buchzeichen "X1" and a purpose of marker plus "abc" give "X1" + marker +
            // "abc". In every other case the purpose is returned unchanged.
            if (!string.IsNullOrEmpty(optionen.Buchzeichen)
                && !string.IsNullOrEmpty(XRechnungController.BT83BuchzeichenVerwendungszweck)
                && !string.IsNullOrEmpty(verwendungszweck)
                && verwendungszweck.StartsWith(XRechnungController.BT83BuchzeichenVerwendungszweck)
                && !verwendungszweck.StartsWith(optionen.Buchzeichen))
            {
                verwendungszweck = optionen.Buchzeichen + verwendungszweck;
            }
            return verwendungszweck;
        }
    }
}
