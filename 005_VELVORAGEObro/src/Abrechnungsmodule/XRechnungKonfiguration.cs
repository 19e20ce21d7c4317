/*
 * Presents the e-invoice business terms held in one shared ERechnungFields object as property-grid
 * entries in four categories. Most getters read a term by its number through GetBt. The Ansatz
 * entries and Firmensitz can be edited: their setters write back into ERechnungFields and raise
 * PropertyChanged only when the value actually differs. GetNullTextForFieldName supplies fallback
 * text for four editable fields from their Auftrag counterparts. ExecuteForFieldName maps a
 * property's category to the form to open. Leistungsdatum is the only value kept in this class
 * itself; every other value lives in ERechnungFields, so instances built on the same object see
 * each other's edits.
 */
using VELVORA.Core.ComponentModel;
using VELVORA.GEObüro.Abrechnungsmodule.Base.Enums;
using VELVORA.GEObüro.Abrechnungsmodule.Data;
using VELVORA.GEObüro.ComponentModel;
using VELVORA.GEObüro.Contracts.Data.ERechnung;
using VELVORA.GEObüro.Drawing.Design;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms;
using s2industries.ZUGFeRD;
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace VELVORA.GEObüro.Abrechnungsmodule
{
    [TypeConverter(typeof(ExtendedPropertyConverter))]
    public class XRechnungKonfiguration : ICloneable, INotifyPropertyChanged
    {
        /// <summary>
        /// These category texts set the grid grouping, and ExecuteForFieldName also compares
        /// against them to decide which form to open, so renaming one changes both the display and
        /// that routing.
        /// </summary>
        private const string categoryAnsatz = "Ansatz";
        private const string categoryAuftrag = "Auftrag";
        private const string categoryBüroAdresse = "Büro-Adresse";
        private const string categoryKostenträgerAdresse = "Kostenträger-Adresse";

        #region Ansatz

        /// <summary>
        /// Editable BT-13 entry: the getter reads business term 13 and the setter stores through
        /// SetBt(13, …), so this property and XRechnungAuftragBestellnummer read the same stored
        /// value.
        /// </summary>
        [Category(categoryAnsatz), DisplayName("Bestellnummer (BT-13)")]
        [Description("Die Bestellnummer des aktiven Ansatzes.")]
        [PropertyOrder(100)]
        public string XRechnungBestellnummer
        {
            get => ERechnungFields.GetBt<string>(13);
            set
            {
                // An ordinal comparison is case-sensitive: changing "a1" to "A1" counts as a
                // change and raises the event. Writing null over null, or the same text again,
                // returns early and notifies no one.
                if (string.Equals(XRechnungBestellnummer, value, System.StringComparison.Ordinal))
                    return;

                ERechnungFields.SetBt(13, value);
                OnPropertyChanged(ERechnungEnabledFieldsName.XRechnungBestellnummer);
            }
        }

        [Category(categoryAnsatz), DisplayName("Vertragsnummer (BT-12)")]
        [Description("Die Vertragsnummer des aktiven Ansatzes.")]
        [PropertyOrder(101)]
        public string XRechnungVertragsnummer
        {
            get => ERechnungFields.GetBt<string>(12);
            set
            {
                if (string.Equals(XRechnungVertragsnummer, value, System.StringComparison.Ordinal))
                    return;

                ERechnungFields.SetBt(12, value);
                OnPropertyChanged(ERechnungEnabledFieldsName.XRechnungVertragsnummer);
            }
        }

        [Category(categoryAnsatz), DisplayName("Auftragsnummer (BT-14)")]
        [Description("Die Auftragsnummer des aktiven Ansatzes.")]
        [PropertyOrder(101)]
        public string XRechnungAuftragsnummer
        {
            get => ERechnungFields.GetBt<string>(14);
            set
            {
                if (string.Equals(XRechnungAuftragsnummer, value, System.StringComparison.Ordinal))
                    return;

                ERechnungFields.SetBt(14, value);
                OnPropertyChanged(ERechnungEnabledFieldsName.XRechnungAuftragsnummer);
            }
        }

        [Category(categoryAnsatz), DisplayName("Bemerkungsart (BT-21)")]
        [Description("Die Art der Bemerkung des aktiven Ansatzes.")]
        [DefaultValue(null)]
        [PropertyOrder(102)]
        public XRechnungBemerkungsart? XRechnungBemerkungsart
        {
            // The nullable enum lets the grid show an unset remark type. DefaultValue(null) marks
            // null as the default, so the grid can reset the entry to null.
            get => ERechnungFields.GetBt<XRechnungBemerkungsart?>(21);
            set
            {
                // Nullable.Equals treats two nulls as equal and null versus any enum value as
                // different, so clearing a set value still raises the event.
                if (System.Nullable.Equals(XRechnungBemerkungsart, value))
                    return;

                ERechnungFields.SetBt(21, value);
                OnPropertyChanged(ERechnungEnabledFieldsName.XRechnungBemerkungsart);
            }
        }

        [Category(categoryAnsatz), DisplayName("Bemerkung (BT-22)")]
        [Description("Die Bemerkung zur XRechnung.")]
        [PropertyOrder(103)]
        public string XRechnungBemerkung
        {
            // BT-22 is read and written through the dedicated member BT22_Bemerkung rather than
            // GetBt(22), while Notizen further down reads GetBt(22). Both are labelled BT-22, but
            // they go through different members of ERechnungFields.
            get => ERechnungFields.BT22_Bemerkung;
            set
            {
                if (string.Equals(XRechnungBemerkung, value, System.StringComparison.Ordinal))
                    return;

                ERechnungFields.BT22_Bemerkung = value;
                OnPropertyChanged(ERechnungEnabledFieldsName.XRechnungBemerkung);
            }
        }

        [Category(categoryAnsatz), DisplayName("Verwendungszweck (BT-83)")]
        [Description("Ein Textwert, der zur Verknüpfung der Zahlung mit der vom Verkäufer ausgestellten Rechnung verwendet wird.")]
        [PropertyOrder(104)]
        public string XRechnungVerwendungszweck
        {
            get => ERechnungFields.GetBt<string>(83);
            set
            {
                if (string.Equals(XRechnungVerwendungszweck, value, System.StringComparison.Ordinal))
                    return;

                ERechnungFields.SetBt(83, value);
                OnPropertyChanged(ERechnungEnabledFieldsName.XRechnungVerwendungszweck);
            }
        }

        [Category(categoryAnsatz), DisplayName("Abrechnungszeitraum von (BT-73)")]
        [ml_Description(4357, "Gibt das Start-Datum des Abrechnungszeitraums für E-Rechnungen an.")]
        [PropertyOrder(105)]
        public DateTime? XRechnungAbrechnungszeitraumVon
        {
            get => ERechnungFields.GetBt<DateTime?>(73);
            set
            {
                // DateTime? equality compares the full value including the time of day. Nothing
                // here checks that Von lies before Bis; each bound is stored on its own.
                if (System.Nullable.Equals(XRechnungAbrechnungszeitraumVon, value))
                    return;

                ERechnungFields.SetBt(73, value);
                OnPropertyChanged(ERechnungEnabledFieldsName.XRechnungAbrechnungszeitraumVon);
            }
        }

        [Category(categoryAnsatz), DisplayName("Abrechnungszeitraum bis (BT-74)")]
        [ml_Description(4357, "Gibt das Ende-Datum des Abrechnungszeitraums für ERechnung an.")]
        [PropertyOrder(106)]
        public DateTime? XRechnungAbrechnungszeitraumBis
        {
            get => ERechnungFields.GetBt<DateTime?>(74);
            set
            {
                if (System.Nullable.Equals(XRechnungAbrechnungszeitraumBis, value))
                    return;

                ERechnungFields.SetBt(74, value);
                OnPropertyChanged(ERechnungEnabledFieldsName.XRechnungAbrechnungszeitraumBis);
            }
        }

        /// <summary>
        /// Despite the Ansatz category, this holds the seller identifier BT-29, which the buyer
        /// assigns to the seller.
        /// </summary>
        [Category(categoryAnsatz)]
        [PropertyOrder(107)]
        [DisplayName("Kennung (Verkäufer) (BT-29)")]
        [Description("Geben Sie hier die Kreditorennummer des Verkäufers ein, die Ihnen vom Käufer mitgeteilt wurde.")]
        public string SellerGlobaleNummer
        {
            get => ERechnungFields.GetBt<string>(29);
            set
            {
                if (string.Equals(SellerGlobaleNummer, value, System.StringComparison.Ordinal))
                    return;

                ERechnungFields.SetBt(29, value);
                OnPropertyChanged(ERechnungEnabledFieldsName.SellerGlobaleNummer);
            }
        }

        [Category(categoryAnsatz), DisplayName("Kundennummer (Käufer) (BT-46)")]
        [Description("Geben Sie hier die Debitorennummer des Käufers ein, die vom Verkäufer verwendet wird.")]
        [PropertyOrder(108)]
        public string BuyerGlobaleNummer
        {
            get => ERechnungFields.GetBt<string>(46);
            set
            {
                if (string.Equals(BuyerGlobaleNummer, value, System.StringComparison.Ordinal))
                    return;

                ERechnungFields.SetBt(46, value);
                OnPropertyChanged(ERechnungEnabledFieldsName.BuyerGlobaleNummer);
            }
        }

        /// <summary>
        /// PropertyOrder 165 sorts this entry after the Ansatz entries numbered 100–108; the grid
        /// still groups it under Ansatz by its category.
        /// </summary>
        [Category(categoryAnsatz), DisplayName("Zahlungsbedingungen (BT-20)")]
        [PropertyOrder(165)]
        public string BuyerZahlungsbedingungen
        {
            get => ERechnungFields.GetBt<string>(20);
            set
            {
                if (string.Equals(BuyerZahlungsbedingungen, value, System.StringComparison.Ordinal))
                    return;

                ERechnungFields.SetBt(20, value);
                OnPropertyChanged(ERechnungEnabledFieldsName.BuyerZahlungsbedingungen);
            }
        }
        #endregion

        /// <summary>
        /// Raised with the newly chosen address ID whenever Firmensitz changes, in addition to
        /// PropertyChanged.
        /// </summary>
        public event Action<int> FirmenAdresseChanged;

        #region Büroadresse

        /// <summary>
        /// The SQLSelect query lists the firm's own address and any address whose parent is that
        /// address. SQLSelectEditor offers them as a choice list, and AdressConverter turns the
        /// stored ID into displayable text.
        /// </summary>
        [Category(categoryBüroAdresse), DisplayName("Firmensitz")]
        [PropertyOrder(130)]
        [SQLSelect("\r\nSELECT GBAdresse.ID, $AdressName$ as Name\r\nFROM GBAdresse\r\nJOIN GBFirma on GBFirma.#Adresse=GBAdresse.ID OR GBFirma.#Adresse=GBAdresse.#Adresse#übergeordnet\r\nWHERE GBFirma.ID=$FirmaId$\r\n", "Name", "ID", "Niederlassung wählen", false, true)]
        [TypeConverter(typeof(Parameter.GEObüroEinstellungen.AdressConverter))]
        [Editor(typeof(SQLSelectEditor), typeof(UITypeEditor))]
        public int FirmenAdresse
        {
            get => ERechnungFields.FirmenAdresse;
            set
            {
                if (FirmenAdresse == value) return;

                ERechnungFields.FirmenAdresse = value;
                // FirmenAdresseChanged subscribers run before PropertyChanged listeners are
                // notified. Both fire only after the new ID has been stored, so handlers reading
                // FirmenAdresse already get the new value.
                OnFirmenAdresseChanged();
                OnPropertyChanged(ERechnungEnabledFieldsName.FirmenAdresse);
            }
        }

        private void OnFirmenAdresseChanged()
        {
            FirmenAdresseChanged?.Invoke(FirmenAdresse);
        }

        /// <summary>
        /// Seller entries have getters only, so the grid shows them read-only. Their values come
        /// from ERechnungFields, and ExecuteForFieldName opens the office address form for this
        /// category.
        /// </summary>
        [Category(categoryBüroAdresse)]
        [PropertyOrder(131)]
        [DisplayName("Kontakt (BT-27, BT-41)")]
        public string SellerContact => ERechnungFields.GetBt<string>(27);

        [Category(categoryBüroAdresse)]
        [PropertyOrder(133)]
        [DisplayName("E-Mail-Adresse (BT-43)")]
        public string SellerMail => ERechnungFields.GetBt<string>(43);

        [Category(categoryBüroAdresse), DisplayName("Telefonnummer (BT-42)")]
        [PropertyOrder(134)]
        public string SellerPhoneNumber => ERechnungFields.GetBt<string>(42);

        [Category(categoryBüroAdresse), DisplayName("PLZ (BT-38)")]
        [PropertyOrder(137)]
        public string SellerPLZ => ERechnungFields.GetBt<string>(38);

        [Category(categoryBüroAdresse), DisplayName("Ort (BT-37)")]
        [PropertyOrder(138)]
        public string SellerOrt => ERechnungFields.GetBt<string>(37);

        [Category(categoryBüroAdresse)]
        [PropertyOrder(136)]
        [DisplayName("Straße und Hausnummer (BT-35)")]
        public string SellerStrasseUndHausnummer => ERechnungFields.GetBt<string>(35);

        [Category(categoryBüroAdresse), DisplayName("UstIdNr (BT-31)")]
        [PropertyOrder(138)]
        public string SellerUstIdNr => ERechnungFields.GetBt<string>(31);

        [Category(categoryBüroAdresse), DisplayName("Steuernummer (BT-32)")]
        [PropertyOrder(139)]
        public string SellerSteuernummer => ERechnungFields.GetBt<string>(32);

        [Category(categoryBüroAdresse), DisplayName("KontoNr (BT-84)")]
        [PropertyOrder(140)]
        public string SellerKontoNr => ERechnungFields.GetBt<string>(84);

        [Category(categoryBüroAdresse), DisplayName("BIC (BT-86)")]
        [PropertyOrder(141)]
        public string SellerBIC => ERechnungFields.GetBt<string>(86);

        [Category(categoryBüroAdresse)]
        [DisplayName("Kontoinhaber (BT-85)")]
        [PropertyOrder(142)]
        public string SellerKontoinhaber => ERechnungFields.GetBt<string>(85);

        /// <summary>
        /// Reads term 22 through GetBt, unlike XRechnungBemerkung, which uses BT22_Bemerkung.
        /// </summary>
        [Category(categoryBüroAdresse)]
        [PropertyOrder(166)]
        [DisplayName("Geschäftsführer/Bemerkungen (BT-22)")]
        public string Notizen => ERechnungFields.GetBt<string>(22);
        
        [Category(categoryBüroAdresse)]
        [PropertyOrder(170)]
        [DisplayName("Handelsregister (BT-30)")]
        public string Handelsregister => ERechnungFields.GetBt<string>(30);
        #endregion

        #region Kostenträgeradresse

        /// <summary>
        /// Buyer entries are read-only. This entry's label names BT-56 and BT-44, but the getter
        /// reads only term 44.
        /// </summary>
        [Category(categoryKostenträgerAdresse), DisplayName("Firma oder Vorname/Nachname (BT-56, BT-44)")]
        [PropertyOrder(150)]
        public string BuyerAdressat => ERechnungFields.GetBt<string>(44);

        [Category(categoryKostenträgerAdresse), DisplayName("PLZ (BT-53)")]
        [PropertyOrder(155)]
        public string BuyerPLZ => ERechnungFields.GetBt<string>(53);

        [Category(categoryKostenträgerAdresse), DisplayName("Ort (BT-52)")]
        [PropertyOrder(156)]
        public string BuyerOrt => ERechnungFields.GetBt<string>(52);

        [Category(categoryKostenträgerAdresse)]
        [DisplayName("Straße und Hausnummer (BT-50)")]
        [PropertyOrder(151)]
        public string BuyerStrasseUndHausnummer => ERechnungFields.GetBt<string>(50);

        [Category(categoryKostenträgerAdresse)]
        [DisplayName("Adresszusatz (BT-51)")]
        [PropertyOrder(151)]
        public string BuyerAdresszusatz => ERechnungFields.GetBt<string>(51);

        [Category(categoryKostenträgerAdresse)]
        [DisplayName("E-Mail-Adresse (BT-58)")]
        [PropertyOrder(160)]
        public string BuyerEmail => ERechnungFields.GetBt<string>(58);

        [Category(categoryKostenträgerAdresse)]
        [DisplayName("Leitweg-ID (BT-10)")]
        [PropertyOrder(162)]
        public string BuyerLeitwegId => ERechnungFields.GetBt<string>(10);

        [Category(categoryKostenträgerAdresse)]
        [DisplayName("Geschäftsprozesstyp (BT-23)")]
        [PropertyOrder(169)]
        public string Geschäftsprozesstyp => ERechnungFields.GetBt<string>(23);

        [Category(categoryKostenträgerAdresse)]
        [PropertyOrder(171)]
        [DisplayName("UstIdNr (BT-48)")]
        public string BuyerUstIdNr => ERechnungFields.GetBt<string>(48);

        [Category(categoryKostenträgerAdresse)]
        [PropertyOrder(172)]
        [DisplayName("Zahlungsart (BT-82)")]
        public string BuyerZahlungsartText => ERechnungFields.GetBt<string>(82);

        /// <summary>
        /// The output format is not a numbered term, so it comes from a dedicated member of
        /// ERechnungFields.
        /// </summary>
        [Category(categoryKostenträgerAdresse)]
        [DisplayName("Ausgabe-Format")]
        [PropertyOrder(169)]
        public AusgabeFormat? BuyerXRechnungAusgabeFormat => ERechnungFields.BuyerXRechnungAusgabeFormat;
        #endregion

        #region Auftrag

        /// <summary>
        /// Hidden from the grid by Browsable(false). This entry and the two hidden ones below read
        /// the same term numbers (13, 21, 12) as the editable Ansatz properties, and
        /// GetNullTextForFieldName returns them as fallback text.
        /// </summary>
        [Category(categoryAuftrag)]
        [Browsable(false)]
        [DisplayName("Bestellnummer (BT-13)")]
        [PropertyOrder(200)]
        public string XRechnungAuftragBestellnummer => ERechnungFields.GetBt<string>(13);

        /// <summary>
        /// Unlike the editable XRechnungBemerkungsart, this entry is not nullable, so
        /// GetNullTextForFieldName always hands the converter an enum value rather than null.
        /// </summary>
        [Category(categoryAuftrag)]
        [Browsable(false)]
        [DisplayName("Bemerkungsart (BT-21)")]
        [PropertyOrder(201)]
        public XRechnungBemerkungsart XRechnungAuftragBemerkungsart => ERechnungFields.GetBt<XRechnungBemerkungsart>(21);

        [Category(categoryAuftrag)]
        [Browsable(false)]
        [DisplayName("Vertragsnummer (BT-12)")]
        [PropertyOrder(202)]
        public string XRechnungAuftragVertragsnummer => ERechnungFields.GetBt<string>(12);

        [Category(categoryAuftrag)]
        [DisplayName("Projektnummer / Projektname (BT-11)")]
        [PropertyOrder(203)]
        public string XRechnungProjektnummerProjektname => ERechnungFields.GetBt<string>(11);

        /// <summary>
        /// Reads BT14_AuftragAuftragsnummer, a separate member, instead of GetBt(14). It can
        /// therefore differ from XRechnungAuftragsnummer, which GetNullTextForFieldName maps to it.
        /// </summary>
        [Category(categoryAuftrag)]
        [DisplayName("Auftragsnummer (BT-14)")]
        [PropertyOrder(205)]
        public string XRechnungAuftragAuftragsnummer => ERechnungFields.BT14_AuftragAuftragsnummer;

        [Category(categoryAuftrag)]
        [DisplayName("Vergabenummer (BT-17)")]
        [Description("Die Vergabenummer des aktiven Ansatzes.")]
        [PropertyOrder(205)]
        public string XRechnungVergabenummer => ERechnungFields.GetBt<string>(17);

        [Category(categoryAuftrag)]
        [DisplayName("Geschäftsnummer (BT-18)")]
        [PropertyOrder(206)]
        public string XRechnungGeschäftsnummer => ERechnungFields.GetBt<string>(18);

        [Category(categoryAuftrag), DisplayName("Lieferinformation Name (BT-70)")]
        [PropertyOrder(210)]
        public string LieferinfoName => ERechnungFields.GetBt<string>(70);

        /// <summary>
        /// BT-71 is split into two entries: the identifier scheme from the ZUGFeRD library's enum
        /// here, and the identifier text in LieferinfoKennungOrtID.
        /// </summary>
        [Category(categoryAuftrag)]
        [DisplayName("Lieferinformation Ortskennung (BT-71)")]
        [PropertyOrder(211)]
        public GlobalIDSchemeIdentifiers? LieferinfoKennungOrt => ERechnungFields.BT71_LieferinfoKennungOrt;

        [Category(categoryAuftrag)]
        [DisplayName("Lieferinformation Ortskennung ID (BT-71)")]
        [PropertyOrder(211)]
        public string LieferinfoKennungOrtID => ERechnungFields.BT71_LieferinfoKennungOrtID;

        /// <summary>
        /// ReadOnly(true) only stops editing in the grid; code can still assign it through the
        /// public setter. The value is kept in the private field below, not in ERechnungFields.
        /// </summary>
        [Category(categoryAuftrag)]
        [DisplayName("Leistungs-/Lieferdatum (BT-72)")]
        [PropertyOrder(212), ReadOnly(true)]
        public string Leistungsdatum
        {
            get => leistungsdatum;
            set
            {
                if (string.Equals(leistungsdatum, value, System.StringComparison.Ordinal))
                    return;

                leistungsdatum = value;
                OnPropertyChanged(ERechnungEnabledFieldsName.Leistungsdatum);
            }
        }
        /// <summary>
        /// Because this field is separate from ERechnungFields, a Clone starts with it null, and
        /// Equals does not compare it.
        /// </summary>
        private string leistungsdatum;

        [Category(categoryAuftrag), DisplayName("Lieferinformation Straße + Hausnummer (BT-75)")]
        [PropertyOrder(213)]
        public string LieferinfoStraßeHausnummer => ERechnungFields.GetBt<string>(75);

        [Category(categoryAuftrag), DisplayName("Lieferinformation Adresszusatz1 (BT-76)")]
        [PropertyOrder(214)]
        public string LieferinfoAdressZusatz1 => ERechnungFields.GetBt<string>(76);
       
        [Category(categoryAuftrag), DisplayName("Lieferinformation Adresszusatz2 (BT-165)")]
        [PropertyOrder(215)]
        public string LieferinfoAdressZusatz2 => ERechnungFields.GetBt<string>(165);

        [Category(categoryAuftrag), DisplayName("Lieferinformation Plz (BT-78)")]
        [PropertyOrder(216)]
        public string LieferinfoPlz => ERechnungFields.GetBt<string>(78);

        [Category(categoryAuftrag), DisplayName("Lieferinformation Ort (BT-77)")]
        [PropertyOrder(217)]
        public string LieferinfoOrt => ERechnungFields.GetBt<string>(77);

        /// <summary>
        /// CountryCodes is read as nullable, so an unset country shows as empty instead of an enum
        /// default.
        /// </summary>
        [Category(categoryAuftrag), DisplayName("Lieferinformation Land (BT-80)")]
        [PropertyOrder(218)]
        public CountryCodes? LieferinfoLand => ERechnungFields.GetBt<CountryCodes?>(80);
        #endregion

        /// <summary>
        /// The single store behind every term property, fixed in the constructor. The constructor
        /// passes the argument through unchecked, so a null here surfaces as a
        /// NullReferenceException on the first property access.
        /// </summary>
        [Browsable(false)]
        public ERechnungFields ERechnungFields { get; }

        public XRechnungKonfiguration(ERechnungFields eRechnungFields)
        {
            ERechnungFields = eRechnungFields;
        }

        /// <summary>
        /// Compares the twelve settable values kept in ERechnungFields: the eleven Ansatz entries
        /// plus FirmenAdresse. Leistungsdatum and the read-only entries are ignored. Strings
        /// compare ordinally, and two null dates count as equal. Passing null for konfig throws.
        /// This is an overload, not an override of object.Equals.
        /// </summary>
        public bool Equals(XRechnungKonfiguration konfig)
            => XRechnungVertragsnummer == konfig.XRechnungVertragsnummer &&
               XRechnungAbrechnungszeitraumBis == konfig.XRechnungAbrechnungszeitraumBis &&
               XRechnungAbrechnungszeitraumVon == konfig.XRechnungAbrechnungszeitraumVon &&
               XRechnungBemerkung == konfig.XRechnungBemerkung &&
               XRechnungBemerkungsart == konfig.XRechnungBemerkungsart &&
               XRechnungBestellnummer == konfig.XRechnungBestellnummer &&
               XRechnungAuftragsnummer == konfig.XRechnungAuftragsnummer &&
               XRechnungVerwendungszweck == konfig.XRechnungVerwendungszweck &&
               SellerGlobaleNummer == konfig.SellerGlobaleNummer &&
               BuyerGlobaleNummer == konfig.BuyerGlobaleNummer &&
               BuyerZahlungsbedingungen == konfig.BuyerZahlungsbedingungen &&
               FirmenAdresse == konfig.FirmenAdresse;

        /// <summary>
        /// Maps the name of an editable field to its Auftrag counterpart's value as fallback text.
        /// For example, "XRechnungBestellnummer" yields XRechnungAuftragBestellnummer, which is
        /// GetBt&lt;string&gt;(13). The remark type is turned into text by the enum's
        /// TypeDescriptor converter. Any other name returns null.
        /// </summary>
        public string GetNullTextForFieldName(string fieldName) => fieldName switch
        {
            nameof(XRechnungAuftragsnummer) => XRechnungAuftragAuftragsnummer,
            nameof(XRechnungVertragsnummer) => XRechnungAuftragVertragsnummer,
            nameof(XRechnungBestellnummer) => XRechnungAuftragBestellnummer,
            nameof(XRechnungBemerkungsart) =>
                TypeDescriptor.GetConverter(typeof(XRechnungBemerkungsart)).ConvertToString(XRechnungAuftragBemerkungsart),
            _ => null
        };

        /// <summary>
        /// Looks up the named property's CategoryAttribute by reflection and opens the matching
        /// form. A name that is not a property of this class yields no descriptor and throws.
        /// Ansatz-category fields match no branch, so nothing opens for them.
        /// </summary>
        public void ExecuteForFieldName(string fieldName, int auftragId, int kostenträgerAdressId)
        {
            var category = ((CategoryAttribute)TypeDescriptor.GetProperties(this)[fieldName]
                   .Attributes[typeof(CategoryAttribute)]).Category;

            // The Auftrag category reuses its own constant as the form name. The office-address
            // branch opens the address from the global settings, not the Firmensitz chosen here.
            if (category == categoryAuftrag)
                GEObüroMain.gbform.ShowMdiForm(categoryAuftrag, auftragId);
            else if (category == categoryBüroAdresse)
                GEObüroMain.gbform.ShowMdiForm("Adresse", (int)GEObüroMain.GBEinstellungen.Büroadresse);
            else if (category == categoryKostenträgerAdresse)
            {
                // A buyer address ID of -1 or lower means none, so no form opens; 0 and above are
                // passed through.
                if (kostenträgerAdressId > -1)
                    GEObüroMain.gbform.ShowMdiForm("Adresse", kostenträgerAdressId);
            }
        }

        #region ICloneable-Member

        /// <summary>
        /// Wraps the result of ERechnungFields.Clone() in a new instance. Event subscribers and
        /// Leistungsdatum are not carried over.
        /// </summary>
        public object Clone()
        {
            return new XRechnungKonfiguration((ERechnungFields)ERechnungFields.Clone());
        }
        #endregion

        #region INotifyPropertyChanged-Member

        /// <summary>
        /// field: applies NonSerialized to the compiler-generated delegate field, so subscribers
        /// are not included if an instance is serialized by a formatter.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Protected so derived classes can raise the event. The setters above call it only after
        /// the new value has been stored, so handlers see the updated property.
        /// </summary>
        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }
        #endregion
    }
}
