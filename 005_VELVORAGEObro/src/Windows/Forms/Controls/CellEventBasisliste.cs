/*
 * Grid list base that supplies event handlers for subclasses. One handler carries a committed cell
 * value over as the column default for new rows; the other opens the diary form for the current
 * row's employee and date.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Data;
using VELVORA.Core.Forms.Components;
using VELVORA.GEObüro.ML;
using VELVORA.Core.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class CellEventBasisliste : GBBasisListe
    {
        #region Shared Methods

        protected void setDefaultValue_AfterCommit(CustomDataGridColumnStyle cs, DataGridColumnStyleEventArgs e)
        {
            DataRowView row = e.Row as DataRowView;
            // Example: after 5 is committed in a column, new rows of that table start with 5 in
            // it.
            row.Row.Table.Columns[cs.MappingName].DefaultValue = row[cs.MappingName];
        }

        protected void tagebuchAufrufen_Click(object sender, EventArgs e)
        {
            DataRowView current = DataGrid.CurrencyManager.Current as DataRowView;

            if (current == null || current.IsNew)
                return;

            // The employee column may be named #Mitarbeiter or _Mitarbeiter; without either
            // column, nothing happens.
            DataColumn column = current.DataView.Table.Columns["#Mitarbeiter"];
            if (column == null)
                column = current.DataView.Table.Columns["_Mitarbeiter"];

            if (column != null)
            {
                if (current[column.ColumnName] is int && current["Datum"] is DateTime)
                {
                    // When Eigene_Tagebücher is set, only rows whose employee equals
                    // GEObüroMain.MitarbeiterID open the diary; otherwise any row does.
                    if (!GEObüroMain.meineRechte.Eigene_Tagebücher
                        || GEObüroMain.MitarbeiterID.Equals(current[column.ColumnName]))
                    {
                        OnSelected(new SelectEventArgs("Tagebuch", null));
                        var f = GEObüroMain.gbform.FindFormDetail("Tagebuch", true);
                        if (f != null)
                        {
                            // Neue Viewmodel verwenden
                            GBTagebuch tgb = (GBTagebuch)f.ObjektControl;

                            tgb.ViewModel.Load(current[column.ColumnName] as int?, current["Datum"] as DateTime?);
                        }
                    }
                }
            }
        }



        #endregion

        public CellEventBasisliste()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)Grid).BeginInit();
            ((System.ComponentModel.ISupportInitialize)GBControlConvertedLayout).BeginInit();
            ((System.Windows.Forms.Control)GBControlConvertedLayout).SuspendLayout();
            this.SuspendLayout();
            // 
            // GBControlConvertedLayout
            // 
            this.GBControlConvertedLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(995, 29, 371, 924);
            this.GBControlConvertedLayout.OptionsFocus.AllowFocusGroups = false;
            this.GBControlConvertedLayout.OptionsFocus.EnableAutoTabOrder = false;
            this.GBControlConvertedLayout.OptionsSerialization.DiscardOldItems = true;
            this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemText = false;
            ((System.Windows.Forms.Control)this.GBControlConvertedLayout).Controls.SetChildIndex((System.Windows.Forms.Control)ansicht, 0);
            ((System.Windows.Forms.Control)this.GBControlConvertedLayout).Controls.SetChildIndex((System.Windows.Forms.Control)Grid, 0);
            // 
            // CellEventBasisliste
            // 
            this.Name = "CellEventBasisliste";
            ((System.ComponentModel.ISupportInitialize)Grid).EndInit();
            ((System.ComponentModel.ISupportInitialize)GBControlConvertedLayout).EndInit();
            ((System.Windows.Forms.Control)GBControlConvertedLayout).ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
