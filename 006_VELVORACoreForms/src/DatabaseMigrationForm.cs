/*
 * Shows the migration steps as a read-only checked list and runs the migrator when Start is
 * pressed, following its progress through the migrator's events. On Load the steps fill the list
 * and set the progress bar's maximum. During the run, ProcessingItem marks the matching step as
 * running and ProcessedItem checks it and advances the bar. A successful run, or Skip, closes the
 * form with DialogResult.OK. A DatabaseMigrationException keeps the form open and shows the error
 * panel.
 */
using System;
using System.Collections.Generic;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

using VELVORA.Core.Forms.Views;
using MultiLang;

namespace VELVORA.Core.Forms {
    public partial class DatabaseMigrationForm : XtraForm  {
        /// <summary>
        /// Supplies Process and the two per-step events. InitProgressbar dereferences it without a
        /// null check, so it must be set by the time Load runs.
        /// </summary>
        private readonly IMigrationItemProcessor migrator;
        private readonly bool allowSkip;
        private KeyValuePair<Guid, string>[] processMigrationItems;

        private DatabaseMigrationForm() {
            InitializeComponent();
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="migrator">
        /// <see cref="DatabaseMigrator"/> oder <see cref="Data.DatabaseMigrationSorter"/>
        /// </param>
        /// <param name="allowSkip">
        /// Überspringen-Button anzeigen
        /// </param>
        /// <param name="processMigrationItems">
        /// Liste mit Schritten für die Migration
        /// </param>
        public DatabaseMigrationForm(IMigrationItemProcessor migrator, bool allowSkip, KeyValuePair<Guid, string>[] processMigrationItems) 
            : this() {
            
            this.migrator = migrator;
            this.allowSkip = allowSkip;
            this.processMigrationItems = processMigrationItems; 
        }

        /// <summary>
        /// The list must be filled before the run, because both event handlers look steps up in it
        /// by Guid. Returns early in design mode, so the migrator is never touched there.
        /// </summary>
        private void DatabaseMigrationForm_Load(object sender, EventArgs e) {
            if (Designer.DesignMode) {
                return;
            }
            AddItemsToCheckList(processMigrationItems);
            InitProgressbar(processMigrationItems);
            ShowSkipButton();
            SetVersionToTitle();
        }

        private void ShowSkipButton() {
            buttonÜberspringen.Visible = allowSkip;
        }
   
        private void InitProgressbar(KeyValuePair<Guid, string>[] items) {
            // One unit per step, matching the designer's Step of 1. With 5 items, each
            // ProcessedItem adds 1 and the bar is full after the fifth.
            progressBarControl1.Properties.Maximum = items.Length;
            migrator.ProcessingItem += migrator_ProcessingItem;
            migrator.ProcessedItem += migrator_ProcessedItem;
        }

        private void AddItemsToCheckList(KeyValuePair<Guid, string>[] items) {
            foreach (KeyValuePair<Guid, string> item in items) {
                AddItemToCheckList(item);
            }
        }
        private void AddItemToCheckList(KeyValuePair<Guid, string> item) {
            checkedListBoxControlMigrationSteps.Items.Add(item.Key, item.Value, CheckState.Unchecked, true);
        }

        private void SetVersionToTitle() {
            string version = migrator?.DbVersion;
            if (string.IsNullOrEmpty(version))
                return;

            Text += ml.ml_string(4576, " ab ")  + version;
        }

        /// <summary>
        /// Linear scan giving the zero-based position of the item whose value equals the Guid. Each
        /// value holds a boxed Guid, and Equals compares it by value.
        /// </summary>
        private int GetIndexByGuid(object guid){
            int index = -1;
            foreach (CheckedListBoxItem item in checkedListBoxControlMigrationSteps.Items) {
                index++;
                if (item.Value.Equals(guid)) {
                    break;
                }
            }
            return index;
        }

        private void migrator_ProcessingItem(object sender, DatabaseMigrationEventArgs e) {
            int index =GetIndexByGuid(e.Guid);
            var item = GetItem(index);
            SetStateToProcessing(index, item);
        }

        private void SetStateToProcessing(int index, CheckedListBoxItem item) {
            // Process runs synchronously inside the Start click handler. DoEvents lets the list
            // repaint and scroll to the running step before that step's work goes on.
            item.CheckState = CheckState.Indeterminate;
            checkedListBoxControlMigrationSteps.MakeItemVisible(index);
            System.Windows.Forms.Application.DoEvents();
        }
        private CheckedListBoxItem GetItem(int index) {
            return checkedListBoxControlMigrationSteps.Items[index];
        }

        private void migrator_ProcessedItem(object sender, DatabaseMigrationEventArgs e) {
            int index = GetIndexByGuid(e.Guid);
            CheckedListBoxItem item = GetItem(index);
            SetStateToProcessed(item);
        }

        private void SetStateToProcessed(CheckedListBoxItem item) {
            item.CheckState = CheckState.Checked;
            progressBarControl1.Increment(1);
            System.Windows.Forms.Application.DoEvents();
        }

        private void buttonStart_Click(object sender, System.EventArgs e) {
            MigrateAllItems();
        }

        private void MigrateAllItems() {
            // Buttons are disabled before the run starts. Unchecking clears marks left by an
            // earlier attempt.
            PreventClickOnButton();
            MarkAllMigrationItemsToProcessable();

            InitWaitForm();
            try {
                Migrate();
                MarkForMigrationSuccess();
                Close();
            }
            catch (DatabaseMigrationException exception) {
                string errorText = CreateErrorText();
                SetErrorText(exception, errorText);
                ShowErrorText();
            }
            // Runs after a failed run. Start is not re-enabled, so only Cancel, now labelled
            // Beenden, and Skip remain.
            AllowClickOnButton();
            SetCancelButtonTextForFinish();
        }
        private void InitWaitForm() {
            WaitView.ParentForm = this;
        }
        private void SetCancelButtonTextForFinish() {
            buttonCancel.Text = "Beenden";
        }
        private void MarkForMigrationSuccess() {
            DialogResult = DialogResult.OK;
        }

        private void Migrate() {
            migrator.Process();
        }

        private void MarkAllMigrationItemsToProcessable() {
            checkedListBoxControlMigrationSteps.UnCheckAll();
        }

        private string CreateErrorText() {
            return "\r\nGuid: {0}\r\nName: {1}\r\nInfo: {2}\r\nFehler: {3}";
        }

        private void ShowErrorText() {
            // The designer shows only the list panel, so the error text box stays hidden until
            // both panels are switched on.
            splitContainerControl1.PanelVisibility = SplitPanelVisibility.Both;
        }

        private void SetErrorText(DatabaseMigrationException exception, string errorText) {
            // A null Info becomes an empty string. A null InnerException also prints as nothing,
            // because string.Format writes null arguments as empty.
            textBoxError.Text = string.Format(
                errorText, 
                exception.Guid,
                exception.Name,
                exception.Info ?? "", 
                exception.InnerException);
        }

        private void AllowClickOnButton() {
            buttonCancel.Enabled = true;
            buttonÜberspringen.Enabled = true;
        }

        private void PreventClickOnButton() {
            buttonCancel.Enabled = false;
            buttonStart.Enabled = false;
            buttonÜberspringen.Enabled = false;
        }

        private void buttonÜberspringen_Click(System.Object sender, System.EventArgs e) {
            // Skipping reports OK, the same result as a successful migration.
            MarkForMigrationSuccess();
            Close();
        }
    }
}
