/*
 * Connects to Outlook when the dialog loads, fills the address-list box from GBAdressliste and
 * hands the OutlookAdressSync object the Outlook instance and the form itself. Each button runs
 * its step through Ausführen, which first stores the entry IDs of the checked contact folders in
 * the sync object's SyncIDs and catches any failure. The form implements IFortschrittsController
 * so that the steps can drive its progress bar. The sync object belongs to the form and is
 * disposed with it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.IO;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace VELVORA.GEObüro.Windows.Forms
{
    /// <summary>
    /// The address exchange with Outlook: the contact folders of the running Outlook are shown
    /// as a tree; the checked ones are imported as addresses, take the addresses of the chosen
    /// address list (the first checked folder), are synchronised with the linked addresses, or
    /// have their links reset. The progress of each step shows in the bar at the bottom.
    /// </summary>
    public class OutlookSyncForm : BaseForm, IFortschrittsController
    {
        /// <summary>
        /// Before each step, Ausführen overwrites SyncIDs and Exportieren sets AdresslisteID, so
        /// the sync object always sees the current choices in the dialog.
        /// </summary>
        private readonly OutlookAdressSync adressSync = new OutlookAdressSync();
        private readonly OutlookTreeView outlookTreeView;
        private readonly ComboBox comboBoxAdressliste;
        private readonly ProgressBar progressBar;
        private readonly FlowLayoutPanel panelButtons;
        /// <summary>
        /// Set by Verbinden and used there to enable the step buttons; it stays false when Outlook
        /// or its folders cannot be reached.
        /// </summary>
        private bool verbunden;

        public OutlookSyncForm()
        {
            Text = "Outlook-Abgleich";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(520, 420);

            outlookTreeView = new OutlookTreeView { Dock = DockStyle.Fill, Type = OutlookTreeView.FolderTypes.Kontake };

            panelButtons = new FlowLayoutPanel { Dock = DockStyle.Right, FlowDirection = FlowDirection.TopDown, Width = 130, Padding = new Padding(6) };
            // Import, Export and Zurücksetzen need at least one checked folder; Abgleichen passes
            // false, so it also runs with none checked, and its result goes to SyncMessage.
            AddButton("Importieren", () => Ausführen(() => adressSync.Import()));
            AddButton("Exportieren", Exportieren);
            AddButton("Abgleichen", () => Ausführen(() => adressSync.SyncMessage(adressSync.Sync()), false));
            AddButton("Zurücksetzen", () => Ausführen(() => adressSync.Reset()));
            var buttonSchließen = new Button { Text = "Schließen", Width = 115, DialogResult = DialogResult.Cancel };
            panelButtons.Controls.Add(buttonSchließen);
            // Makes Escape close the dialog; Verbinden also compares against it so this button
            // stays enabled without Outlook.
            CancelButton = buttonSchließen;

            // The first row holds the label and the list box, the second row holds the progress
            // bar across both columns.
            var panelUnten = new TableLayoutPanel { Dock = DockStyle.Bottom, Height = 56, ColumnCount = 2, Padding = new Padding(6) };
            panelUnten.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            panelUnten.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            comboBoxAdressliste = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill, DisplayMember = "Name", ValueMember = "ID" };
            progressBar = new ProgressBar { Dock = DockStyle.Fill };
            panelUnten.Controls.Add(new Label { Text = "Adressliste (Export):", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            panelUnten.Controls.Add(comboBoxAdressliste, 1, 0);
            panelUnten.Controls.Add(progressBar, 0, 1);
            panelUnten.SetColumnSpan(progressBar, 2);

            // Docking runs in reverse order of adding, so the tree, added first, is docked last
            // and fills only the space the right and bottom panels leave.
            Controls.Add(outlookTreeView);
            Controls.Add(panelButtons);
            Controls.Add(panelUnten);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Keeps the designer from querying the database or starting Outlook.
            if (!DesignMode)
            {
                LadeAdresslisten();
                Verbinden();
            }
        }

        private void AddButton(string text, Action aktion)
        {
            var button = new Button { Text = text, Width = 115 };
            button.Click += (sender, e) => aktion();
            panelButtons.Controls.Add(button);
        }

        private void LadeAdresslisten()
        {
            var adresslisten = new DataTable();
            using (var da = GBDB.Instance.CreateDataAdapter("select ID, Name from GBAdressliste order by Name"))
            {
                da.Fill(adresslisten);
            }
            // Because ValueMember is "ID", SelectedValue gives the ID column of the chosen row, or
            // null when the table is empty.
            comboBoxAdressliste.DataSource = adresslisten;
        }

        /// <summary>
        /// Takes the running Outlook, else starts it, and shows its folders. Without Outlook the
        /// steps stay disabled.
        /// </summary>
        private void Verbinden()
        {
            try
            {
                Outlook.Application outlook;
                try
                {
                    // GetActiveObject throws a COMException when no Outlook is running, and only
                    // then is a new instance started.
                    outlook = (Outlook.Application)Marshal.GetActiveObject("Outlook.Application");
                }
                catch (COMException)
                {
                    outlook = new Outlook.ApplicationClass();
                }
                adressSync.Init(outlook, this, this);
                outlookTreeView.ReloadItems(outlook.GetNamespace("MAPI").Folders);
                verbunden = true;
            }
            catch (Exception ex)
            {
                verbunden = false;
                MessageBox.Show(this, "Outlook kann nicht erreicht werden.\n" + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Runs after success and after failure alike, so the button states always match
            // verbunden.
            foreach (Control button in panelButtons.Controls)
            {
                button.Enabled = verbunden || button == CancelButton;
            }
        }

        /// <summary>
        /// The addresses of the chosen list go into the first checked folder.
        /// </summary>
        private void Exportieren()
        {
            // Fails when no list is selected or the value is not an int; the export then does not
            // start.
            if (!(comboBoxAdressliste.SelectedValue is int adresslisteId))
            {
                MessageBox.Show(this, "Bitte wählen Sie die Adressliste, die exportiert werden soll.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            adressSync.AdresslisteID = adresslisteId;
            Ausführen(() => adressSync.Export());
        }

        /// <summary>
        /// Runs a step on the checked contact folders (the synchronisation walks all of them);
        /// a failure is shown and ends the step.
        /// </summary>
        private void Ausführen(Action schritt, bool nurGewählteOrdner = true)
        {
            // Also set for Abgleichen, where it may stay empty.
            adressSync.SyncIDs = outlookTreeView.CheckedTypeFolders.Select(folder => folder.EntryID).ToArray();
            if (nurGewählteOrdner && adressSync.SyncIDs.Length == 0)
            {
                MessageBox.Show(this, "Bitte wählen Sie mindestens einen Kontakte-Ordner aus.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            Cursor = Cursors.WaitCursor;
            try
            {
                schritt();
            }
            catch (Exception ex)
            {
                // A step that failed halfway must not leave a partly filled bar behind.
                ResetFortschritt();
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        #region IFortschrittsController

        public void InitFortschritt(int maxWert)
        {
            progressBar.Minimum = 0;
            // A negative count is clamped to 0, giving an empty bar whose minimum and maximum are
            // both 0.
            progressBar.Maximum = Math.Max(maxWert, 0);
            // Set after Maximum so the value is always in range.
            progressBar.Value = 0;
        }

        public void NextStepFortschritt()
        {
            // Extra calls stop at the maximum: with Maximum 10, an eleventh call leaves the value
            // at 10.
            if (progressBar.Value < progressBar.Maximum)
            {
                progressBar.Value++;
                // The step runs on the UI thread; without this the bar would not repaint until the
                // step ended.
                Application.DoEvents();
            }
        }

        public void ResetFortschritt()
        {
            progressBar.Value = 0;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The sync object is only disposed on an explicit dispose, not from the finalizer
                // path.
                adressSync.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
