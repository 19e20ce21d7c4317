/*
 * Contract for invoice options: numbering, dates, VAT rates, Formular and Ansatz settings,
 * bookings, and many XRechnung fields, some typed with the s2industries.ZUGFeRD enums CountryCodes
 * and GlobalIDSchemeIdentifiers. Bookings enter through AddBuchung with an int konto or through
 * AddBuchungErlösKonto with an Erlöskonto Guid, and are read back through Buchungen. Several dates
 * exist both as a DateTime and as a string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using s2industries.ZUGFeRD;
using VELVORA.GEObüro.Contracts.Buchungen;
using VELVORA.GEObüro.Abrechnungsmodule.Base.Enums;
using VELVORA.GEObüro.Contracts.Data.ERechnung;

namespace VELVORA.GEObüro.Contracts
{
    public interface IRechnungsOptionen
    {
        string XRechnungLieferinfoOrt { get; set; }
        string Buchzeichen { get; set; }
        string XRechnungLieferinfoAdressZusatz2 { get; set; }
        string XRechnungLieferinfoAdressZusatz1 { get; set; }
        /// <summary>
        /// Nullable, so the delivery info can leave the country unset; the scheme identifier at
        /// KennungOrt works the same way and pairs with the KennungOrtID string.
        /// </summary>
        CountryCodes? XRechnungLieferinfoLand { get; set; }
        string XRechnungLieferinfoPlz { get; set; }
        string XRechnungLieferinfoKennungOrtID { get; set; }
        GlobalIDSchemeIdentifiers? XRechnungLieferinfoKennungOrt { get; set; }
        string XRechnungLieferinfoName { get; set; }
        string XRechnungLieferinfoStraßeHausnummer { get; set; }

        void AddBuchung(decimal betrag, double ustsatz, int konto, BuchungsArt_V2 buchungsart,bool ustPflichtig);
        /// <summary>
        /// modulKonto is int? and the error text comes as a Lazy&lt;string&gt;, so building that
        /// text costs nothing unless its Value is read.
        /// </summary>
        void AddBuchungErlösKonto(decimal betrag, double ustsatz, Guid erlösKontoGuid, BuchungsArt_V2 buchungsart, bool ustPflichtig, int? modulKonto, Lazy<string> fehlerMeldungKeinKonto);
        void CheckRechnungsVariablen();
        /// <summary>
        /// Returns int?, which lets a Guid without an assigned konto produce null instead of a
        /// number.
        /// </summary>
        int? GetBuchungskonto(Guid ErlöskontoId);
        void LeseBuchungen(int auftragsartID);
        void LeseBuchungen(string[] buch, int auftragsartID);
        void LeseBuchungsFile();
        void ReplaceKontenInAbschlägen(int abschlagskontoId);
        void ReplaceKontoInErlösen(int abschlagskontoId);
        string GetERechnungFormatString();




        DateTime AbrechnenDatumBis { get; set; }
        DateTime AbrechnenDatumVon { get; }
        int AbschnittBis { get; set; }
        int AbschnittVon { get; set; }
        /// <summary>
        /// An int[] admits both null and an empty array, so readers of these ID lists have to
        /// handle both.
        /// </summary>
        int[] AbzurechnendeNebenkostenIDs { get; set; }
        int[] AbzurechnendeTagezeilenIDs { get; set; }
        int AdressID { get; set; }
        bool AlteVersion { get; }
        string Angebotsnummer { get; set; }
        int Ansatz { get; set; }
        string Ansatzname { get; set; }
        int AuftragID { get; set; }
        int AuftragsartErlöskonto { get; set; }
        /// <summary>
        /// The property is get-only, but List&lt;T&gt; is mutable, so callers can still add or
        /// remove entries on the returned list.
        /// </summary>
        List<ISchriftverkehrsBuchung> Buchungen { get; }
        string Formular { get; set; }
        bool IstVzaNetto { get; set; }
        string KoDatum { get; set; }
        string KoDatumGesetz { get; set; }
        string KoGVBLDatum { get; set; }
        string KoLand { get; set; }
        /// <summary>
        /// A nullable DateTime paired with the read-only LeistungsdatumString; neither can be set
        /// through this interface.
        /// </summary>
        DateTime? Leistungsdatum { get; }
        string LeistungsdatumString { get; }
        string NennerAnteil { get; set; }
        bool ÖRF { get; set; }
        RechnungsArten Rechnungsart { get; set; }
        string RechnungsartName { get; set; }
        int RechnungsdatenID { get; }
        DateTime RechnungsDatum { get; set; }
        string RechnungsDatumString { get; set; }
        string Rechnungsnummer { get; set; }
        bool ÜberZwischenempfänger { get; set; }
        bool UstAlt { get; set; }
        /// <summary>
        /// The VAT rates are double while the amounts are decimal, so combining them needs an
        /// explicit cast such as (decimal)UstSatz.
        /// </summary>
        double UstSatz { get; set; }
        double UstSatzVerringert { get; set; }
        /// <summary>
        /// A non-generic Hashtable: keys and values are object, so readers must cast, and the
        /// indexer returns null for a missing key.
        /// </summary>
        Hashtable VariablenHash { get; }
        bool Voransicht { get; set; }
        decimal VuInfoBetrag { get; set; }
        string Vza { get; set; }
        DateTime? XRechnungAbrechnungszeitraumBis { get; set; }
        string XRechnungAbrechnungszeitraumBisString { get; }
        DateTime? XRechnungAbrechnungszeitraumVon { get; set; }
        string XRechnungAbrechnungszeitraumVonString { get; }
        string XRechnungBemerkung { get; set; }
        string XRechnungZahlungsbedingungen { get; set; }
        XRechnungBemerkungsart XRechnungBemerkungsart { get; set; }
        string XRechnungBestellnummer { get; set; }
        string XRechnungVergabenummer { get;  set; }
        string XRechnungAuftragsnummer { get; set; }
        string XRechnungGeschäftsnummer { get; set; }
        string XRechnungProjektnummer { get; set; }
        string XRechnungProjektname { get; set; }
        string XRechnungVertragsnummer { get; set; }
        string XRechnungVerwendungszweck { get; set; }
        string ZählerAnteil { get; set; }
        IERechnungFields ERechnungFields { get; }
        string ERechnungZahlungsbedingung { get; set; }
    }
}
