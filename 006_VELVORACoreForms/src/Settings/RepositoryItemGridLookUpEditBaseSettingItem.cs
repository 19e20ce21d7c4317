/*
 * Saves and restores the state of a grid lookup editor's dropdown: the embedded view's layout as
 * XML, the popup window size, and the checked state of a check box found by name inside the popup.
 * SaveSettings packs these three values into a GridLookUpEditSettings object. RestoreSettings
 * applies the layout first and then strips grouping and filters from it. It applies the popup size
 * and check box state only when an owner editor exists. The layoutXml field keeps the XML from the
 * last save or restore.
 */
using DevExpress.Utils.Serializing;
using DevExpress.Utils.Win;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using System.Drawing;
using System.Linq;

namespace VELVORA.Core.Forms.Settings;

internal class RepositoryItemGridLookUpEditBaseSettingItem : Contracts.Settings.ISettingsItem
{
    private readonly RepositoryItemGridLookUpEditBase edit;
    public RepositoryItemGridLookUpEditBase Edit => edit;

    private string? layoutXml;

    public string Control => this.edit.GetType().ToString();

    public string Name => edit.Name;

    public object? Tag { get; set; }

    private readonly XtraSerializationHelper helper = new XtraSerializationHelper();

    public RepositoryItemGridLookUpEditBaseSettingItem(RepositoryItemGridLookUpEditBase edit)
    {
        this.edit = edit;
    }

    public void RestoreSettings(object data)
    {
        var gridLookUpEditSettings = (GridLookUpEditSettings)data;

        // The focused row is captured before the layout is applied and put back afterwards, so
        // restoring a layout does not move the user's current row.
        var focusedRowHandle = edit.View.FocusedRowHandle;
        this.layoutXml = gridLookUpEditSettings.LayoutXml;
        this.helper.RestoreLayout(edit.View, this.layoutXml);

        // Grouping, the find filter and column filters are cleared and auto column width is turned
        // off after every restore, so these parts of a saved layout never come back.
        edit.View.ClearGrouping();
        edit.View.ClearFindFilter();
        edit.View.ClearColumnsFilter();
        edit.View.OptionsView.ColumnAutoWidth = false;

        edit.View.FocusedRowHandle = focusedRowHandle;

        // OwnerEdit is null when the repository item is not attached to an editor, and Restore
        // then skips the popup settings entirely.
        var popup = edit.OwnerEdit;
        Restore(gridLookUpEditSettings, popup);

    }

    private void Restore(GridLookUpEditSettings setting, IPopupControl popup)
    {
        if (popup == null)
        {
            return;
        }
        this.RestorePopupSize(setting, popup);

        this.RestoreVolltextsuche(setting, popup);
    }

    private void RestorePopupSize(GridLookUpEditSettings setting, IPopupControl popup)
    {
        // A null PopupSize means no popup window existed at save time, so the current size is
        // kept.
        if (!setting.PopupSize.HasValue)
        {
            return;
        }

        var popupWindow = popup.PopupWindow;
        if (popupWindow != null)
        {
            popupWindow.Size = setting.PopupSize.Value;
        }
    }

    private void RestoreVolltextsuche(GridLookUpEditSettings setting, IPopupControl popup)
    {
        var checkEdit = this.FindVolltextsucheCheckEdit(popup);
        if (checkEdit != null)
        {
            checkEdit.Checked = setting.VolltextsucheAktiv;
        }
    }

    private CheckEdit FindVolltextsucheCheckEdit(IPopupControl popup)
    {
        var popupWindow = popup?.PopupWindow;
        if (popupWindow == null)
        {
            return null;
        }

        // The search is recursive over all child controls and takes the first match with that
        // name; a match that is not a CheckEdit yields null.
        var checkEdit = popupWindow.Controls.Find("Volltextsuche", true)?.FirstOrDefault();

        return checkEdit as CheckEdit;
    }

    public object SaveSettings()
    {
        this.layoutXml = helper.GetXMLFromLayout(edit.View);

        var popup = edit.OwnerEdit;
        var popupSize = popup?.PopupWindow?.Size;

        var checkEdit = FindVolltextsucheCheckEdit(popup);
        // A missing check box is saved as false.
        var volltextsucheAktiv = checkEdit?.Checked == true;

        return new GridLookUpEditSettings()
        {
            LayoutXml = layoutXml,
            PopupSize = popupSize,
            VolltextsucheAktiv = volltextsucheAktiv
        };
    }

    public bool CanSaveSettings()
    {
        // Saving is allowed when there is no owner editor; otherwise it is allowed only while the
        // owner editor is visible.
        return edit.OwnerEdit?.Visible ?? true;
    }
}
