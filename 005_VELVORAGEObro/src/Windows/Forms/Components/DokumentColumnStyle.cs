/*
 * Provides a narrow grid column that links each row to a stored document and takes over the
 * combo's form-opening event. When a cell is clicked and holds an int id, that document opens.
 * When the cell holds no id and AllowNew is set, the column raises AddingNewDokument, which may
 * cancel, and requires the row to be saved. It then lets the user pick a file, adds it to the
 * document store with the row's "Datum", and writes the returned id into "#Dokument".
 * OnBeforePaint gives empty, editable cells a window background when the BSDOKU module is
 * licensed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.Lizenzen;
using VELVORA.Ressource;
using VELVORA.Core.Forms.Components;

namespace VELVORA.GEObüro.Windows.Forms.Components {
    public class DokumentColumnStyle:GBDataGridImageColumnStyle {
        public event System.ComponentModel.CancelEventHandler AddingNewDokument;

        bool allowNew;

        [DefaultValue(false)]
        public bool AllowNew {
            get { return allowNew; }
            set { allowNew = value; }
        }

        /// <summary>
        /// Both the edit combo and the column are read-only, so a value can only change through
        /// Dokument_ComboboxTypFormOpening.
        /// </summary>
        public DokumentColumnStyle() : base(new GBComboBoxImageDokument()) {
            ((ReadOnlyComboBox)(GBComboBoxImageDokument)edit).ReadOnly=true;
            ComboboxTypFormOpening += new CancelEventHandler(Dokument_ComboboxTypFormOpening);
            Width = 20;
            ReadOnly=true;
        }

        protected override void OnBeforePaint(object row, ref System.Drawing.Brush backBrush, ref System.Drawing.Brush foreBrush, ref object val) {
			base.OnBeforePaint (row, ref backBrush, ref foreBrush, ref val);
			if(this.MappingName=="#Dokument") {
				DataRowView dataRow=row as DataRowView;
				// Only rows with no document (DBNull) in an editable column get the window brush;
				// rows that have an id keep the base colours.
				if(GEObüroMain.LizenzManager.Module.BSDOKU && dataRow["#Dokument"] is DBNull && !ReadOnly) {
					backBrush=SystemBrushes.Window;
				}
			}
        }

        private void Dokument_ComboboxTypFormOpening(object sender, CancelEventArgs e) {
            CustomDataGrid grid = this.DataGridTableStyle.DataGrid as CustomDataGrid;
            if(grid.Hti.Type==DataGrid.HitTestType.Cell) {
                int colNr = grid.Hti.Column;
                // Work continues only for a cell hit on the "#Dokument" column of the first table
                // style; a row index at or past the currency manager's Count is ignored.
                if(grid.TableStyles[0].GridColumnStyles[colNr].MappingName == "#Dokument" && grid.Hti.Row<grid.CurrencyManager.Count) {
                    object dokID=((GBDataGridComboBoxColumn)grid.TableStyles[0].GridColumnStyles[colNr]).GetValue(grid.Hti.Row);
                    if(dokID is int) {
                        DokumentenManagement.Instance.OpenDokument((int)dokID,false,true);
                    } else if(allowNew) {
                        // If a subscriber sets Cancel, nothing is added, and the early return also
                        // skips the e.Cancel assignment at the end.
                        if(AddingNewDokument!=null) {
                            CancelEventArgs evt=new CancelEventArgs(false);
                            AddingNewDokument(this, evt);
                            if(evt.Cancel) {
                                return;
                            }
                        }
                        DataRowView dataRow=grid.CurrencyManager.Current as DataRowView;
                        // A detached row is not yet part of a table, so the user is told to save
                        // the record first and no file dialog is shown.
                        if(dataRow.Row.RowState==DataRowState.Detached) {
                            GBControl.ShowErrorMessage(grid,VELVORA.GEObüro.ML.ml.ml_string(2334, "Speichern Sie zunächst den Vorgang!"));
                            return;
                        }
                        if(dataRow.DataView.AllowEdit && GEObüroMain.LizenzManager.Module.BSDOKU) {
                            OpenFileDialog dlg=new OpenFileDialog();
                            dlg.ShowDialog();
                            // A closed or aborted dialog leaves FileName empty, so nothing is
                            // stored.
                            if(dlg.FileName!=string.Empty) {
                                try {
                                    // Any exception, whether from AddToAblage, from casting
                                    // "Datum" to DateTime or from converting the result to int, is
                                    // shown to the user instead of being thrown.
                                    object result=DokumentenManagement.Instance.AddToAblage(dlg.FileName,false,
                                        (DateTime)((DataRowView)grid.CurrencyManager.Current)["Datum"], null);
                                    ((DataRowView)grid.CurrencyManager.Current)["#Dokument"]=Convert.ToInt32(result);
                                    grid.Refresh();
                                } catch(Exception ex) {
                                    GBControl.ShowErrorMessage(grid,ex.Message);
                                }
                            }
                        }
                    }
                }
            }
            // The combo's own type form is suppressed on every path that reaches here, whether a
            // document was opened, added or nothing matched.
            e.Cancel=true;
        }
    }
}
