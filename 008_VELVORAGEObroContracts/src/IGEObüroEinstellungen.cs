/*
 * Application-wide settings: display and navigator behaviour, table load limit, file paths, mail
 * options, holidays and coordinate system. It also holds four turnover tax rates as floats,
 * current and Alt for the normal and reduced rates. Two values come from Get methods that return
 * nullable ints, so callers must handle an absent value. Büroadresse is exposed only as object.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Contracts
{
    public interface IGEObüroEinstellungen
    {
        bool AdressenComboboxPersonZuerst { get; set; }
        bool NavigatorFilterClearOnClick { get; }
        int TableLoadLimit { get; }
        int? GetNachkommastellenForFloatTime();
        int? GetRechnungsAbsenderAdresse();
        bool AuftragsübersichtOhneLeereSpalten { get; set; }
        string AbrechnungsmoduleResultsPath { get; set; }
        string TempPfad { get; set; }
        bool PrintPdfIntern { get; set; }
        string GEObüroDotPath { get; set; }
        bool StartVorgangPerDokument { get; set; }
        string Vorlagenpfad { get; set; }
        bool ReturnTabTranslation { get; set; }
        float UmsatzsteuerErmäßigtAlt { get; set; }
        float UmsatzsteuerAlt { get; set; }
        float UmsatzsteuerErmäßigt { get; set; }
        float Umsatzsteuer { get; set; }
        string Adressentipformat { get; set; }
        IFeiertag[] Feiertage { get; }
        bool OutlookSignatureForMails { get; set; }
        int EmailVersandPause { get; set; }

        ITrafoKoordinatensystem KoordinatensystemDerAuftragsdaten { get; }
        string TrafoPfad { get; set; }

        object Büroadresse { get; }
        string Basispfad { get; }
    }
}
