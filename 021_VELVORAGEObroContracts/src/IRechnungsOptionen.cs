/*
 * Holds the state of one invoice run. This covers order and address ids, the invoice kind, number
 * and dates, and the billing period and sections. It also covers tax rates, the Ko* text fields,
 * and XRechnung delivery and reference fields. Bookings are added through AddBuchung or read by
 * the LeseBuchungen overloads and LeseBuchungsFile. Account ids can be looked up through
 * GetBuchungskonto and rewritten in Abschläge and Erlöse.
 */
using MultiLang;
using System;
using System.Collections;
using VELVORA.GEObüro.Abrechnungsmodule.Base.Enums;
using s2industries.ZUGFeRD;
using VELVORA.GEObüro.Contracts.Buchungen;

namespace VELVORA.GEObüro.Contracts
{
    public interface IRechnungsOptionen
    {
        string XRechnungLieferinfoOrt { get; set; }
        string Buchzeichen { get; set; }
        string XRechnungLieferinfoAdressZusatz2 { get; set; }
        string XRechnungLieferinfoAdressZusatz1 { get; set; }
        /// <summary>
        /// Land and the place-id scheme use nullable enums from the ZUGFeRD library, so both can be
        /// left unset.
        /// </summary>
        CountryCodes? XRechnungLieferinfoLand { get; set; }
        string XRechnungLieferinfoPlz { get; set; }
        string XRechnungLieferinfoKennungOrtID { get; set; }
        GlobalIDSchemeIdentifiers? XRechnungLieferinfoKennungOrt { get; set; }
        string XRechnungLieferinfoName { get; set; }
        string XRechnungLieferinfoStraßeHausnummer { get; set; }

        /// <summary>
        /// Takes the tax rate as a double and the kind as BuchungsArt_V2, not the BuchungsArt enum
        /// used by IBuchung.
        /// </summary>
        void AddBuchung(decimal betrag, double ustsatz, int konto, BuchungsArt_V2 buchungsart, bool ustPflichtig);
        void CheckRechnungsVariablen();
        /// <summary>
        /// Maps an Erlöskonto Guid to a nullable account number, so callers must handle null.
        /// </summary>
        int? GetBuchungskonto(Guid ErlöskontoId);
        void LeseBuchungen(int auftragsartID);
        /// <summary>
        /// This overload also takes a string array; both overloads take auftragsartID.
        /// </summary>
        void LeseBuchungen(string[] buch, int auftragsartID);
        void LeseBuchungsFile();

        void ReplaceKontenInAbschlägen(int abschlagskontoId);
        void ReplaceKontoInErlösen(int abschlagskontoId);

        /// <summary>
        /// AbrechnenDatumBis can be set but AbrechnenDatumVon is read-only, so the implementation
        /// supplies the start of the range.
        /// </summary>
        DateTime AbrechnenDatumBis { get; set; }
        DateTime AbrechnenDatumVon { get; }
        int AbschnittBis { set; get; }
        int AbschnittVon { set; get; }
        int[] AbzurechnendeNebenkostenIDs { set; get; }
        int[] AbzurechnendeTagezeilenIDs { set; get; }
        int AdressID { set; get; }
        bool AlteVersion { get; }

        string Angebotsnummer { get; set; }

        int Ansatz { set; get; }
        string Ansatzname { set; get; }

        int AuftragID { set; get; }
        int AuftragsartErlöskonto { set; get; }

        /// <summary>
        /// Buchungen is an untyped ArrayList, so readers must cast its elements.
        /// </summary>
        ArrayList Buchungen { get; }

        string Formular { get; set; }

        bool IstVzaNetto { set; get; }

        string KoDatum { set; get; }
        string KoDatumGesetz { set; get; }
        string KoGVBLDatum { set; get; }

        string KoLand { set; get; }

        /// <summary>
        /// The service date is nullable and read-only, with its text form in LeistungsdatumString.
        /// </summary>
        DateTime? Leistungsdatum { get; }
        string LeistungsdatumString { get; }

        string NennerAnteil { set; get; }

        bool ÖRF { set; get; }

        /// <summary>
        /// Uses RechnungsArten, whose values follow declaration order from Angebot 0 to Stornierung
        /// 9.
        /// </summary>
        RechnungsArten Rechnungsart { set; get; }
        string RechnungsartName { set; get; }

        int RechnungsdatenID { get; }

        /// <summary>
        /// The invoice date can be set both as a DateTime and as a string.
        /// </summary>
        DateTime RechnungsDatum { set; get; }
        string RechnungsDatumString { get; set; }

        string Rechnungsnummer { get; set; }

        bool ÜberZwischenempfänger { set; get; }

        bool UstAlt { set; get; }
        /// <summary>
        /// Both tax rates are doubles here, while IBuchung.UstSatz is a float.
        /// </summary>
        double UstSatz { set; get; }
        double UstSatzVerringert { set; get; }

        /// <summary>
        /// VariablenHash is an untyped Hashtable: keys and values are object, and a missing key
        /// reads back as null.
        /// </summary>
        Hashtable VariablenHash { get; }

        bool Voransicht { set; get; }

        decimal VuInfoBetrag { get; set; }

        string Vza { get; set; }

        /// <summary>
        /// The XRechnung billing period bounds are nullable, each with a read-only string form
        /// beside it.
        /// </summary>
        DateTime? XRechnungAbrechnungszeitraumBis { get; set; }
        string XRechnungAbrechnungszeitraumBisString { get; }
        DateTime? XRechnungAbrechnungszeitraumVon { get; set; }
        string XRechnungAbrechnungszeitraumVonString { get; }
        string XRechnungBemerkung { get; set; }
        XRechnungBemerkungsart XRechnungBemerkungsart { get; set; }

        // XRechnung
        string XRechnungBestellnummer { get; set; }
        /// <summary>
        /// Each reference field is a free-form string with a getter and setter.
        /// </summary>
        string XRechnungVergabenummer { get; set; }
        string XRechnungAuftragsnummer { get; set; }
        string XRechnungGeschäftsnummer { get; set; }
        string XRechnungProjektnummer { get; set; }
        string XRechnungProjektname { get; set; }
        string XRechnungVertragsnummer { get; set; }
        string XRechnungVerwendungszweck { get; set; }

        string ZählerAnteil { set; get; }
    }
}
