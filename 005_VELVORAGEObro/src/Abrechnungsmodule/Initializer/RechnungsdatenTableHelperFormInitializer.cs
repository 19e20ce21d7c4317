/*
 * Each menu click shows a modal OK/Cancel dialog that edits a copy of the source table helper.
 * Only on OK are the copy's rows transferred into the source DataTable and the Ansatz refreshed.
 * Cancel discards the copy, so the source data is left unchanged. The dialog is disposed after
 * each click by the using block.
 */
using System.Windows.Forms;

using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Forms;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;

using static VELVORA.GEObüro.Abrechnungsmodule.RechnungsdatenTableHelper;

namespace VELVORA.GEObüro.Abrechnungsmodule.Initializer;

internal class RechnungsdatenTableHelperFormInitializer
{
    public RechnungsdatenTableHelperFormInitializer(Control parent, ToolStripMenuItem menuItem, RechnungsdatenTableHelper srcTableHelper, ZuweisungsBerechnungsCallback zuweisung, AbrechnungsHelper abrechnungsHelper, string name, string guid)
    {
        menuItem.Click += (sender, e) =>
        {
            using (var form = new OkCancelForm())
            {
                var control = new RechnungsdatenGridControlContainer();
                // Edits go to this copy, made with the same zuweisung callback.
                var tableHelper = srcTableHelper.Copy(zuweisung);
                control.Init(tableHelper);
                form.SetMainControl(control).TextVisible = false;

                // The parent must sit on a form; otherwise Owner is null and the Icon line throws.
                form.Owner = parent.FindForm();
                form.Icon = form.Owner.Icon;
                form.Text = menuItem.Text;
                form.StartPosition = FormStartPosition.CenterParent;
                // The dialog's settings (by name and guid) and its grid's settings (by the fixed
                // GUID here) are tied to the current user's ID in GBDB.
                new FormSettingsInitializer(form, name, guid, GBDB.Instance, GBForm.UserID).SettingsController.SettingItemProvider.Add(control.GridControl, "B75C7A39-6EE7-4233-B04E-7F31FEA9A833", null);

                if (form.ShowDialog() == DialogResult.OK)
                {
                    // The callback is called with null here. Its result goes to TransferRows
                    // together with the edited copy and the source table.
                    abrechnungsHelper.TransferRows(tableHelper.DataTable, srcTableHelper.DataTable, zuweisung(null));
                    GBAbrechnungsmodule.Instance.RefreshAnsatz();
                }
            }
        };
    }
}
