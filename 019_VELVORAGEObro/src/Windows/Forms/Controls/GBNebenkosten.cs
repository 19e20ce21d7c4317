/*
 * Edits Nebenkosten rows by handing almost every call to an embedded GBNebenkostenListe grid:
 * SetSelect, HasChanges, CheckAll, SaveChanges and WriteReport all delegate to it. SetDefaultWerte
 * prefills the order and the date for new rows and focuses the Nebenkostenart cell. It also marks
 * the control as opened that way, so the next save closes the hosting form.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using VELVORA.GEObüro.Reports;
using VELVORA.Core.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class GBNebenkosten : GBObjekt
	{
		private VELVORA.GEObüro.Windows.Forms.Controls.GBNebenkostenListe nebenkostenListe;
        private VELVORA.Core.Forms.GBPanel panel1;
        private GBSpeichernButton gbButtonSpeichern;
		private System.ComponentModel.IContainer components;
        /// <summary>
        /// Set only by SetDefaultWerte; when true, SaveChanges closes the hosting form after
        /// saving.
        /// </summary>
        private bool überTagebuch = false;

        /// <summary>
        /// Returning null makes GBObjekt's ResetId skip the form ID, navigator and history updates
        /// for this control.
        /// </summary>
        public override GBComboBox Navigator //Dummy
		{
			get{return null;}
		}

		/// <summary>
		/// Empty override, so GBObjekt's Addnew, with its form ID reset and base Addnew call, does
		/// not run here.
		/// </summary>
		protected override void Addnew()
		{
		}

		public GBNebenkosten()
		{
			InitializeComponent();
            // The list's SetSelect ignores its argument, so null just loads its fixed query.
            nebenkostenListe.SetSelect(null);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(GBNebenkosten));
			this.nebenkostenListe = new VELVORA.GEObüro.Windows.Forms.Controls.GBNebenkostenListe();
            this.panel1 = new VELVORA.Core.Forms.GBPanel();
            this.gbButtonSpeichern = new GBSpeichernButton();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // nebenkostenListe
            // 
            resources.ApplyResources(this.nebenkostenListe, "nebenkostenListe");
            this.nebenkostenListe.Name = "nebenkostenListe";
            this.nebenkostenListe.Order = "Datum";
            this.nebenkostenListe.Zusammenfassung = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbButtonSpeichern);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // gbButtonSpeichern
            // 
            resources.ApplyResources(this.gbButtonSpeichern, "gbButtonSpeichern");
            this.gbButtonSpeichern.Name = "gbButtonSpeichern";
            this.gbButtonSpeichern.Click += new System.EventHandler(this.gbButtonSpeichern_Click);
            // 
            // GBNebenkosten
            // 
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.nebenkostenListe);
            this.Name = "GBNebenkosten";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        public override void SaveChanges()
        {
            nebenkostenListe.SaveChanges();
            nebenkostenListe.DataSet.Clear();//für die neu vergebbare Nummer
            if (überTagebuch)
            {
                this.FindForm().Close();
            }
        }

        public override bool HasChanges()
        {
            return nebenkostenListe.HasChanges();
        }

        public override void SetSelect(SelectEventArgs e)
		{
            nebenkostenListe.SetSelect(e);
		}

        public override bool CheckAll()
        {
            return nebenkostenListe.CheckAll();
        }


        public void SetDefaultWerte(DateTime date, int auftragID)
        {
            this.überTagebuch = true;
            // DefaultValue applies to rows added afterwards, so each new grid row starts with this
            // order and this date.
            this.nebenkostenListe.DataSet.Tables[0].Columns["#Auftrag"].DefaultValue = auftragID;
            this.nebenkostenListe.DataSet.Tables[0].Columns["Datum"].DefaultValue = date;
            this.FocusLastRowNebenkostenart();
        }

        #region UserHelper
        private void FocusLastRowNebenkostenart()
        {
            DataRowCollection rows = this.nebenkostenListe.DataSet.Tables[0].Rows;
            int rowIndex = ((CustomDataGrid)this.nebenkostenListe.DataGrid).Rows.Length - 1;//entspricht der Zeile für neue Anlage
            // With no rows yet, the pending new-row edit is cancelled and the index moves one past
            // the last grid row; for example, a grid length of 1 gives index 1 instead of 0.
            if (rows.Count == 0)
            {//noch ke Nebenkostenart vorhanden?
                nebenkostenListe.Bm.CancelCurrentEdit();//neu anlegen verlassen
                rowIndex++;//das zwingt den Fokus in die Tabelle
            }
            // Finds the position of the #Nebenkostenart column style in the first table style so
            // the target cell can be built.
            int nebenkostenartColIndex = ((DataGrid)nebenkostenListe.DataGrid).TableStyles[0].GridColumnStyles.IndexOf(((DataGrid)nebenkostenListe.DataGrid).TableStyles[0].GridColumnStyles["#Nebenkostenart"]);
            DataGridCell currentCell = new DataGridCell(rowIndex, nebenkostenartColIndex);
            ((DataGrid)nebenkostenListe.DataGrid).CurrentCell = currentCell;
            ((DataGrid)nebenkostenListe.DataGrid).CurrentCell = currentCell;
        }
        #endregion

        private void gbButtonSpeichern_Click(object sender, System.EventArgs e)
        {
            this.OnSpeichern();
        }

        /// <summary>
        /// Returns true whatever the list writes.
        /// </summary>
        public override bool WriteReport(ReportWriter rp)
        {
            this.nebenkostenListe.WriteReport(rp);
            return true;
        }
    }
}
