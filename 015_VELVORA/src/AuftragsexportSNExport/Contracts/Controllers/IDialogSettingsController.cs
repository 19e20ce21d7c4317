/*
 * Reads and stores the flag that suppresses the additional-data dialog.
 */
namespace VELVORA.AuftragsexportSNExport.Contracts.Controllers
{
    internal interface IDialogSettingsController
    {
        bool GetDialogZusätzlicheDatenHinzufügenNichtMehrAnzeigen();
        void SetDialogZusätzlicheDatenHinzufügenNichtMehrAnzeigen(bool value);
    }
}
