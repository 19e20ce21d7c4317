using System;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Data.OleDb;

using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;

using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Components;

using DevExpress.XtraGrid;

using NJFLib.Controls;


using ML=VELVORA.GEObüro.ML.ml;
using GB=VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{

	public class AuftragNeuAdressen : WizardStep
	{
		//#### DesignercodegeneratorStart(4, automatic)
		#region Controls
		
		private VELVORA.Core.Forms.GBPanel panel1;
        private VELVORA.Core.Forms.GBPanel panel3;
		private GBAuftrag.GBAuftragAdresseListe AdressenListe;
		private GBGroupBox groupBox1;
		private System.Windows.Forms.ListView Adresstypen;
		private GBGroupBox groupBox2;
		private GBAdressSelektor AdressSelektor;
		private GBGroupBox groupBox3;
        private GBMultiLineTextBox Bemerkung;
        private VELVORA.Core.Forms.Controls.GBSplitter splitter2;
        private System.ComponentModel.IContainer components;
    
		#endregion
		
		//##### DesignercodegeneratorEnd(4)



		#region Konstrukteur / Dispose
		
		public AuftragNeuAdressen()
		{
			InitializeComponent();
		}

		protected override void OnFirstLoad()
		{
            base.OnFirstLoad();

            InitAdresstypen();

            SelectEventArgs args = new SelectEventArgs("Auftrag", VELVORA.GEObüro.Windows.Forms.AuftragNeu.AuftragID.ToString());
            
            this.AdressenListe.AddGemarkungsUndHauptauftragsAdressen = false;
            this.AdressenListe.SetSelect(args);
            this.AdressenListe.DataGrid.AllowNew = false;
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

		#endregion
		
		#region Designercode
		//##### DesignercodegeneratedStart(4, automatic)
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuftragNeuAdressen));
            this.panel1 = new VELVORA.Core.Forms.GBPanel();
            this.groupBox2 = new VELVORA.GEObüro.Windows.Forms.Controls.GBGroupBox();
            this.AdressSelektor = new VELVORA.GEObüro.Windows.Forms.Controls.GBAdressSelektor();
            this.groupBox1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBGroupBox();
            this.Adresstypen = new System.Windows.Forms.ListView();
            this.groupBox3 = new VELVORA.GEObüro.Windows.Forms.Controls.GBGroupBox();
            this.Bemerkung = new VELVORA.GEObüro.Windows.Forms.Controls.GBMultiLineTextBox();
            this.panel3 = new VELVORA.Core.Forms.GBPanel();
            this.AdressenListe = new GBAuftrag.GBAuftragAdresseListe();
            this.splitter2 = new VELVORA.Core.Forms.Controls.GBSplitter();
            ((System.ComponentModel.ISupportInitialize)(this.SchrittIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox3)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panel3)).BeginInit();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // Schrittname
            // 
            this.Schrittname.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("Schrittname.Appearance.Font")));
            this.Schrittname.Appearance.ForeColor = System.Drawing.Color.White;
            this.Schrittname.Appearance.Options.UseFont = true;
            this.Schrittname.Appearance.Options.UseForeColor = true;
            this.Schrittname.Appearance.Options.UseTextOptions = true;
            this.Schrittname.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.Schrittname.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.Schrittname, "Schrittname");
            // 
            // SchrittIcon
            // 
            resources.ApplyResources(this.SchrittIcon, "SchrittIcon");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox3);
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.AdressSelektor);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            // 
            // AdressSelektor
            // 
            resources.ApplyResources(this.AdressSelektor, "AdressSelektor");
            this.AdressSelektor.Name = "AdressSelektor";
            this.AdressSelektor.Value = -1;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.Adresstypen);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            // 
            // Adresstypen
            // 
            this.Adresstypen.Activation = System.Windows.Forms.ItemActivation.OneClick;
            resources.ApplyResources(this.Adresstypen, "Adresstypen");
            this.Adresstypen.AutoArrange = false;
            this.Adresstypen.CheckBoxes = true;
            this.Adresstypen.FullRowSelect = true;
            this.Adresstypen.HideSelection = false;
            this.Adresstypen.MultiSelect = false;
            this.Adresstypen.Name = "Adresstypen";
            this.Adresstypen.UseCompatibleStateImageBehavior = false;
            this.Adresstypen.View = System.Windows.Forms.View.SmallIcon;
            this.Adresstypen.ItemActivate += new System.EventHandler(this.Adresstypen_ItemActivate);
            this.Adresstypen.DoubleClick += new System.EventHandler(this.Adresstypen_DoubleClick);
            this.Adresstypen.Enter += new System.EventHandler(this.Adresstypen_Enter);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.Bemerkung);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            // 
            // Bemerkung
            // 
            resources.ApplyResources(this.Bemerkung, "Bemerkung");
            this.Bemerkung.Name = "Bemerkung";
            this.Bemerkung.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.AdressenListe);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // AdressenListe
            // 
            this.AdressenListe.AddGemarkungsUndHauptauftragsAdressen = true;
            this.AdressenListe.Auftrag = null;
            resources.ApplyResources(this.AdressenListe, "AdressenListe");
            this.AdressenListe.EnableAnsichten = false;
            this.AdressenListe.Name = "AdressenListe";
            this.AdressenListe.StandardQuer = false;
            this.AdressenListe.TabStop = false;
            this.AdressenListe.TrimbleAnalyticsGroupName = null;
            this.AdressenListe.Zusammenfassung = false;
            // 
            // splitter2
            // 
            this.splitter2.ControlToHide = this.panel3;
            resources.ApplyResources(this.splitter2, "splitter2");
            this.splitter2.Name = "splitter2";
            this.splitter2.TabStop = false;
            // 
            // AuftragNeuAdressen
            // 
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.splitter2);
            this.Controls.Add(this.panel3);
            this.Name = "AuftragNeuAdressen";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.panel3, 0);
            this.Controls.SetChildIndex(this.splitter2, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.SchrittIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).EndInit();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox3)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panel3)).EndInit();
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		//##### DesignercodegeneratedEnd(4)
		#endregion

		#region Events

	    private bool isCreateControl;
		protected override void OnCreateControl()
		{
			base.OnCreateControl();

			if (System.Windows.Forms.Designer.DesignMode)
				return;

			if (isCreateControl)
				return;

			isCreateControl = true;

			foreach (CustomDataGridColumnStyle style in ((System.Windows.Forms.DataGrid)this.AdressenListe.DataGrid).TableStyles[0].GridColumnStyles)
			{
				if (style.MappingName != "Adresstypen")
					style.ReadOnly = true;
			}

			this.AdressenListe.Selected += new VELVORA.Core.Forms.Controls.SelectEventHandler(AdressenListe_Selected);
		}

		private void AdressenListe_Selected(object sender, SelectEventArgs args)
		{
			GEObüroMain.gbform.ShowMdiForm( args.ElementTyp, args.ElementId );
		}


		private void InitAdresstypen()
		{
			string sel = "select ID, Kurzname, Name, Sortierung from GBAdresstyp where gesperrt=0 and Sortierung > 0 order by Sortierung, Name ";

			using ( OleDbDataReader reader = GBDB.Instance.CreateCommand(sel).ExecuteReader() )
			{
                Font fontBold = new Font(Adresstypen.Font, FontStyle.Bold);

				while (reader.Read())
				{
					ListViewItem item = new ListViewItem( reader.GetString(1) + "  " + reader.GetString(2) );
					item.Tag = reader.GetInt32(0);
					if (reader.GetInt32(3) == 1)
					{
						item.Font = fontBold;
					}
					Adresstypen.Items.Add(item);
				}
				reader.Close();
			}
		}

        private void Adresstypen_Enter(object sender, EventArgs e)
        {
            if (Adresstypen.SelectedItems.Count == 0 && Adresstypen.Items.Count > 0)
            {
                Adresstypen.Items[0].Focused = true;
                Adresstypen.Items[0].Selected = true;
                Adresstypen.EnsureVisible(0);
            }
        }

		public override bool Accept()
		{
			if (AdressSelektor.Value < 0)
				return true;

			
			if (Adresstypen.CheckedItems.Count == 0)
			{
			    MessageBox.Show( ML.ml.ml_string(2767, "kein Adresstyp gewählt") );
				Adresstypen.Focus();
				return true;
			}

			
			AdressenListe.SuspendLayout();
			
						
			AdressenListe.DataGrid.AllowNew = true;
			AdressenListe.Bm.AddNew();
			AdressenListe.DataGrid.AllowNew = false;
			DataRow newRow = ((DataRowView) AdressenListe.Bm.Current).Row;
			
			
			GBAuftrag.GBAuftragAdresseListe.Adresstyp lTyp = null;
			AdressTypenCheckComboBox dummy = new AdressTypenCheckComboBox();
			foreach (ListViewItem item in Adresstypen.CheckedItems)
			{
				if (lTyp == null)
					lTyp = new GBAuftrag.GBAuftragAdresseListe.Adresstyp((int)item.Tag, dummy);
				else
					lTyp.Add((int)item.Tag);
				item.Checked = false;
			}
			
			try
			{
				newRow["#Adresse"] = AdressSelektor.Value;
				newRow["Adresstypen"] = lTyp;
				newRow["Bemerkung"] = Bemerkung.Text;
				
				AdressenListe.Bm.EndCurrentEdit();
				AdressSelektor.Value = -1;
			}
			catch (Exception)
			{
				AdressenListe.Bm.CancelCurrentEdit();
			}

			Bemerkung.ResetText();
			
			AdressenListe.DataGrid.AllowDelete = true;
			
			AdressenListe.ResumeLayout();
			
			return false;
		}

		public override bool HasChanges()
		{
			return AdressenListe.HasChanges();
		}

		public override bool Save()
		{
			if (AdressenListe.Bm.Count == 0)
			{
                if (MessageBox.Show(ML.ml.ml_string(2768, "Es sind keine Adressen zugeordnet. Wirklich weiter ?"), Schrittname.Text, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    AdressenListe.SaveChanges();
                    return true;
                }
                else
                {
                    return false;
                }
			}

			switch (countAuftraggeber())
			{
				case 0:
                    if (MessageBox.Show(ML.ml.ml_string(2769, "Es wurde kein Auftraggeber zugeordnet. Wirklich weiter ?"), Schrittname.Text, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
					    AdressenListe.SaveChanges();
					    return true;
                    }
                    else
                    {
                        return false;
                    }
				case 1:
					AdressenListe.SaveChanges();
					return true;
				default:
                    if (MessageBox.Show(ML.ml.ml_string(2770, "Es sind mehrere Auftraggeber zugeordnet. Wirklich weiter ?"), Schrittname.Text, MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						AdressenListe.SaveChanges();
						return true;
                    }
                    else
                    {
                        return false;
                    }
			}
		}

		private int countAuftraggeber()
		{
			int count = 0;

            foreach (DataRow row in this.AdressenListe.DataSet.Tables[0].Rows)
			{
				if (row["Adresstypen"].ToString() == "1"
					|| row["Adresstypen"].ToString().StartsWith("1 ")
					|| row["Adresstypen"].ToString().IndexOf(" 1 ") > -1
					|| row["Adresstypen"].ToString().EndsWith(" 1"))
				{
					
				    count++;
				}
			}
		
			return count;
		}
		
		private void Adresstypen_ItemActivate(object sender, System.EventArgs e)
		{
			if (Adresstypen.SelectedItems.Count > 0)
			{
				ListViewItem item = Adresstypen.SelectedItems[0];
				item.Checked = !item.Checked;
			}
		}

		private void Adresstypen_DoubleClick(object sender, System.EventArgs e)
		{
			if (Adresstypen.SelectedItems.Count > 0)
			{
				GEObüroMain.gbform.ShowMdiForm("Adresstyp", Adresstypen.SelectedItems[0].Tag.ToString());
			}
		}
		#endregion
	}
}
