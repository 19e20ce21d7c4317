/*
 * Supplies German texts for the DevExpress folder-browser dialog: the new-folder label and the
 * Cancel button get German strings, and OK stays "OK".
 */
namespace VELVORA.GEObüro.Forms.Settings;

using DevExpress.Dialogs.Core.Localization;

internal class FolderBrowserLocalizationSettings : DialogsLocalizer
{
    public override string GetLocalizedString(DialogsStringId id)
    {
        string s;
        switch (id)
        {
            case DialogsStringId.NewFolder:
                s = "Neuer Ordner";
                break;
            case DialogsStringId.BrowseFolderButtonOK:
                s = "OK";
                break;
            case DialogsStringId.BrowseFolderButtonCancel:
                s = "Abbrechen";
                break;
            default:
                // Every other string id falls back to the base localizer.
                s = base.GetLocalizedString(id);
                break;
        }
        return s;
    }
}
