/*
 * Lists GBÜberweisung rows, either transfers or direct debits, filtered by the current firm and by
 * whether they were executed. The constructor builds the context menu and column captions and
 * hooks the firm filter. It also resolves IGeldTransferInfo and GeldTransferController from a
 * short-lived Autofac container. SetSelect composes the SQL from the radio button, the firm and
 * the checkbox. AfterSelect lets the controller auto-complete rows and then saves them. CheckAll
 * adds the controller's validation. Column hooks make executed rows read-only, limit SEPA fields
 * to SEPA accounts, reject past due dates and normalise text. Export saves first, writes through
 * the controller, opens the export folder and reloads the list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using Autofac;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.IO;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Extensions;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.GeldTransfer;
using VELVORA.GEObüro.GeldTransfer.Data;
using VELVORA.GEObüro.GeldTransfer.IO;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms.Components;
using ml = VELVORA.GEObüro.ML.ml;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    internal class GBÜberweisungsliste : GBBasisListe
    {
        private readonly IGeldTransferInfo info;
        private GBDateTimePicker dateTimeAusführungsBereich;
        private GBRadioButton radioÜberweisung;
        private GBRadioButton radioLastschrift;
        private GBCheckBox AusgeführteAnzeigen;
        private Core.Forms.Controls.GBButton btnDTAUSDatei;
        private readonly ContextMenuItem ausgeführtLöschen;
        private readonly GeldTransferController controller;
        /// <summary>
        /// Holds the Fällig value captured before an edit, so AfterCommit_Fällig can restore it.
        /// </summary>
        private DateTime tempdt;
        private readonly Firma firma = new Firma(null);

        public GBÜberweisungsliste()
        {
            InitializeComponent();

            // In design mode the rest of the setup, which touches the main form and the database,
            // is skipped; info and controller then stay null.
            if (System.Windows.Forms.Designer.DesignMode)
                return;

            ((CustomDataGrid)DataGrid).AllowNew = false;
            // Menu entry that clears Ausgeführt on rows (see menuEdit_Click).
            ausgeführtLöschen = MenuItemFactory.CreateContextMenuItem(ml.ml_string(2047, "zurücksetzen"), menuEdit_Click, -1, "GEObüroMain");
            Grid.ContextMenu = new ContextMenu(new[] { ausgeführtLöschen });
            // Visibility is recomputed on every popup from the grid's current hit test.
            Grid.ContextMenu.Popup += ContextMenu_Popup_ausgeführtLöschen;
            // These captions cover both IBAN/BIC and classic account/bank-code values held in the
            // same columns.
            MappingHeaderTextHash.Add("KONTO", ml.ml_string(4853, "IBAN/Konto"));
            MappingHeaderTextHash.Add("BLZ", ml.ml_string(4854, "BIC/BLZ"));
            HiddenColumns = new[] { "Überweisung", "Rate" };

            if (GEObüroMain.gbform.FirmaFilterCombobox != null)
            {
                // A firm change reloads the list. Dispose removes the handler, because the main
                // form's combobox would otherwise keep referencing this control.
                GEObüroMain.gbform.FirmaFilterCombobox.SelectedIndexChanged += firma_FirmaChanged;
            }

            // Must follow InitializeComponent, which creates the radio buttons, checkbox and
            // button placed here.
            AddControls();

            var builder = new ContainerBuilder();
            // The module receives this control and the transfer radio button.
            builder.RegisterModule(new GeldTransferModule(this, radioÜberweisung));
            // One DbConnectorAdapter over GBDB.Instance per lifetime scope.
            builder.Register(c => new DbConnectorAdapter(GBDB.Instance)).As<IDbConnector>().InstancePerLifetimeScope();

            // The container is built only to resolve the two services kept in the fields.
            using (var container = builder.Build())
            {
                info = container.Resolve<IGeldTransferInfo>();
                controller = container.Resolve<GeldTransferController>();
            }
        }

        private void AddControls() 
        {
            AddControlLinks(radioÜberweisung);
            AddControlLinks(radioLastschrift);
            AddControlLinks(AusgeführteAnzeigen);

            // Cut-off date for export; export_Click unboxes EditValue as DateTime, so NoNullValue
            // keeps it set.
            dateTimeAusführungsBereich = new GBDateTimePicker
            {
                EditValue = DateTime.Today,
                NoNullValue = true,
                Width = 200
            };

            var ctrl = AddControlLinks(this.dateTimeAusführungsBereich);
            ctrl.TextVisible = true;
            ctrl.Text = ml.ml_string(4855, "Ausführen bis:");

            AddControlRechts(btnDTAUSDatei);
        }


        private void firma_FirmaChanged(object sender, EventArgs e)
        {
            OnAktualisieren();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (GEObüroMain.gbform.FirmaFilterCombobox != null)
            {
                GEObüroMain.gbform.FirmaFilterCombobox.SelectedIndexChanged -= firma_FirmaChanged;
            }
        }

        /// <summary>
        /// Wiring made here: the export button calls export_Click, and radioÜberweisung and the
        /// checkbox both lead to Save.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBÜberweisungsliste));
            this.btnDTAUSDatei = new VELVORA.Core.Forms.Controls.GBButton();
            this.radioÜberweisung = new VELVORA.Core.Forms.Controls.GBRadioButton();
            this.radioLastschrift = new VELVORA.Core.Forms.Controls.GBRadioButton();
            this.AusgeführteAnzeigen = new VELVORA.Core.Forms.Controls.GBCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).BeginInit();
            this.GBControlConvertedLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioÜberweisung.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioLastschrift.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AusgeführteAnzeigen.Properties)).BeginInit();
            this.SuspendLayout();

            resources.ApplyResources(this.Grid, "Grid");
            // 
            // GBControlConvertedLayout
            // 
            this.GBControlConvertedLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(995, 29, 371, 924);
            this.GBControlConvertedLayout.OptionsFocus.AllowFocusGroups = false;
            this.GBControlConvertedLayout.OptionsFocus.EnableAutoTabOrder = false;
            this.GBControlConvertedLayout.OptionsSerialization.DiscardOldItems = true;
            this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemText = false;
            resources.ApplyResources(this.GBControlConvertedLayout, "GBControlConvertedLayout");
            this.GBControlConvertedLayout.Controls.SetChildIndex(this.ansicht, 0);
            this.GBControlConvertedLayout.Controls.SetChildIndex(this.Grid, 0);
            // 
            // btnDTAUSDatei
            // 
            resources.ApplyResources(this.btnDTAUSDatei, "btnDTAUSDatei");
            this.btnDTAUSDatei.Name = "btnDTAUSDatei";
            this.btnDTAUSDatei.UseVisualStyleBackColor = false;
            this.btnDTAUSDatei.Click += new System.EventHandler(this.export_Click);
            // 
            // radioÜberweisung
            // 
            resources.ApplyResources(this.radioÜberweisung, "radioÜberweisung");
            this.radioÜberweisung.Name = "radioÜberweisung";
            this.radioÜberweisung.Properties.Caption = resources.GetString("radioÜberweisung.Properties.Caption");
            this.radioÜberweisung.CheckedChanged += radioCheckedChanged;
            // 
            // radioLastschrift
            // 
            resources.ApplyResources(this.radioLastschrift, "radioLastschrift");
            this.radioLastschrift.Name = "radioLastschrift";
            this.radioLastschrift.Properties.Caption = resources.GetString("radioLastschrift.Properties.Caption");
            // 
            // AusgeführteAnzeigen
            // 
            this.AusgeführteAnzeigen.Checked = false;
            resources.ApplyResources(this.AusgeführteAnzeigen, "AusgeführteAnzeigen");
            this.AusgeführteAnzeigen.Name = "AusgeführteAnzeigen";
            this.AusgeführteAnzeigen.Properties.Caption = resources.GetString("AusgeführteAnzeigen.Properties.Caption");
            this.AusgeführteAnzeigen.TabStop = false;
            this.AusgeführteAnzeigen.ThreeState = false;
            this.AusgeführteAnzeigen.UseVisualStyleBackColor = false;
            this.AusgeführteAnzeigen.CheckedChanged += new System.EventHandler(this.AusgeführteAnzeigen_CheckedChanged);
            // 
            // GBÜberweisungsliste
            // 
            this.Controls.Add(this.AusgeführteAnzeigen);
            this.Controls.Add(radioÜberweisung);
            this.Controls.Add(this.radioLastschrift);
            this.Controls.Add(this.btnDTAUSDatei);
            this.Name = "GBÜberweisungsliste";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.btnDTAUSDatei, 0);
            this.Controls.SetChildIndex(this.radioLastschrift, 0);
            this.Controls.SetChildIndex(radioÜberweisung, 0);
            this.Controls.SetChildIndex(this.AusgeführteAnzeigen, 0);
            this.Controls.SetChildIndex(this.GBControlConvertedLayout, 0);
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).EndInit();
            this.GBControlConvertedLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radioÜberweisung.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioLastschrift.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AusgeführteAnzeigen.Properties)).EndInit();
            this.ResumeLayout(false);
        
        }

        public override void InitializeForFirstUsage()
        {
            // SetSelect ignores its argument and builds its own query, so the list is loaded with
            // the current filters.
            SetSelect(null);
            base.InitializeForFirstUsage();
        }

        public override bool CheckAll()
        {
            // A true result means errors. The controller validates only when the base checks pass.
            bool hasError = base.CheckAll();

            if (!hasError)
            {
                hasError = controller.Validate();
            }

            if (hasError)
            {
                ErrorMessage(ml.ml_string(2052, "Beim Speichern sind Fehler aufgetreten"));
            }
            return hasError;
        }

        public override void SetSelect(SelectEventArgs ea)
        {
            // Rows without a firm always appear alongside the current firm's rows. For example,
            // firm 3, direct debit and the checkbox off gives "AND (#Firma IS NULL OR #Firma=3)
            // AND Überweisung = 0 AND Ausgeführt IS NULL". With no current firm, only rows without
            // a firm match.
            string aSQL =
                $@"
select GBÜberweisung.ID,#Adresse,Überweisung
, Empfänger,Betrag,Rate
, GBÜberweisung.Konto,BLZ,Verwendungszweck
, Fällig
, Ausführungstermin
, Ausgeführt
, B2B
, SequenceType
, #Firma
, SepaSignature
from GBÜberweisung 
WHERE Rate IS NOT NULL 
			AND (#Firma IS NULL OR {GetFirmaCond()})
			AND Überweisung = {(radioÜberweisung.Checked ? 1 : 0)}{GetAusgeführtCond()}";

            base.SetSelect(new SelectEventArgs(aSQL));
            // Validation runs after each load; its result is not used here.
            controller.Validate();
        }

        private string GetAusgeführtCond()
        {
            if ((bool)AusgeführteAnzeigen.Checked)
            {
                // With the checkbox on, executed rows are included, so no extra condition is
                // added.
                return "";
            }

            return " AND Ausgeführt IS NULL" ;
        }

        private string GetFirmaCond()
        {
            int? firmaId = firma.GetCurrentFirmaId(true);

            if (firmaId.HasValue)
            {
                return $"#Firma={firmaId.Value}";
            }
            else
            {
                return "#Firma IS NULL";
            }
        }

        protected override void AfterSelect()
        {
            base.AfterSelect();

            // When the controller reports that it auto-completed rows, they are saved at once.
            if (controller.AutoComplete())
            {
                saveChanges();
            }
        }

        protected override bool isReadOnly(CustomDataGridColumnStyle cs, DataRowView row)
        {
            // Executed rows are read-only in every column.
            if (!(row["Ausgeführt"] is DBNull))
            {
                return true;
            }

            var mappingName = cs.MappingName.ToUpper();

            if (mappingName == "B2B" || mappingName == "SEPASIGNATURE" ||  mappingName == "SEQUENCETYPE")
            {
                // These three SEPA-only fields are editable only when the account value counts as
                // SEPA.
                return !IsSepa(row["konto"] as string);
            }
            else
            {
                return base.isReadOnly(cs, row);
            }
        }

        private bool IsSepa(string kontonrText)
        {
            // A non-digit first character marks an IBAN, which starts with a country code. For
            // example, "DE89…" gives true and "1234567" gives false; null or empty also counts as
            // SEPA.
            return string.IsNullOrEmpty(kontonrText) || !Char.IsDigit(kontonrText[0]);
        }

        protected override CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, CustomDataGridColumnStyle cs)
        {
            cs = base.CreateColumnStyle(c, cs);

            switch (c.ColumnName)
            {
                case "Ausgeführt":
                case "#Adresse":
                    cs.ReadOnly = true;
                    break;
                case "Fällig":
                    cs.BeforeEdit += BeforeEdit_Fällig;
                    cs.AfterCommit += AfterCommit_Fällig;
                    break;
                case "Verwendungszweck":
                case "Empfänger":
                    cs.AfterCommit += AfterCommit_VerwendungszweckUndEmpfänger;
                    break;
                case "B2B":
                    ((CheckBox)cs.Control).ThreeState = false;
                    break;
                default:
                    break;
            }

            return cs;
        }

        private void export_Click(object sender, EventArgs e)
        {
            // Pending edits must save first; if saving fails, nothing is exported.
            if (!((FormDetail)FindForm()).SaveChanges(true))
                return;

            try
            {
                controller.Export((DateTime)this.dateTimeAusführungsBereich.EditValue);

                // Opens Explorer at the export folder, then saves the changes the export made and
                // reloads.
                Process.Start("explorer.exe", info.ExportPath);
                SaveChanges();
                SetSelect(null);
            }
            catch (Exception ex)
            {
                // On failure, all unsaved changes in the dataset are discarded.
                this.ds.RejectChanges();

                string message = ex.Message;

                if (ex.InnerException != null)
                {
                    // The inner exception's message is added on a new line, when there is one.
                    message += System.Environment.NewLine + ex.InnerException.Message;
                }
                ErrorMessage(message);
            }
        }

        private void AfterCommit_Fällig(CustomDataGridColumnStyle sender, DataGridColumnStyleEventArgs e)
        {
            DataRowView row = (DataRowView)e.Row;

            if ((DateTime)row["Fällig"] < DateTime.Today)
            {
                DialogResult result = MessageBox.Show(
                                    ml.ml_string(3391, "Sie können keinen Tag wählen der in der Vergangenheit liegt.\nMöchten sie das heutige Datum wählen?"),
                                    ml.ml_string(4856, "Datum liegt in der Vergangenheit"),
                                    MessageBoxButtons.YesNo);
                // Answering No restores the date captured in BeforeEdit_Fällig. For example, if
                // yesterday was typed over next week's date, next week's date comes back.
                row["Fällig"] = result == DialogResult.Yes ? (object)DateTime.Today : tempdt;
            }
        }

        private void AfterCommit_VerwendungszweckUndEmpfänger(CustomDataGridColumnStyle sender, DataGridColumnStyleEventArgs e)
        {
            DataRowView row = (DataRowView)e.Row;
            // The column is looked up by the header text, so this works only where the header
            // equals the column name.
            string columnName = sender.HeaderText;
            // Null cells are left untouched.
            if (row[columnName] is DBNull)
                return;
            string rawValue = (string)row[columnName];
            string normalized = new GeldTransferHelper().Normalize(rawValue);
            row[columnName] = normalized;
        }

        private void BeforeEdit_Fällig(CustomDataGridColumnStyle sender, DataGridBeforeEditEventArgs e)
        {
            var row = (DataRowView)e.Row;
            tempdt = (DateTime)row["Fällig"];
        }


        private void ContextMenu_Popup_ausgeführtLöschen(object sender, EventArgs e)
        {
            // The menu entry shows only when the right-click hit a row header or a cell.
            this.ausgeführtLöschen.Visible = Grid.Hti.Type == System.Windows.Forms.DataGrid.HitTestType.RowHeader
                                                   || Grid.Hti.Type == System.Windows.Forms.DataGrid.HitTestType.Cell;
        }


        private void Save()
        {
            var frm = FindForm() as FormDetail;

            // The list is requeried only after a successful save, so unsaved edits are not lost.
            if (frm.SaveChanges(true))
            {
                this.Requery();
            }

        }

        private void radioCheckedChanged(object sender, EventArgs e)
        {
            // Switching between transfer and direct debit saves pending edits and requeries.
            Save();
        }

        private void AusgeführteAnzeigen_CheckedChanged(object sender, EventArgs e)
        {
            Save();
        }

        private void menuEdit_Click(object sender, EventArgs e)
        {
            // With no selected rows, only the row under the pointer is reset. Its index is checked
            // against the grid's row count first.
            if (Grid.SelectedRows.Length == 0)
            {
                int rowIdx = Grid.Hti.Row;
                if (rowIdx < 0 || rowIdx >= Grid.Rows.Length)
                    return;
                var view = (DataView)Grid.CurrencyManager.List;
                DataRowView drv = view[rowIdx];
                // BeginEdit/EndEdit commit the change to the DataRowView as one edit.
                drv.BeginEdit();
                drv["Ausgeführt"] = DBNull.Value;
                drv.EndEdit();
            }
            else
            {
                // Otherwise Ausgeführt is cleared on every selected row.
                foreach (DataRow row in Grid.SelectedRows)
                {
                    row["Ausgeführt"] = DBNull.Value;
                }
            }
        }
    }
}
