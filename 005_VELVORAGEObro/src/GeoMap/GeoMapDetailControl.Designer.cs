using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using VELVORA.Core.Data;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Editors;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.GeoMap
{
    public partial class GeoMapDetailControl : XtraUserControl
    {
        private System.ComponentModel.IContainer components = null;

        public GeoMapDetailControl()
        {
            InitializeComponent();

            if (!System.Windows.Forms.Designer.DesignMode)
                this.hiddenAuftragsdaten = this.GetHiddenAuftragsdaten();
        }

        public void ShowDetailControl(DataRow row, string elementName)
        {
            this.SuspendLayout();
            this.Controls.Clear();

            for (int iCol = row.Table.Columns.Count - 1; iCol >= 0; iCol--)
            {
                DataColumn col = row.Table.Columns[iCol];
                if (elementName != "Auftrag" || !NeedsToBeHidden(row, col.ColumnName))
                {
                    GroupControl groupControl = CreateGroupControl(col, row[col.ColumnName]);
                    if (groupControl != null)
                        this.Controls.Add(groupControl);
                }
            }

            this.ResumeLayout();
        }

        private GroupControl CreateGroupControl(DataColumn column, object value)
        {
            GroupControl groupControl = null;

            if (!(value is DBNull))
            {
                Control control = this.editorFactory.CreateColumnControl(column, true, Combo_Click);

                if (control != null)
                {
                    if (control is GBComboBox)
                        ((GBComboBox)control).ReadOnly = true;
                    else
                        control.Enabled = false;

                    if (value is String)
                    {
                        control.DataBindings.Clear();
                        control.Text = value.ToString();
                    }

                    groupControl = new GroupControl();
                    string translation = GBBasisListe.ColumnNameResourceManager.GetString(control.Name.ToUpper());
                    groupControl.Text = translation != null ? translation : control.Name;
                    groupControl.AutoSize = true;
                    groupControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
                    groupControl.Dock = System.Windows.Forms.DockStyle.Top;
                    groupControl.Controls.Add(control);
                    control.Dock = System.Windows.Forms.DockStyle.Top;
                }
            }

            return groupControl;
        }

        private void Combo_Click(object sender, EventArgs args)
        {
            if (sender is GBComboBox combo && combo.AllowDoubleClickOpen)
            {
                string sval;
                if (combo.SelectedValue is Int32)
                    sval = combo.SelectedValue.ToString();
                else sval = "-1";
                GEObüroMain.gbform.ShowMdiForm(combo.Typ, Int32.Parse(sval));
            }
        }

        private bool NeedsToBeHidden(DataRow row, string col)
        {
            bool ret = false;
            if (row.Table.Columns.Contains("#Auftragsart") && row["#Auftragsart"] is int &&
               this.hiddenAuftragsdaten.ContainsKey((int)row["#Auftragsart"]) &&
                this.hiddenAuftragsdaten[(int)row["#Auftragsart"]].Contains(col))
                ret = true;
            return ret;
        }

        private Dictionary<int, List<string>> GetHiddenAuftragsdaten()
        {
            Dictionary<int, List<string>> dict = new Dictionary<int, List<string>>();

            //Alle bisherigen Userdatenspalten
            List<string> spaltenlist = new List<string>();
            using (OleDbDataReader datareader = GBDB.Instance.CreateCommand("select COLUMN_NAME from INFORMATION_SCHEMA.COLUMNS where TABLE_NAME = 'GBAuftragUserdaten' and COLUMN_NAME <> '_#Auftrag'").ExecuteReader())
            {
                while (datareader.Read())
                    spaltenlist.Add(datareader.GetString(0));
                datareader.Close();
            }

            //für jede Auftragsart gelöschte Userdatenspalten
            using (OleDbDataReader datareader = GBDB.Instance.CreateCommand("select ID,_Auftragsdaten from GBAuftragsart").ExecuteReader())
            {
                while (datareader.Read())
                {
                    //Initialisiere mit allen Userdatenspalten
                    List<string> userdatenlist = new List<string>(spaltenlist);

                    int id = datareader.GetInt32(0);
                    string data = null;
                    if (!datareader.IsDBNull(1))
                        data = datareader.GetString(1);
                    if (data != null)
                    {
                        //lösche die zu versteckenden Spalten
                        foreach (string spalte in data.Split(','))
                        {
                            if (userdatenlist.Contains(spalte))
                                userdatenlist.Remove(spalte);
                        }
                    }
                    else
                        userdatenlist = new List<string>();
                    dict.Add(id, userdatenlist);
                }
                datareader.Close();
            }

            return dict;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeoMapDetailControl));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "GeoMapDetailControl";
            this.ResumeLayout(false);
        }
    }
}
