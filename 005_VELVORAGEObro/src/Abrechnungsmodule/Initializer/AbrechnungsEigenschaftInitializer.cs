/*
 * Clicking the given menu item opens a modal dialog with a property grid that edits a clone of the
 * current calculation, so Cancel leaves the original untouched. On OK, the clone replaces the
 * original through the billing helper, and the billing module refreshes its entry. The calculation
 * comes from the supplied delegate on each click, so the dialog always reflects whatever is
 * current at that moment.
 */
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using System;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Abrechnungsmodule.Initializer
{
    internal class AbrechnungsEigenschaftInitializer
    {
        public AbrechnungsEigenschaftInitializer(Control parent, ToolStripMenuItem menuItem,
            NebenkostenTableHelper nebenkostenTableHelper, StundenTableHelper stundenTableHelper,
            Func<AufteilbareBerechnung> GetAufteilbareBerechnung, AbrechnungsHelper abrechnungsHelper)
        {
            // The handler captures the constructor arguments, so the helpers passed in must stay
            // valid for as long as the menu item can be clicked.
            menuItem.Click += (sender, e) =>
            {
                using (var form = new OkCancelForm())
                {
                    var origin = GetAufteilbareBerechnung();
                    // The grid edits only this clone; the original is needed later as the key to
                    // replace.
                    var clone = (AufteilbareBerechnung)origin.Clone();
                    var props = new AbrechnungsartDetailProperties
                    {
                        AufteilungsBerechnung = clone.AufteilungsBerechnung
                    };
                    props.SetRechnungsdaten(clone, nebenkostenTableHelper.DataTable, stundenTableHelper.DataTable);
                    var propertyGridControl = new CustomPropertyGridControl
                    {
                        Name = "propertyGridControlAbrechnungsart",
                        SelectedObject = props
                    };
                    propertyGridControl.OptionsLayout.LayoutVersion = "1";
                    form.SetMainControl(propertyGridControl).TextVisible = false;
                    form.Owner = parent.FindForm();
                    form.Icon = form.Owner.Icon;
                    form.Text = ml.ml_string(48, "Artikeleigenschaften ändern");
                    form.StartPosition = FormStartPosition.CenterParent;
                    new FormSettingsInitializer(form, ml.ml_string(4379, "Abrechnungsmodule/Leistungseigenschaften"), "B6B59497-7B13-4DF2-B880-CDE9A00B8718", GBDB.Instance, GBForm.UserID);

                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        // A calculation without a parent is treated as the billing-type
                        // calculation itself; one with a parent is replaced as a service property.
                        if(origin.Parent == null)
                        {
                            abrechnungsHelper.ReplaceAbrechnungsartBerechnung(origin, clone);
                        } else
                        {
                            abrechnungsHelper.ReplaceLeistungsProperty(origin, clone);
                        }
                        
                        // The refresh runs only after OK, once the replacement has been made.
                        GBAbrechnungsmodule.Instance.RefreshAnsatz();
                    }
                }
            };
        }
    }
}
