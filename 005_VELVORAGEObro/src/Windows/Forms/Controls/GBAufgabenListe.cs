/*
 * A user control that shows a filterable task list of Vorgang rows. It embeds a VorgangsListe grid
 * and three multiselect comboboxes: Vorgangsart, Bearbeiter and Status. Changing one of these
 * comboboxes calls Requery. Requery builds an "and"-joined filter, reloads the grid and sets
 * default column values for new rows. Saving, change checks and reporting are passed on to the
 * embedded list. The handler on the main form's Auftrag filter is added in the constructor and
 * removed in Dispose.
 */
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Initializer;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Dokumente;
using static VELVORA.GEObüro.Parameter;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class GBAufgabenListe : GBControl
	{
		private GBGroupBox gbGroupBox1;
		private GBComboBoxUniversal Vorgangsart;
		private GBLabel gbLabel2;
		private GBLabel gbLabel1;
		private VELVORA.Core.Forms.GBPanel gbPanel1;
		private GBAuftrag.GBVorgangListe VorgangsListe;
		private GBLabel gbLabel3;
		private GBComboBoxStatus Status;
		private GBComboBoxBenutzer Bearbeiter;

		public GBAufgabenListe()
		{
			InitializeComponent();
			Vorgangsart.Typ = "Vorgangsart";
			if (!GEObüroMain.DesignTime)
			{
				if (GEObüroMain.gbform != null)
				{
					GEObüroMain.gbform.AuftragFilterCombobox.SelectedIndexChanged += AuftragFilterCombobox_SelectedIndexChanged;
				}
			}
			// The Bearbeiter filter starts preselected with the current user.
			this.Bearbeiter.SelectedValue = GBForm.UserID;
			Status.AddHiddenStatus(new [] { VorgangsStatus.einfach, VorgangsStatus.geschlossen });

			// Requery does nothing until ReadyForLoading is true, so this handler runs it once
			// loading becomes allowed.
			ReadyForLoadingChanged += (_, __) => { Requery(); };
			Load += GBAufgabenListe_Load_Sorting;
		}

		private void GBAufgabenListe_Load_Sorting(object sender, EventArgs e)
		{
			// Unsubscribing first ensures the sorting handler is attached only once, even if Load
			// is raised again.
			this.Load -= GBAufgabenListe_Load_Sorting;
			SetSorting();
		}

		#region Overrides

		protected override void OnFirstLoad()
		{
			base.OnFirstLoad();
			var form = this.FindForm() as FormDetail;
			new AufgabenlisteDragDropInitializer(VorgangsListe, DokumentenManagement.Instance, GBDB.Instance, new UserCommunicator((IWin32Window)null), form.AuswahlLabel);
		}

		public override object Settings
		{
			get
			{
				// The layout is index 0 for base settings, 1 for Vorgangsart and 2 for Status; the
				// Bearbeiter selection is not stored.
				return new object[] { base.Settings, this.Vorgangsart.SelectedValue, this.Status.SelectedValue };
			}
			set
			{
				// Any value that is not an array of at least two items with an object[] first item
				// goes to the base unchanged; a two-item array restores no Status.
				if (value is object[] ob && ob.Length >= 2 && ob[0] is object[])
				{
					base.Settings = ob[0];
					if(ob[1] is int || ob[1] is string)
					{
						//Hack, to make sure the value is loaded
						this.Vorgangsart.LoadAllSearchedItems();
						this.Vorgangsart.SelectedValue = ob[1];
					}
					if (ob.Length >= 3 && (ob[2] is int || ob[2] is string))
					{
						this.Status.SelectedValue = ob[2];
					}
				}
				else
				{
					base.Settings = value;
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (GEObüroMain.gbform != null)
				{
					GEObüroMain.gbform.AuftragFilterCombobox.SelectedIndexChanged -= AuftragFilterCombobox_SelectedIndexChanged;
				}
				// The adapter was taken from the list in SetSelect; it is disposed here and
				// cleared so it is not disposed twice.
				if (da != null)
				{
					da.Dispose();
					da = null;
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(GBAufgabenListe));
			this.gbGroupBox1 = new GBGroupBox();
			this.Status = new GBComboBoxStatus();
			this.gbLabel3 = new GBLabel();
			this.Vorgangsart = new GBComboBoxUniversal();
			this.gbLabel2 = new GBLabel();
			this.gbLabel1 = new GBLabel();
			this.Bearbeiter = new GBComboBoxBenutzer();
			this.gbPanel1 = new VELVORA.Core.Forms.GBPanel();
			this.VorgangsListe = new GBAuftrag.GBVorgangListe();
			((ISupportInitialize)(this.gbGroupBox1)).BeginInit();
			this.gbGroupBox1.SuspendLayout();
			((ISupportInitialize)(this.gbPanel1)).BeginInit();
			this.gbPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbGroupBox1
			// 
			this.gbGroupBox1.Controls.Add(this.Status);
			this.gbGroupBox1.Controls.Add(this.gbLabel3);
			this.gbGroupBox1.Controls.Add(this.Vorgangsart);
			this.gbGroupBox1.Controls.Add(this.gbLabel2);
			this.gbGroupBox1.Controls.Add(this.gbLabel1);
			this.gbGroupBox1.Controls.Add(this.Bearbeiter);
			resources.ApplyResources(this.gbGroupBox1, "gbGroupBox1");
			this.gbGroupBox1.Name = "gbGroupBox1";
			// 
			// Status
			// 
			this.Status.FormattingEnabled = true;
			resources.ApplyResources(this.Status, "Status");
			this.Status.Multiselect = true;
			this.Status.Name = "Status";
			this.Status.ShowIcons = true;
			this.Status.SelectedValueChanged += new EventHandler(this.Combobox_SelectedValueChanged);
			// 
			// gbLabel3
			// 
			resources.ApplyResources(this.gbLabel3, "gbLabel3");
			this.gbLabel3.Name = "gbLabel3";
			// 
			// Vorgangsart
			// 
			this.Vorgangsart.FormattingEnabled = true;
			resources.ApplyResources(this.Vorgangsart, "Vorgangsart");
			this.Vorgangsart.Multiselect = true;
			this.Vorgangsart.Name = "Vorgangsart";
			this.Vorgangsart.Typ = "Vorgangsart";
			this.Vorgangsart.SelectedValueChanged += new EventHandler(this.Combobox_SelectedValueChanged);
			// 
			// gbLabel2
			// 
			resources.ApplyResources(this.gbLabel2, "gbLabel2");
			this.gbLabel2.Name = "gbLabel2";
			// 
			// gbLabel1
			// 
			resources.ApplyResources(this.gbLabel1, "gbLabel1");
			this.gbLabel1.Name = "gbLabel1";
			// 
			// Bearbeiter
			// 
			this.Bearbeiter.FormattingEnabled = true;
			resources.ApplyResources(this.Bearbeiter, "Bearbeiter");
			this.Bearbeiter.Multiselect = true;
			this.Bearbeiter.Name = "Bearbeiter";
			this.Bearbeiter.Typ = "Benutzer";
			this.Bearbeiter.SelectedValueChanged += new EventHandler(this.Combobox_SelectedValueChanged);
			// 
			// gbPanel1
			// 
			this.gbPanel1.Controls.Add(this.gbGroupBox1);
			resources.ApplyResources(this.gbPanel1, "gbPanel1");
			this.gbPanel1.Name = "gbPanel1";
			// 
			// VorgangsListe
			// 
			resources.ApplyResources(this.VorgangsListe, "VorgangsListe");
			this.VorgangsListe.Filter = null;
			this.VorgangsListe.Name = "VorgangsListe";
			this.VorgangsListe.TabStop = false;
			this.VorgangsListe.Zusammenfassung = false;
			// 
			// GBAufgabenListe
			// 
			this.Controls.Add(this.VorgangsListe);
			this.Controls.Add(this.gbPanel1);
			this.Name = "GBAufgabenListe";
			resources.ApplyResources(this, "$this");
			((ISupportInitialize)(this.gbGroupBox1)).EndInit();
			this.gbGroupBox1.ResumeLayout(false);
			this.gbGroupBox1.PerformLayout();
			((ISupportInitialize)(this.gbPanel1)).EndInit();
			this.gbPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#region Event Handler

		private void Combobox_SelectedValueChanged(object sender, System.EventArgs e)
		{
			Requery();
		}

		private void AuftragFilterCombobox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The refresh is skipped while the hosting form has no settings table.
			if (((FormDetail)FindForm()).ExistSettingsTable())
			{
				OnAktualisieren();
			}
		}

		#endregion

		public override void SetSelect(SelectEventArgs e)
		{
			addWhere();
			this.VorgangsListe.SetSelect(e);
			// The adapter is kept so that Dispose can release it.
			da = VorgangsListe.DataAdapter;
		}

		private void SetSorting()
		{
			VorgangsListe.DataGrid.Sorting += (sender, e2) =>
			{
				// The grid refuses to re-sort whenever CheckAll on the list returns true.
				e2.Cancel = VorgangsListe.CheckAll();
			};
		}

		protected override void Requery()
		{
			if (!ReadyForLoading)
			{
				return;
			}
			base.Requery();
			// SetSelect calls addWhere first, so the grid reloads with the current combobox
			// filters.
			this.SetSelect(new SelectEventArgs(""));

			var userSetting = GEObüroMain.GBEinstellungen.VorgangsartAufgabenListe;
			// A user-level Vorgangsart setting takes precedence over the combobox when the default
			// for new rows is chosen.
			object vorgangsart = userSetting == null ? this.Vorgangsart.SelectedValue : userSetting.ID;
			object bearbeiter = this.Bearbeiter.SelectedValue;
			// Defaults are set only for single int values; a multi-selection of any other type
			// leaves the column default untouched.
			if (vorgangsart is int)
			{
				this.VorgangsListe.DataSet.Tables[0].Columns["#Vorgangsart"].DefaultValue = vorgangsart;
			}
			if (bearbeiter is int)
			{
				this.VorgangsListe.DataSet.Tables[0].Columns["#Benutzer#Bearbeiter"].DefaultValue = bearbeiter;
			}
		}

		public override bool HasChanges()
		{
			return this.VorgangsListe.HasChanges();
		}

		public override bool CheckAll()
		{
			return this.VorgangsListe.CheckAll();
		}

		public override void SaveChanges()
		{
			base.SaveChanges();
			this.VorgangsListe.SaveChanges();
		}

		public override bool WriteReport(ReportWriter rp)
		{
			return VorgangsListe.WriteReport(rp);
		}

		#region private Methoden

		private void addWhere()
		{
			List<string> exprs = new List<string>();
			if (this.Vorgangsart.SelectedValue != null)
				exprs.Add("#Vorgangsart in (" + this.Vorgangsart.SelectedValue.ToString() + ")");
			if (this.Bearbeiter.SelectedValue != null)
				exprs.Add("#Benutzer#Bearbeiter in (" + this.Bearbeiter.SelectedValue.ToString() + ")");

			// Filter aus der globalen Auftragsauswahl
			exprs.Add("(#auftrag is null or (" + GEObüroMain.gbform.AuftragFilterCombobox.GetAuftragFilterExpression("#Auftrag", true, false) + "))");
			// The status filter is built for the table alias "t".
			exprs.Add(Status.GetStatusFilterExpression("t"));

			// The joined result looks like "#Vorgangsart in (3) and #Benutzer#Bearbeiter in (7)
			// and (#auftrag is null or (...)) and <status expr>".
			this.VorgangsListe.Filter = string.Join(" and ", exprs.ToArray());
		}
		#endregion
	}
}
