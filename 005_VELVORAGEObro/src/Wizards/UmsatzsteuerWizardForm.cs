/*
 * Shows one of six prebuilt page controls at a time in the host panel and keeps the buttons in
 * step with the view model. The constructor builds every page up front into an array indexed by
 * the Pages value. Each input is data-bound straight to a view model property, so edits are
 * written through at once. The view model's PropertyChanged drives the rest: page and validity
 * changes call ShowPage, and the warning, summary, grid source and error filter each update their
 * own control. Load runs InitCommand before the grid is bound and the first page is shown, and
 * Ausführen and the wrapped exception handler share processFailed to decide whether the form
 * closes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using VELVORA.GEObüro.BL.ViewModel;
using Pages = VELVORA.GEObüro.BL.ViewModel.UmsatzsteuerWizardViewModel.UmsatzstauerWizardPages;

namespace VELVORA.GEObüro.Wizards
{
    /// <summary>
    /// The VAT change wizard (the settings' "Umsatzsteuer" editor) over UmsatzsteuerWizardViewModel:
    /// one panel per wizard page, shown as the view model's CurrentPage says; "Zurück" and "Weiter"
    /// run its Prev/Next commands, "Weiter" and "Ausführen" are enabled while IsValidPage holds.
    /// "Ausführen" on the summary page runs the change (ProcessCommand) and closes the wizard when
    /// it did not fail. No part held the form, so it is written in plain Windows Forms.
    /// </summary>
    public class UmsatzsteuerWizardForm : Form
    {
        private readonly UmsatzsteuerWizardViewModel viewModel;
        private readonly Panel host = new Panel { Dock = DockStyle.Fill, Padding = new Padding(12) };
        private readonly Button zurück = new Button { Text = "< Zurück", AutoSize = true };
        private readonly Button weiter = new Button { Text = "Weiter >", AutoSize = true };
        private readonly Button ausführen = new Button { Text = "Ausführen", AutoSize = true };
        private readonly Button abbrechen = new Button { Text = "Abbrechen", AutoSize = true, DialogResult = DialogResult.Cancel };
        private readonly Label warnung = new Label { AutoSize = true };
        private readonly TextBox zusammenfassung = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical };
        private readonly DataGridView konten = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false };
        /// <summary>
        /// The array has one slot per value of Pages and is indexed by the page's integer value;
        /// the constructor fills one slot for each page it knows.
        /// </summary>
        private readonly Control[] pages = new Control[Enum.GetValues(typeof(Pages)).Length];
        /// <summary>
        /// This counts Weiter clicks minus Zurück clicks. For example, Weiter twice and Zurück once
        /// leaves 1. ShowPage enables Zurück only while the count is above zero.
        /// </summary>
        private int history;
        /// <summary>
        /// The exception handler sets this flag, and Ausführen resets it before each run and reads
        /// it afterwards to decide whether to close.
        /// </summary>
        private bool processFailed;

        public UmsatzsteuerWizardForm(UmsatzsteuerWizardViewModel viewModel)
        {
            this.viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));

            Text = "Umsatzsteueränderungs-Assistent";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            Size = new Size(760, 520);

            // The start page holds only an explanatory note and no inputs.
            pages[(int)Pages.Start] = Page(
                Note("Dieser Assistent stellt die Umsatzsteuersätze um. Die bisherigen Sätze werden als alte Sätze gespeichert; " +
                     "auf Wunsch werden die Kontonummern des Kontenplans für die neuen Sätze getauscht oder neu erzeugt."));
            // The current and old rates are shown read-only; only the two new rates are editable,
            // and they write to the view model on every change.
            pages[(int)Pages.ChangeUmsatzsteuer] = Page(
                Note("Geben Sie die neuen Umsatzsteuersätze ein."),
                Row("Aktueller Satz (%):", ReadOnlyNumber(nameof(viewModel.Umsatzsteuer))),
                Row("Aktueller ermäßigter Satz (%):", ReadOnlyNumber(nameof(viewModel.UmsatzsteuerErmäßigt))),
                Row("Alter Satz (%):", ReadOnlyNumber(nameof(viewModel.UmsatzsteuerAlt))),
                Row("Alter ermäßigter Satz (%):", ReadOnlyNumber(nameof(viewModel.UmsatzsteuerErmäßigtAlt))),
                Row("Neuer Satz (%):", Number(nameof(viewModel.UmsatzsteuerNeu))),
                Row("Neuer ermäßigter Satz (%):", Number(nameof(viewModel.UmsatzsteuerErmäßigtNeu))));
            pages[(int)Pages.ChooseKontenänderung] = Page(
                Check("Kontonummern des Kontenplans ändern", nameof(viewModel.ChangeKontonummern)));
            pages[(int)Pages.ChooseKontennummernÄnderungsArt] = Page(
                Note("Wie sollen die Kontonummern geändert werden?"),
                Radio("Die bereits im Kontenplan definierten Kontonummern tauschen", nameof(viewModel.SwitchKontonummern)),
                Radio("Neue Kontonummern für die neuen Sätze erzeugen", nameof(viewModel.NewKontonummern)));
            // OffsetPage and SummaryPage reuse the konten, warnung and zusammenfassung fields, so
            // the property-change handler can update them later.
            pages[(int)Pages.ChooseKontennummerOffsetChange] = OffsetPage();
            pages[(int)Pages.ProcessZusammenfassung] = SummaryPage();

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(6) };
            // With RightToLeft flow the first control sits rightmost, so the bar reads Zurück,
            // Weiter, Ausführen, Abbrechen from left to right.
            buttons.Controls.AddRange(new Control[] { abbrechen, ausführen, weiter, zurück });
            // Docked controls are laid out from the last added, so the button bar takes the bottom
            // first and host fills what remains.
            Controls.Add(host);
            Controls.Add(buttons);
            // Together with abbrechen's DialogResult, this makes Esc close the wizard with
            // DialogResult.Cancel.
            CancelButton = abbrechen;

            // The counter is changed before the command runs, so the ShowPage that follows a
            // CurrentPage change already sees the new count.
            zurück.Click += (s, e) => { history--; viewModel.PrevCommand.Execute(null); };
            weiter.Click += (s, e) => { history++; viewModel.NextCommand.Execute(null); };
            ausführen.Click += (s, e) => Ausführen();

            // The view model reports only ConstraintException to the user; any other failure is
            // shown here. A failure keeps the wizard open.
            var handler = viewModel.ProcessCommand.ExecuteExceptionHandler;
            viewModel.ProcessCommand.ExecuteExceptionHandler = ex =>
            {
                // The handler chains: it sets the flag, then calls the handler that was there
                // before, so the view model's own reporting still runs.
                processFailed = true;
                handler?.Invoke(ex);
                if (!(ex is ConstraintException))
                    MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            };

            viewModel.PropertyChanged += OnViewModelPropertyChanged;
            // The handler is detached on close so that a view model that outlives the form stops
            // calling into it.
            FormClosed += (s, e) => viewModel.PropertyChanged -= OnViewModelPropertyChanged;
            Load += (s, e) =>
            {
                // InitCommand runs first so that DataSourceKontonummern exists before the grid is
                // bound; ShowPage then sets the first page and the button states.
                viewModel.InitCommand.Execute(null);
                konten.DataSource = viewModel.DataSourceKontonummern;
                ShowPage();
            };
        }

        private void Ausführen()
        {
            processFailed = false;
            // The check below sees a failure only when the handler ran during this Execute call.
            viewModel.ProcessCommand.Execute(null);
            if (!processFailed)
            {
                // DialogResult OK lets the caller tell a completed change from a cancel.
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(UmsatzsteuerWizardViewModel.CurrentPage):
                case nameof(UmsatzsteuerWizardViewModel.IsValidPage):
                    ShowPage();
                    break;
                case nameof(UmsatzsteuerWizardViewModel.KontonummernWarnungText):
                    warnung.Text = StripMarkup(viewModel.KontonummernWarnungText);
                    // The label turns Firebrick while KontennummernFehler is above zero, since the
                    // stripped text has lost its colour markup.
                    warnung.ForeColor = viewModel.KontennummernFehler > 0 ? Color.Firebrick : SystemColors.ControlText;
                    break;
                case nameof(UmsatzsteuerWizardViewModel.ZusammenfassungText):
                    // Bare \n becomes \r\n for the TextBox. Text that already had \r\n becomes
                    // \r\r\n after the first Replace, and the second Replace folds that back:
                    // "a\r\nb" gives "a\r\r\nb", then "a\r\nb".
                    zusammenfassung.Text = (viewModel.ZusammenfassungText ?? string.Empty).Replace("\n", Environment.NewLine).Replace("\r\r", "\r");
                    break;
                case nameof(UmsatzsteuerWizardViewModel.DataSourceKontonummern):
                    konten.DataSource = viewModel.DataSourceKontonummern;
                    break;
                case nameof(UmsatzsteuerWizardViewModel.ShowOnlyRowErrors):
                    FilterKonten();
                    break;
            }
        }

        private void ShowPage()
        {
            var page = pages[(int)viewModel.CurrentPage];
            // The page is swapped only when a different one is due, so a mere IsValidPage change
            // does not remove and re-add the page being edited.
            if (host.Controls.Count != 1 || host.Controls[0] != page)
            {
                host.Controls.Clear();
                host.Controls.Add(page);
            }
            bool last = viewModel.CurrentPage == Pages.ProcessZusammenfassung;
            // PrevCommand needs a page to go back to; the form counts the forward steps.
            zurück.Enabled = history > 0;
            weiter.Enabled = !last && viewModel.IsValidPage;
            ausführen.Enabled = last && viewModel.IsValidPage;
            // Enter runs Weiter on the ordinary pages and Ausführen on the summary page.
            AcceptButton = last ? ausführen : weiter;
        }

        private void FilterKonten()
        {
            if (viewModel.DataSourceKontonummern == null)
                return;
            // The current cell is cleared first because a bound DataGridView does not allow the
            // row holding the current cell to be hidden.
            konten.CurrentCell = null;
            foreach (DataGridViewRow gridRow in konten.Rows)
            {
                // Only rows bound to a DataRowView are touched. A row is visible when the filter
                // is off or its DataRow has errors.
                if (gridRow.DataBoundItem is DataRowView view)
                    gridRow.Visible = !viewModel.ShowOnlyRowErrors || view.Row.HasErrors;
            }
        }

        private Control OffsetPage()
        {
            // The range is whole numbers from -99,999,999 to 99,999,999, which fits in the int
            // cast below.
            var offset = new NumericUpDown { Minimum = -99999999, Maximum = 99999999, Width = 120 };
            offset.ValueChanged += (s, e) => viewModel.OffsetNewKontonummer = (int)offset.Value;
            var übernehmen = new Button { Text = "Versatz übernehmen", AutoSize = true };
            // The offset goes to the selected rows, or to all rows when none is selected.
            übernehmen.Click += (s, e) =>
            {
                // The offset is written again here so that the command works with the value shown
                // at the click.
                viewModel.OffsetNewKontonummer = (int)offset.Value;
                // SelectedRows holds only rows selected whole, for example by their header; if
                // only single cells are selected it stays empty and the offset goes to every row.
                var selected = konten.SelectedRows.Cast<DataGridViewRow>()
                    .Select(r => (r.DataBoundItem as DataRowView)?.Row).Where(r => r != null).ToArray();
                if (selected.Length == 0 && viewModel.DataSourceKontonummern != null)
                    selected = viewModel.DataSourceKontonummern.Rows.Cast<DataRow>().ToArray();
                viewModel.ProcessOffsetCommand.Execute(selected);
                // Refresh repaints the grid so that changed numbers and error marks show.
                konten.Refresh();
            };
            var prüfen = new Button { Text = "Prüfen", AutoSize = true };
            prüfen.Click += (s, e) => { viewModel.VerifyKontonummernCommand.Execute(null); konten.Refresh(); };
            var nurFehler = Check("Nur Zeilen mit Fehlern anzeigen", nameof(viewModel.ShowOnlyRowErrors));

            var top = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            top.Controls.AddRange(new Control[] { new Label { Text = "Versatz für neue Kontonummern:", AutoSize = true, Padding = new Padding(0, 6, 0, 0) }, offset, übernehmen, prüfen, nurFehler });
            var bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            bottom.Controls.Add(warnung);
            // This sets the starting text, before any change notification has arrived.
            warnung.Text = StripMarkup(viewModel.KontonummernWarnungText);

            // The grid is added before top and bottom, so those two dock first and the grid fills
            // the space between them.
            var panel = new Panel { Dock = DockStyle.Fill };
            panel.Controls.Add(konten);
            panel.Controls.Add(top);
            panel.Controls.Add(bottom);
            return panel;
        }

        private Control SummaryPage()
        {
            // The summary page's validity depends on this confirmation box, which is bound to
            // Confirm.
            var bestätigen = Check("Ich habe die Zusammenfassung geprüft und möchte die Änderung ausführen.", nameof(viewModel.Confirm));
            bestätigen.Dock = DockStyle.Bottom;
            var panel = new Panel { Dock = DockStyle.Fill };
            panel.Controls.Add(zusammenfassung);
            panel.Controls.Add(bestätigen);
            // The heading uses the form's own font in bold.
            panel.Controls.Add(new Label { Text = "Zusammenfassung", AutoSize = true, Dock = DockStyle.Top, Font = new Font(Font, FontStyle.Bold) });
            return panel;
        }

        private static Control Page(params Control[] rows)
        {
            // With WrapContents off and TopDown flow the rows stay in one column, and AutoScroll
            // scrolls a page that is too long.
            var page = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
            page.Controls.AddRange(rows);
            return page;
        }

        /// <summary>
        /// A MaximumSize width of 680 with height 0 makes the auto-sized label wrap at 680 pixels.
        /// </summary>
        private static Label Note(string text) => new Label { Text = text, AutoSize = true, MaximumSize = new Size(680, 0), Padding = new Padding(0, 0, 0, 8) };

        private static Control Row(string caption, Control editor)
        {
            var row = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.LeftToRight };
            // The fixed caption width of 220 lines up the editors of all rows.
            row.Controls.Add(new Label { Text = caption, Width = 220, Padding = new Padding(0, 6, 0, 0) });
            row.Controls.Add(editor);
            return row;
        }

        private Control Number(string property)
        {
            // The editor takes 0 to 100 with two decimals and steps by 0.5; the binding with
            // formatting enabled converts between the editor's decimal and the property type.
            var editor = new NumericUpDown { DecimalPlaces = 2, Maximum = 100, Increment = 0.5m, Width = 100 };
            editor.DataBindings.Add(nameof(NumericUpDown.Value), viewModel, property, true, DataSourceUpdateMode.OnPropertyChanged);
            return editor;
        }

        private Control ReadOnlyNumber(string property)
        {
            var editor = (NumericUpDown)Number(property);
            editor.ReadOnly = true;
            // With Increment 0, the arrows leave the read-only value unchanged.
            editor.Increment = 0;
            return editor;
        }

        private CheckBox Check(string text, string property)
        {
            var box = new CheckBox { Text = text, AutoSize = true };
            // Formatting is off, so the bound property must be a bool.
            box.DataBindings.Add(nameof(CheckBox.Checked), viewModel, property, false, DataSourceUpdateMode.OnPropertyChanged);
            return box;
        }

        private RadioButton Radio(string text, string property)
        {
            var radio = new RadioButton { Text = text, AutoSize = true };
            // Both radios of a page sit in one container, so checking one unchecks the other, and
            // each writes its state to its own property.
            radio.DataBindings.Add(nameof(RadioButton.Checked), viewModel, property, false, DataSourceUpdateMode.OnPropertyChanged);
            return radio;
        }

        /// <summary>
        /// The view model marks the warning with DevExpress markup (&lt;color=red&gt;&lt;B&gt;…);
        /// the plain label shows the text and colours it itself.
        /// </summary>
        private static string StripMarkup(string text) => Regex.Replace(text ?? string.Empty, "<[^>]*>", string.Empty);
    }
}
