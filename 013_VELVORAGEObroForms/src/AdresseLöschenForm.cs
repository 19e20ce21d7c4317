/*
 * Builds the delete dialog entirely in code. Two radio-style check edits choose between deleting
 * whole addresses and deleting selected data, and five indented detail check edits pick that data.
 * Each check edit is bound to the view model, and the Execute button carries its StartCommand. A
 * change of Processed sets DialogResult to OK. ShowDialogFor hands over the address ids, and
 * InitSettings ties the choices to stored settings.
 */
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using VELVORA.Core;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Forms
{
    /// <summary>
    /// Asks whether the selected addresses are deleted completely or which of their data is
    /// deleted; the view model does the deleting and closes the dialog with OK when it is done.
    /// </summary>
    public class AdresseLöschenForm : XtraForm
    {
        private readonly AdressenLöschenViewModel viewModel;
        /// <summary>
        /// The &amp; in each caption marks the letter used as its keyboard shortcut.
        /// </summary>
        private readonly CheckEdit checkEditAdresseLöschen = CreateCheckEdit("Adressen &komplett löschen");
        private readonly CheckEdit checkEditAdressdatenLöschen = CreateCheckEdit("Adress&daten individuell löschen");
        private readonly CheckEdit checkEditRechnungen = CreateCheckEdit("&Rechnungen");
        private readonly CheckEdit checkEditVorgänge = CreateCheckEdit("&Vorgänge ohne Auftrag");
        private readonly CheckEdit checkEditDokumente = CreateCheckEdit("D&okumente");
        private readonly CheckEdit checkEditNotizen = CreateCheckEdit("&Notizen");
        private readonly CheckEdit checkEditExtras = CreateCheckEdit("&Extras");
        private readonly SimpleButton simpleButtonExecute = new SimpleButton { Text = "&Ausführen", Dock = DockStyle.Right };
        /// <summary>
        /// Its DialogResult of Cancel closes the modal dialog with Cancel when clicked; as the
        /// form's CancelButton it also answers Escape.
        /// </summary>
        private readonly SimpleButton simpleButtonCancel = new SimpleButton { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };

        public AdresseLöschenForm(AdressenLöschenViewModel viewModel)
        {
            this.viewModel = viewModel;
            Text = "Adressen anonymisieren oder löschen";
            Icon = ImageConverter.ConvertToIcon(Icons16.Contact_Delete_16x16, 16);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            // WinForms shows the caption help button only while both MinimizeBox and MaximizeBox
            // are false, so this line is needed for HelpButton to appear.
            MinimizeBox = MaximizeBox = false;
            HelpButton = true;
            HelpButtonClicked += (_, __) => viewModel.ShowHelpPage();
            CancelButton = simpleButtonCancel;

            checkEditAdresseLöschen.Properties.CheckStyle = CheckStyles.Radio;
            checkEditAdressdatenLöschen.Properties.CheckStyle = CheckStyles.Radio;
            // Giving both edits the same RadioGroupIndex makes them exclusive, so checking one
            // unchecks the other.
            checkEditAdresseLöschen.Properties.RadioGroupIndex = checkEditAdressdatenLöschen.Properties.RadioGroupIndex = 0;

            // There are six icons: infos[0] sits beside the full delete, and infos[1] to infos[5]
            // sit beside Rechnungen, Vorgänge, Dokumente, Notizen and Extras, in that order. The
            // initializer instance itself is not kept.
            var infos = Enumerable.Range(0, 6).Select(_ => new PictureEdit { Width = 16, Height = 16 }).ToArray();
            new AdresseLöschenToolTipInitializer(infos[0], infos[1], infos[2], infos[3], infos[4], infos[5]);
            InitLayout(infos);
            InitBinding();

            // The details can only be chosen while the address data are deleted one by one.
            checkEditAdressdatenLöschen.CheckedChanged += (_, __) => SetDetailsEnabled();
            // Shown applies the rule to the state the dialog opens with, because CheckedChanged
            // fires only when the value changes.
            Shown += (_, __) => SetDetailsEnabled();

            viewModel.PropertyChanged += (_, args) =>
            {
                // Only Processed is acted on. Setting DialogResult on a modal form ends ShowDialog
                // with that result.
                if (args.PropertyName == nameof(AdressenLöschenViewModel.Processed))
                {
                    DialogResult = DialogResult.OK;
                }
            };
        }

        /// <summary>
        /// AutoSize lets each check edit take the width of its caption.
        /// </summary>
        private static CheckEdit CreateCheckEdit(string caption)
        {
            var checkEdit = new CheckEdit { AutoSize = true };
            checkEdit.Properties.Caption = caption;
            return checkEdit;
        }

        private void InitLayout(PictureEdit[] infos)
        {
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true, Padding = new Padding(10) };
            // With two columns the table fills its cells row by row. The Adressdaten radio has no
            // icon, so a 16-pixel Label fills its second cell and keeps the later rows aligned.
            var rows = new (Control, Control)[]
            {
                (checkEditAdresseLöschen, infos[0]),
                (checkEditAdressdatenLöschen, null),
                (checkEditRechnungen, infos[1]),
                (checkEditVorgänge, infos[2]),
                (checkEditDokumente, infos[3]),
                (checkEditNotizen, infos[4]),
                (checkEditExtras, infos[5])
            };
            foreach (var (checkEdit, info) in rows)
            {
                table.Controls.Add(checkEdit);
                table.Controls.Add(info ?? new Label { Width = 16 });
            }
            foreach (var detail in new[] { checkEditRechnungen, checkEditVorgänge, checkEditDokumente, checkEditNotizen, checkEditExtras })
            {
                // The left margin of 20 indents the five details under the radio choice they
                // depend on.
                detail.Margin = new Padding(20, 3, 3, 3);
            }

            // The height is the button height plus the 5-pixel padding at top and bottom.
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = simpleButtonExecute.Height + 10, Padding = new Padding(5) };
            buttons.Controls.Add(simpleButtonExecute);
            // Docking runs from the last added control backwards. Cancel therefore takes the right
            // edge with Execute to its left, and the button panel docks at the bottom before the
            // table fills the rest.
            buttons.Controls.Add(simpleButtonCancel);
            Controls.Add(table);
            Controls.Add(buttons);
            // GrowAndShrink sizes the form to its content.
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }

        private void InitBinding()
        {
            // Both radio edits are bound, each to its own view model property, so the view model
            // sees either choice.
            checkEditAdresseLöschen.BindToPoco(viewModel, nameof(AdressenLöschenViewModel.AdresseLöschen));
            checkEditAdressdatenLöschen.BindToPoco(viewModel, nameof(AdressenLöschenViewModel.AdressDatenLöschen));
            checkEditRechnungen.BindToPoco(viewModel, nameof(AdressenLöschenViewModel.LöscheRechnungen));
            checkEditVorgänge.BindToPoco(viewModel, nameof(AdressenLöschenViewModel.LöscheVorgänge));
            checkEditDokumente.BindToPoco(viewModel, nameof(AdressenLöschenViewModel.LöscheDokumente));
            checkEditNotizen.BindToPoco(viewModel, nameof(AdressenLöschenViewModel.LöscheNotizen));
            checkEditExtras.BindToPoco(viewModel, nameof(AdressenLöschenViewModel.LöscheExtras));

            // Execute runs the view model's StartCommand; the dialog closes with OK once that
            // command reports Processed.
            simpleButtonExecute.AddCommand(viewModel.StartCommand);
        }

        /// <summary>
        /// Only Enabled changes here: a detail keeps its checked state and its binding while
        /// disabled.
        /// </summary>
        private void SetDetailsEnabled()
        {
            foreach (var detail in new[] { checkEditRechnungen, checkEditVorgänge, checkEditDokumente, checkEditNotizen, checkEditExtras })
            {
                detail.Enabled = checkEditAdressdatenLöschen.Checked;
            }
        }

        /// <summary>
        /// Registers the choices with the settings provider so that they persist between uses of
        /// the dialog; the two radio buttons are one setting.
        /// </summary>
        public void InitSettings(ISettingItemProvider settingItemProvider)
        {
            // The radio pair is stored as one item under one key. Each detail has its own fixed
            // GUID string as its key.
            settingItemProvider.AddSettingItem("FE2FAAF7-8D27-499D-8DE5-EE1998C67E36", new RadioEditsSettingsItem(checkEditAdresseLöschen, checkEditAdressdatenLöschen));
            settingItemProvider.Add(checkEditRechnungen, "985956C7-4D1F-471F-9AE9-9BF7BC7C3F90");
            settingItemProvider.Add(checkEditVorgänge, "E93088CF-BF2E-425F-BC1E-511DE0B604B2");
            settingItemProvider.Add(checkEditDokumente, "C2997BBB-BD84-45FE-B6FC-DFDC18C1E193");
            settingItemProvider.Add(checkEditNotizen, "BE649C9A-AEFC-4FE9-9877-01E0BE2022C4");
            settingItemProvider.Add(checkEditExtras, "5D8E380B-92D1-48D2-912B-38C46854CFDE");
        }

        /// <summary>
        /// The address ids are set before the dialog is shown, because StartCommand acts on them.
        /// </summary>
        public DialogResult ShowDialogFor(int[] adressIds)
        {
            // ShowDialog blocks until Cancel, Escape or the Processed change closes the dialog,
            // and its result goes back to the caller.
            viewModel.AdressIds = adressIds;
            return ShowDialog();
        }
    }
}
