/*
 * Declares reading and storing the flag that suppresses the dialog for adding Zusätzliche Daten.
 */
namespace VELVORA.AuftragsexportSN.Contracts
{
    internal interface IDialogSettingsController
    {
        bool GetDialogZusätzlicheDatenHinzufügenNichtMehrAnzeigen();
        void SetDialogZusätzlicheDatenHinzufügenNichtMehrAnzeigen(bool value);
    }
}
