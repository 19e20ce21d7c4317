/*
 * Builds a read-only license overview with one row per visible module name from the license
 * manager's module lists, showing license state, maintenance end and how many computers use the
 * module. Init runs only outside design time and fills the grid once, and SetSelect does nothing,
 * so no select request replaces that content. Clicking a data row opens a dialog listing the
 * computers that use the module.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms.Components;
using VELVORA.Ressource;
using VELVORA.Core.Forms.Components;
using VELVORA.Win32API;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Zeigt die Modulliste mit Angaben zur Lizenz, Wartung, Anzahl
    /// freier und benutzter Rechner, etc.
    /// </summary>
    public class LizenzListe : GBBasisListe
    {
        #region private und protected Felder
        /// <summary>
        /// Maps each module name to an ArrayList of every visible Modul entry with that name,
        /// gathered across all lists in Module.Values; Init takes the first entry for display and
        /// the count for the usage column.
        /// </summary>
        private Hashtable hash = new Hashtable();
        private DataTable table = new DataTable();
        #endregion

        #region Konstruktoren und Initialisierungen
        /// <summary>
        /// Erstellt die Tabelle für die Anzeige der Module.
        /// </summary>
        public LizenzListe()
        {
            // Dieser Aufruf ist für den Windows Form-Designer erforderlich.
            InitializeComponent();
            if (!GEObüroMain.DesignTime)
                Init();
        }

        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).BeginInit();
            this.GBControlConvertedLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // Grid
            // 
            this.Grid.Click += new System.EventHandler(this.Grid_Click);
            // 
            // GBControlConvertedLayout
            // 
            this.GBControlConvertedLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(995, 29, 371, 924);
            this.GBControlConvertedLayout.OptionsFocus.AllowFocusGroups = false;
            this.GBControlConvertedLayout.OptionsFocus.EnableAutoTabOrder = false;
            this.GBControlConvertedLayout.OptionsSerialization.DiscardOldItems = true;
            this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemText = false;
            this.GBControlConvertedLayout.Controls.SetChildIndex(this.ansicht, 0);
            this.GBControlConvertedLayout.Controls.SetChildIndex(this.Grid, 0);
            this.EnableAnsichten = false;
            this.Name = "LizenzListe";
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).EndInit();
            this.GBControlConvertedLayout.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region überschriebene Methoden

        public override void SetSelect(VELVORA.Core.Forms.Controls.SelectEventArgs e)
        {
            return;
        }

        private void Init()
        {
            DataRow row;
            hash.Clear();
            foreach (List<Modul> L in GEObüroMain.LizenzManager.Lizenz.Module.Values)
            {
                foreach (Modul M in L)
                {
                    // Hidden modules get no row and are not counted.
                    if (!M.IsHidden)
                    {
                        if (!hash.Contains(M.Name))
                        {
                            ArrayList obj = new ArrayList();
                            obj.Add(M);
                            hash.Add(M.Name, obj);
                        }
                        else
                            (hash[M.Name] as ArrayList).Add(M);
                    }
                }
            }

            // ReadOnly is lifted while the table is built and bound, then set back to true at the
            // end.
            ReadOnly = false;
            ds = new DataSet();
            DataTable table = new DataTable();
            table.Columns.Add("Status", typeof(int));
            table.Columns.Add("Modul", typeof(string));
            table.Columns.Add("Bezeichnung", typeof(string));
            table.Columns.Add("Lizenz", typeof(string));
            table.Columns.Add("Wartung bis", typeof(string));
            table.Columns.Add("In Benutzung", typeof(string));
            table.Columns.Add("_Sortierung", typeof(int));
 
            foreach (string s in hash.Keys)
            {
                row = table.NewRow();
                ArrayList A = hash[s] as ArrayList;
                Modul M = (A[0] as Modul);
                row["Modul"] = s;
                row["Bezeichnung"] = M.Bezeichnung;
                // The status codes match LizenzStatusComboBox: 0 for an unlimited license, 1 while
                // LizenzBis is later than now, 2 once it has passed. Example: LizenzBis tomorrow
                // gives 1. The DataTable converts the strings to the int column type.
                if (M.IsUnbegrenztZugelassen)
                {
                    row["Lizenz"] = "unbegrenzt";
                    row["Status"] = "0";
                }
                else
                {
                    row["Lizenz"] = M.LizenzBis.ToShortDateString();
                    if (M.LizenzBis > DateTime.Now)
                    {
                        row["Status"] = "1";
                    }
                    else
                    {
                        row["Status"] = "2";
                    }
                }
               
                row["Wartung bis"] = (M.WartungBis == DateTime.MaxValue ? "unbegrenzt" : M.WartungBis.ToShortDateString());
                string[] L = GEObüroMain.LizenzManager.Lizenz.ListComputers(s);
                // Example: 3 entries named X and 2 computers returned by ListComputers("X") give
                // "2 von 3".
                row["In Benutzung"] = L.Length.ToString() + " von " + A.Count.ToString();

                // VPNAME sorts first and BSGRUND second; all other modules follow, ordered by name
                // through the sort set below.
                if (s == "VPNAME")
                {
                    row["_Sortierung"] = 0;
                }
                else if (s == "BSGRUND")
                {
                    row["_Sortierung"] = 1;
                }
                else
                {
                    row["_Sortierung"] = 2;
                }
                       
                table.Rows.Add(row);
            }
            ds.Tables.Clear();
            ds.Tables.Add(table);
            setDataSource(table);

            // The sort is set on the DataView behind the currency manager only after the table is
            // bound, so it applies to the view the grid shows.
            activateCurrentAnsicht();

            (DataGrid.CurrencyManager.List as DataView).Sort = "_Sortierung, Modul";

            ReadOnly = true;
        }

        protected override CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, CustomDataGridColumnStyle cs)
        {
            // The status column is matched case-insensitively and drawn as an icon column.
            if (c.ColumnName.ToLower().Equals("status"))
            {
                cs = new GBDataGridImageColumnStyle(new LizenzStatusComboBox());
            }
            return base.CreateColumnStyle(c, cs);
        }

        #endregion

        #region Events

        private void Grid_Click(object sender, EventArgs e)
        {
            // A click outside a data row, such as on a header, returns without opening the dialog.
            if (Grid.Hti.Row < 0)
                return;
            // set cell explicity as clicking on column header may have changed it silently
            Grid.CurrentCell = new DataGridCell(Grid.Hti.Row, Grid.Hti.Column);
            DataRowView drv = Grid.CurrencyManager.Current as DataRowView;
            if (drv == null)
                return;

            string modulName = drv["modul"].ToString();
            using (ListComputerForm frmList = new ListComputerForm())
            {
                frmList.SetComputer(GEObüroMain.LizenzManager.Lizenz.ListComputers(modulName));
                frmList.ShowDialog(this);
            }
        }
        #endregion
    }
    
    public class LizenzStatusComboBox : PredefinedImageComboBox
    {
        public LizenzStatusComboBox()
        {
            // The values 0, 1 and 2 pair with the Status codes set in Init.
            Items.Add(new PredefinedImageComboBoxItem(ml.ml_string(1696, "gekauft"), 0, Icons16.Tick_16x16));
            Items.Add(new PredefinedImageComboBoxItem(ml.ml_string(1697, "Demo"), 1, Icons16.Information_16x16));
            Items.Add(new PredefinedImageComboBoxItem(ml.ml_string(1698, "Demo abgelaufen"), 2, Icons16.Warning_16x16));
            MergeDisplayTable();
        }
    }
}
