/*
 * Settings, mostly read-write, that mix strings, flags, two dates and two enum choices.
 * KeineForderungsbezeichnung, KostenstelleAusgeben and VvrefImmerAusgeben are write-only, so their
 * values cannot be read back through this interface.
 */
using System;

namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
    public interface ISAPEinstellungen
    {
        bool FortlaufendesBuchungszeichen { get ; set ; }

        bool AbgabeartWählen { get ; set ; }

        string Systemnr { get ; set ; }

        string Dateiname { get ; set ; }

        string Gerätenummer { get ; set ; }

        DateTime ErsteDatenAbgabe { get ; set ; }

        string Ortskennziffer { get ; set ; }

        string Buchungskreis { get ; set ; }

        string AdressNummernBasis { get ; set ; }

        string Rechnumvorsatz { get ; set ; }

        bool UmsatzsteuerBGAAktiv { get ; set ; }

        bool KeineUstBuchen { get ; set ; }

        bool UstFreiCode001 { get ; set ; }

        bool KeineForderungsbezeichnung { set ; }

        string Forderungsbezeichnung { get ; set ; }

        string Segmenttext { get ; set ; }

        string FinanzpositionIntern { get ; set ; }

        bool FristAusgeben { get ; set ; }

        bool KostenstelleAusgeben { set ; }

        /// <summary>
        /// Defaults to aus (0); this enum is KontonamenAusgabe, not KontonamenAusgabe1, which the
        /// MDAT/IDAT settings use.
        /// </summary>
        KontonamenAusgabe KontonamenAusgeben { get ; set ; }

        bool VvrefImmerAusgeben { set ; }

        /// <summary>
        /// Defaults to nein (0); the other VVREFAusgabe values are erste_Zeile (1) and immer (2).
        /// </summary>
        VVREFAusgabe VvrefAusgeben { get ; set ; }

        bool Verrechnung { get ; set ; }

        bool DisableBUA750 { get ; set ; }

        bool Anrede { get ; set ; }

        bool StornoUnterdrücken { get ; set ; }

        /// <summary>
        /// Nullable, so null is a valid value distinct from any date, unlike the non-nullable
        /// ErsteDatenAbgabe.
        /// </summary>
        DateTime? Beginn_Haushaltsjahr { get ; set ; }

        bool KontrolllisteCsvErzeugen { get; set; }

        bool EheleuteAnzeigen { get; set; }
    }
}
