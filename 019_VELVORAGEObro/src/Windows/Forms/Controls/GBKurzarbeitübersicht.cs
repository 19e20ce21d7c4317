/*
 * Monthly short-time-work overview. The month picked in dateTimeBox becomes a date range, and
 * SetSelect runs a query grouped per employee and day with rollup totals, then fills the % KA
 * column on the client. Loading starts on ReadyForLoadingChanged or from the search button, which
 * also becomes the form's Enter button if the form has none. A check box can narrow the grid to
 * total rows, and printing puts the office address and Stammnummer before the list.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using DevExpress.Utils;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Basics;
using VELVORA.Core.Collections;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class GBKurzarbeitübersicht : CellEventBasisliste
	{
		#region Member
		private GBGroupBox groupBox1;
		private VELVORA.Core.Forms.Controls.GBButton suchen;
		#endregion
		// required designer variable.
		private System.ComponentModel.Container components;
		private VELVORA.Core.Forms.GBDateTimePicker dateTimeBox;
		private GBLabel gbLabel2;
		private VELVORA.Core.Forms.Controls.GBCheckBox chkSummen;

		#region ctor / finalize
		public GBKurzarbeitübersicht()
		{
			// The keys match column aliases the query returns and give those result columns
			// translated captions.
			MappingHeaderTextHash.Add("KURZARBEIT", ml.ml_string(1814, "Kurzarbeit"));
			MappingHeaderTextHash.Add("ARBEITSSTUNDEN", ml.ml_string(1815, "Arbeitsstunden"));
			MappingHeaderTextHash.Add("% KA", ml.ml_string(1816, "% KA"));

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			((CustomDataGrid)DataGrid).AllowNew = false;
			AddHandCursorColumn("Datum");
			// SetSelect ignores its argument and builds its own query, so null is enough.
			ReadyForLoadingChanged += delegate(object _, EventArgs __) {
				SetSelect(null);
			};
		}

		~GBKurzarbeitübersicht()
		{
			RemoveHandCursorColumn("Datum");
		}
		#endregion

		#region Dispose
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBKurzarbeitübersicht));
			this.groupBox1 = new GBGroupBox();
			this.chkSummen = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.dateTimeBox = new VELVORA.Core.Forms.GBDateTimePicker();
			this.gbLabel2 = new GBLabel();
			this.suchen = new VELVORA.Core.Forms.Controls.GBButton();
			((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).BeginInit();
			this.GBControlConvertedLayout.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupAnsicht)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkSummen.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// Grid
			// 
			resources.ApplyResources(this.Grid, "Grid");
			// 
			// GBControlConvertedLayout
			// 
			resources.ApplyResources(this.GBControlConvertedLayout, "GBControlConvertedLayout");
			this.GBControlConvertedLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(995, 29, 371, 924);
			this.GBControlConvertedLayout.OptionsFocus.AllowFocusGroups = false;
			this.GBControlConvertedLayout.OptionsFocus.EnableAutoTabOrder = false;
			this.GBControlConvertedLayout.OptionsSerialization.DiscardOldItems = true;
			this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
			this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemText = false;
			this.GBControlConvertedLayout.Controls.SetChildIndex(this.ansicht, 0);
			this.GBControlConvertedLayout.Controls.SetChildIndex(this.Grid, 0);
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.Size = new System.Drawing.Size(576, 333);
			// 
			// layoutControlGroupAnsicht
			// 
			this.layoutControlGroupAnsicht.Size = new System.Drawing.Size(556, 25);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.chkSummen);
			this.groupBox1.Controls.Add(this.dateTimeBox);
			this.groupBox1.Controls.Add(this.gbLabel2);
			this.groupBox1.Controls.Add(this.suchen);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			// 
			// chkSummen
			// 
			this.chkSummen.Checked = false;
			resources.ApplyResources(this.chkSummen, "chkSummen");
			this.chkSummen.Name = "chkSummen";
			this.chkSummen.Properties.Appearance.Options.UseTextOptions = true;
			this.chkSummen.Properties.Caption = resources.GetString("chkSummen.Properties.Caption");
			this.chkSummen.Properties.ValueGrayed = false;
			this.chkSummen.ThreeState = false;
			this.chkSummen.UseVisualStyleBackColor = false;
			// 
			// dateTimeBox
			// 
			this.dateTimeBox.CustomFormat = "MMMM yyyy";
			resources.ApplyResources(this.dateTimeBox, "dateTimeBox");
			this.dateTimeBox.Name = "dateTimeBox";
			// 
			// gbLabel2
			// 
			this.gbLabel2.Appearance.Options.UseTextOptions = true;
			this.gbLabel2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gbLabel2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			resources.ApplyResources(this.gbLabel2, "gbLabel2");
			this.gbLabel2.Name = "gbLabel2";
			// 
			// suchen
			// 
			resources.ApplyResources(this.suchen, "suchen");
			this.suchen.Appearance.Options.UseTextOptions = true;
			this.suchen.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.suchen.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.suchen.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("suchen.ImageOptions.Image")));
			this.suchen.Name = "suchen";
			this.suchen.UseVisualStyleBackColor = false;
			this.suchen.Click += new System.EventHandler(this.suchen_Click);
			// 
			// GBKurzarbeitübersicht
			// 
			this.Controls.Add(this.groupBox1);
			this.Name = "GBKurzarbeitübersicht";
			resources.ApplyResources(this, "$this");
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.Controls.SetChildIndex(this.GBControlConvertedLayout, 0);
			((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).EndInit();
			this.GBControlConvertedLayout.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupAnsicht)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkSummen.Properties)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private bool isCreateControl;
		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			if(System.Windows.Forms.Designer.DesignMode) return;
			Form form = FindForm();
			// Only an empty AcceptButton is filled, so Enter runs the search without replacing a
			// button the form already chose.
			if(form != null && form.AcceptButton == null) {
				form.AcceptButton = suchen;
			}
			// The flag sets the previous month as default on the first call only, so a month the
			// user already picked is kept.
			if(isCreateControl) return;
			isCreateControl = true;
			dateTimeBox.Value = DateTime.Today.AddMonths(-1);
		}

		public override void SetSelect(SelectEventArgs e)
		{
			if(dateTimeBox.Value is DateTime date) {
				// Half-open range: any value in February gives Datum >= the first of February and
				// < the first of March, so every time on the last day is included.
				DateTime BeginMonth = new DateTime(date.Year, date.Month, 1);
				DateTime EndMonth = BeginMonth.AddMonths(1);
				// The dates are written as yyyyMMdd, which the database reads the same whatever
				// the client's date format.
				var whereDatum = "s.Datum>='" + BeginMonth.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture) + "' and s.Datum<'" + EndMonth.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture) + "'";
				// The innermost query sorts each day line's duration into Kurzarbeit,
				// Arbeitsstunden or Urlaub by activity type code, and its window sum drops
				// employees with no Kurzarbeit in the month. The middle query subtracts the day's
				// Urlaub from the target hours. The rollup adds per-employee and grand totals,
				// HAVING drops the duplicate employee-level row, and _IsSumme marks rows where
				// Datum was rolled up.
				var sql = @"
SELECT 
	#Mitarbeiter, 
	SV_Nummer, 
	Datum, 
	sum(SollStunden) Sollstunden,
	SUM(Kurzarbeit) Kurzarbeit,
	SUM(Arbeitsstunden) Arbeitsstunden,
	SUM(Urlaub) Urlaub,
	cast (null as real) [% KA],
	cast (grouping(Datum) as bit)_IsSumme
FROM
(
SELECT 
	z.#Mitarbeiter, 
	z.SV_Nummer, 
	z.Datum, 
	(Max(SollStunden) - sum(Urlaub)) Sollstunden,
	SUM(z.Kurzarbeit) Kurzarbeit,
	SUM(z.Arbeitsstunden) Arbeitsstunden,
	SUM(z.Urlaub) Urlaub
FROM
(
	select 
		s.#Mitarbeiter, 
		GBMitarbeiter.SV_Nummer,
		cast (s.Datum as date) Datum, 
		s.Sollstunden, 
		case when t.#Tätigkeitsart=256 then t._Ist#Dauer else 0 end Kurzarbeit,
		case when t.#tätigkeitsart not in (5,256) then t._Ist#Dauer else 0 end Arbeitsstunden,
		case when t.#tätigkeitsart=1 then t._Ist#Dauer else 0 end Urlaub,
		sum(case when t.#Tätigkeitsart=256 then t._Ist#Dauer else 0 end ) over(PARTITION BY s.#Mitarbeiter) SumKurzarbeit
	from GBTagestamm s
	left join GBTagezeile t on t.#Mitarbeiter=s.#Mitarbeiter and cast(t.Datum as date)=cast(s.Datum as date)
	" + Queries.GBTagezeile.GetFilterForAbzurechnendeStunden("t") + @"
	join GBMitarbeiter on s.#Mitarbeiter=GBMitarbeiter.ID
	where " + whereDatum + @"
) z
WHERE z.SumKurzarbeit > 0
group by z.#Mitarbeiter, z.SV_Nummer, z.Datum 
) y
group by #Mitarbeiter, SV_Nummer, Datum with rollup
having (grouping(sv_nummer)=0 or grouping(#Mitarbeiter)=1) 
";
				base.SetSelect(new SelectEventArgs(sql));

				if(ds.Tables.Count == 0) return;

				ds.Tables[0].Columns["% KA"].ReadOnly = false;
				double accKA = 0.0;
				double accSoll = 0.0;
				// This is a running ratio per employee and needs each subtotal to follow its days.
				// Example: 2 of 8 hours gives 25; a next day of 4 of 8 gives 6/16 = 37.5. A total
				// row resets first, so it shows its own ratio, then resets again for the next
				// employee. When the target hours are zero, the cell stays empty.
				foreach(DataRow row in ds.Tables[0].Rows) {
					if(true.Equals(row[SummenSpaltenName])) {
						accKA = 0.0;
						accSoll = 0.0;
					}
					accKA += (double)row["Kurzarbeit"];
					accSoll += (double)row["Sollstunden"];
					if(accSoll != 0.0) {
						row["% KA"] = accKA / accSoll * 100;
					}
					if(true.Equals(row[SummenSpaltenName])) {
						accKA = 0.0;
						accSoll = 0.0;
					}
				}
				// Only total rows remain, and the Datum column, which is empty on them, is
				// collapsed to zero width.
				if(chkSummen.CheckState == CheckState.Checked) {
					ds.Tables[0].DefaultView.RowFilter = "_IsSumme=true";
					((DataGrid)DataGrid).TableStyles[0].GridColumnStyles["Datum"].Width = 0;
				}
			}
		}

		private void suchen_Click(object sender, System.EventArgs e) {
			SetSelect(null);
		}

		protected override CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, CustomDataGridColumnStyle cs) {
			switch(c.ColumnName) {
			case "Datum":
				cs = base.CreateColumnStyle(c, cs);
				cs.Control.Click += new EventHandler(tagebuchAufrufen_Click);
				break;
			case "#Mitarbeiter":
				cs = base.CreateColumnStyle(c, cs);
				// The grand total row has no employee, so it shows this caption instead.
				cs.NullText = ml.ml_string(1748, "Gesamt:");
				break;
			default:
				cs = base.CreateColumnStyle(c, cs);
				break;
			}
			if(cs != null) {
				cs.ReadOnly = true;
			}
			return cs;
		}

		public override string getElementName() {
			return string.Format(ml.ml_string(1749, "{0} für {1}"), base.getElementName(), dateTimeBox.Text);
		}

		#region Ausdruck
		public override bool WriteReport(Reports.ReportWriter rp) {
			GBComboBoxAdresse cbAdresse = new GBComboBoxAdresse();
			// The combo box only resolves the configured office address for the report writer;
			// that line is skipped when no item gets selected.
			if(GEObüroMain.GBEinstellungen.Büroadresse != null) {
				cbAdresse.LoadComboList(GEObüroMain.GBEinstellungen.Büroadresse);
				cbAdresse.SelectedValue = GEObüroMain.GBEinstellungen.Büroadresse;
			}
			rp.OpenTag("table");
			if(cbAdresse.SelectedItem != null) {
				rp.WritePaar(ml.ml_string(2348, "Büroadresse:"), cbAdresse);
			}
			if(GEObüroMain.GBEinstellungen.Stammnummer != null) {
				rp.WritePaar(ml.ml_string(2349, "Stammnummer:"), GEObüroMain.GBEinstellungen.Stammnummer);
			}
			rp.CloseTag();
			return base.WriteReport(rp);
		}
		#endregion
	}
}
