/*
 * Holds thirteen static readonly PropertyChangedEventArgs, created once when the class is first
 * used and shared by every caller. A setter that raises PropertyChanged passes the matching field
 * instead of building new arguments. Each name comes from nameof on XRechnungKonfiguration, so
 * renaming or removing one of its properties breaks the build here rather than leaving a stale
 * string.
 */
using System.ComponentModel;

namespace VELVORA.GEObüro.Abrechnungsmodule
{
    /// <summary>
    /// One cached PropertyChangedEventArgs per editable field of XRechnungKonfiguration, so a
    /// change notification does not allocate a new argument object each time. The property name
    /// in each instance must match the property of XRechnungKonfiguration of the same name.
    /// </summary>
    internal static class ERechnungEnabledFieldsName
    {
        /// <summary>
        /// Each field has the same name as the property it names, so a raiser can pick the field by
        /// the property it sets.
        /// </summary>
        internal static readonly PropertyChangedEventArgs XRechnungBestellnummer = new PropertyChangedEventArgs(nameof(XRechnungKonfiguration.XRechnungBestellnummer));
        internal static readonly PropertyChangedEventArgs XRechnungVertragsnummer = new PropertyChangedEventArgs(nameof(XRechnungKonfiguration.XRechnungVertragsnummer));
        internal static readonly PropertyChangedEventArgs XRechnungAuftragsnummer = new PropertyChangedEventArgs(nameof(XRechnungKonfiguration.XRechnungAuftragsnummer));
        internal static readonly PropertyChangedEventArgs XRechnungBemerkungsart = new PropertyChangedEventArgs(nameof(XRechnungKonfiguration.XRechnungBemerkungsart));
        internal static readonly PropertyChangedEventArgs XRechnungBemerkung = new PropertyChangedEventArgs(nameof(XRechnungKonfiguration.XRechnungBemerkung));
        internal static readonly PropertyChangedEventArgs XRechnungVerwendungszweck = new PropertyChangedEventArgs(nameof(XRechnungKonfiguration.XRechnungVerwendungszweck));
        internal static readonly PropertyChangedEventArgs XRechnungAbrechnungszeitraumVon = new PropertyChangedEventArgs(nameof(XRechnungKonfiguration.XRechnungAbrechnungszeitraumVon));
        internal static readonly PropertyChangedEventArgs XRechnungAbrechnungszeitraumBis = new PropertyChangedEventArgs(nameof(XRechnungKonfiguration.XRechnungAbrechnungszeitraumBis));
        /// <summary>
        /// Like the other fields, the seller and buyer fields repeat the property names exactly,
        /// here without the XRechnung prefix.
        /// </summary>
        internal static readonly PropertyChangedEventArgs SellerGlobaleNummer = new PropertyChangedEventArgs(nameof(XRechnungKonfiguration.SellerGlobaleNummer));
        internal static readonly PropertyChangedEventArgs BuyerGlobaleNummer = new PropertyChangedEventArgs(nameof(XRechnungKonfiguration.BuyerGlobaleNummer));
        internal static readonly PropertyChangedEventArgs BuyerZahlungsbedingungen = new PropertyChangedEventArgs(nameof(XRechnungKonfiguration.BuyerZahlungsbedingungen));
        internal static readonly PropertyChangedEventArgs FirmenAdresse = new PropertyChangedEventArgs(nameof(XRechnungKonfiguration.FirmenAdresse));
        internal static readonly PropertyChangedEventArgs Leistungsdatum = new PropertyChangedEventArgs(nameof(XRechnungKonfiguration.Leistungsdatum));
    }
}
