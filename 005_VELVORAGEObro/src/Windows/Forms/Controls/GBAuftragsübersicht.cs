/*
 * Shows open orders as a pivot grid, with their estimate, performed work, billed and unbilled
 * amounts, advance payments and revenue as of a cutoff date, optionally including incidental
 * costs. The constructor fills the order-type combo and sets the cutoff to today.
 * InitializeForFirstUsage selects the first combo entry before it attaches the change handlers.
 * Each handler calls Requery, which rebuilds the whole SQL statement in SetSelect from the current
 * date, checkbox and combo values and hands it to the base grid. createField then assigns each
 * returned column to the row area or the data area, or hides it.
 */
using DevExpress.XtraPivotGrid;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Data;
using MultiLang;
using System;
using System.Data;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	/// <summary>
	/// Zusammenfassung für GBAuftragsübersicht.
	/// </summary>
	public class GBAuftragsübersicht : PivotGridControl
	{
		private GBLabel label3;
		private GBLabel label2;
		private VELVORA.Core.Forms.GBDateTimePicker stichtag;
		private VELVORA.Core.Forms.Controls.GBCheckBox mitNeko;
		private GBComboBoxUniversal auftragsartComboBox1;

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBAuftragsübersicht));
			this.auftragsartComboBox1 = new GBComboBoxUniversal();
			this.label3 = new GBLabel();
			this.label2 = new GBLabel();
			this.stichtag = new VELVORA.Core.Forms.GBDateTimePicker();
			this.mitNeko = new VELVORA.Core.Forms.Controls.GBCheckBox();
			((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.mitNeko.Properties)).BeginInit();
			this.SuspendLayout();
			//
			// panel1
			//
			this.panel1.Controls.Add(this.auftragsartComboBox1);
			this.panel1.Controls.Add(this.mitNeko);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.stichtag);
			this.panel1.Controls.Add(this.label2);
			resources.ApplyResources(this.panel1, "panel1");
			//
			// auftragsartComboBox1
			//
			resources.ApplyResources(this.auftragsartComboBox1, "auftragsartComboBox1");
			this.auftragsartComboBox1.Name = "auftragsartComboBox1";
			this.auftragsartComboBox1.Typ = "Auftragsart";
			//
			// label3
			//
			this.label3.Appearance.Options.UseTextOptions = true;
			this.label3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.label3.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			//
			// label2
			//
			this.label2.Appearance.Options.UseTextOptions = true;
			this.label2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.label2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			//
			// stichtag
			//
			resources.ApplyResources(this.stichtag, "stichtag");
			this.stichtag.Name = "stichtag";
			this.stichtag.NoNullValue = true;
			this.stichtag.Leave += new System.EventHandler(this.gbDateTimePicker1_Leave);
			//
			// mitNeko
			//
			this.mitNeko.Checked = ((object)(false));
			resources.ApplyResources(this.mitNeko, "mitNeko");
			this.mitNeko.Name = "mitNeko";
			this.mitNeko.Properties.Caption = resources.GetString("mitNeko.Properties.Caption");
			this.mitNeko.ThreeState = false;
			this.mitNeko.UseVisualStyleBackColor = false;
			//
			// GBAuftragsübersicht
			//
			this.Name = "GBAuftragsübersicht";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.mitNeko.Properties)).EndInit();
			this.ResumeLayout(false);
		}
		public GBAuftragsübersicht()
		{
			InitializeComponent();

			// The "<alle>" start item sits at index 0 with value -1. SetSelect adds an order-type
			// condition only for an index above 0, so this item means no filter.
			BaseComboBox.ComboItem sa = new BaseComboBox.ComboItem(ml.ml_string(98, "*   <alle>"), -1);
			auftragsartComboBox1.SetStartItems(new BaseComboBox.ComboItem[] { sa });
			auftragsartComboBox1.Requery();
			// Assigning the value here runs no query, because the picker requeries only from its
			// Leave handler.
			stichtag.Value = DateTime.Today;

		}

		public override void InitializeForFirstUsage()
		{
			base.InitializeForFirstUsage();

			auftragsartComboBox1.SelectedIndex = 0;

			// The handlers are attached after SelectedIndex is set to 0, so that initial selection
			// does not fire an extra requery.
			mitNeko.CheckedChanged += new System.EventHandler(this.mitNeko_CheckedChanged);
			auftragsartComboBox1.SelectedIndexChanged += new System.EventHandler(this.auftragsartComboBox1_SelectedIndexChanged);
		}

		protected override void Requery()
		{
			// The base arguments are ignored, and the SQL is rebuilt from the controls each time.
			SetSelect(null);
		}

		/// <summary>
		/// Department, order type, order and the ObjektName column become nested row groups, and
		/// the money columns become data cells. Any other column is hidden and may only be moved to
		/// the filter or data area.
		/// </summary>
		protected override PivotGridField createField(DataColumn col, string name)
		{
			PivotGridField pgf = base.createField(col, name);
			switch (pgf.FieldName)
			{
				case "Abteilung":
				case "Auftragsart":
				case "Auftrag":
				case ObjektName:
					pgf.Area = PivotArea.RowArea;
					break;

				case "geleistet":
				case "abzurechnen":
				case "abgerechnet":
				case "Schätzwert":
				case "Abschlag":
				case "Überhang":
				case "Erlös":
				case "Restschätzwert":
					pgf.Area = PivotArea.DataArea;
					break;

				default:
					pgf.Visible = false;
					pgf.AllowedAreas = PivotGridAllowedAreas.All & ~PivotGridAllowedAreas.RowArea & ~PivotGridAllowedAreas.ColumnArea;
					break;
			}
			return pgf;
		}

		public override void SetSelect(VELVORA.Core.Forms.Controls.SelectEventArgs e)
		{

			#region Datumsvariablen
			// The cutoff date is moved one day ahead so that every filter below can use "Datum <
			// cutoff" and still include everything dated on the chosen day itself. It is formatted
			// as yyyyMMdd with the invariant culture, so the SQL literal does not depend on the
			// client's date format.
			string stichtag = ((System.DateTime)this.stichtag.Value).Date.AddDays(1).ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
			bool mitNekostand = (bool)mitNeko.Checked;
			#endregion
			#region NKbis
			// With incidental costs on, this sums each order's costs dated before the cutoff,
			// excluding Abrechnungsart 3; abzurechnen counts only entries not yet billed. With
			// them off, a single all-null row keeps the left join valid but matches no order, so
			// the outer isnull calls yield 0.
			string NKbis = mitNekostand ? @"
select #auftrag, sum(Betrag) geleistet , sum(case when abgerechnet=1 then 0 else Betrag end) abzurechnen 
from gbNebenkosten 
where Datum<'" + stichtag + @"' and #Abrechnungsart<>3 
group by #auftrag" : "select null #auftrag, null geleistet , null abzurechnen";
			#endregion

			#region NKab
			// Costs with Abrechnungsart 3 (alias g) feed only the outer geleistet column; they are
			// never added to abzurechnen, abgerechnet, Überhang or Restschätzwert.
			string NKab = mitNekostand ? @"
select #auftrag, sum(Betrag) geleistet
from gbNebenkosten
where Datum<'" + stichtag + @"' and #Abrechnungsart = 3
group by #Auftrag" : "select null #auftrag, null geleistet";


			#endregion
			// The innermost union lists main orders and their sections (Abschnitt not null) that
			// are not locked before the cutoff; hid is the main order's id. An order is kept only
			// if its main order has a Vorgangsart 1 event before the cutoff and no Vorgangsart 10
			// event before it. abgerechnet is performed minus unbilled for hours (t) plus costs
			// (n). For example, t.geleistet 1000, t.abzurechnen 300, n.geleistet 200 and
			// n.abzurechnen 50 give abgerechnet 850 and abzurechnen 350. Überhang is Abschlag plus
			// Erlös minus those performed amounts. A Festpreis replaces the estimate plus costs.
			string sql = @"
select isnull(GBAbteilung.Name,'keine Abteilung') as Abteilung, 
				GBAuftragsart." + (GEObüroMain.GBEinstellungen.ShouldShowKurznameFor("GBAuftragsart") ? "Kurzname" : "Name") + @" Auftragsart, 
				GBAuftrag.Nummer Auftrag, 
				isnull(Objekt,'') as Objekt,
				(isnull(Festpreis, isnull(Schätzwert,0)+Nebenkosten)) Schätzwert, 
				(isnull(t.geleistet,0)+isnull(g.geleistet,0)+isnull(n.geleistet,0)) geleistet, 
				(isnull(t.geleistet,0)+isnull(n.geleistet,0)-isnull(t.abzurechnen,0)-isnull(n.abzurechnen,0)) abgerechnet, 
				(isnull(t.abzurechnen,0)+isnull(n.abzurechnen,0)) abzurechnen, 
				isnull(Abschlag,0) Abschlag, 
				(isnull(Erlös,0)) Erlös, 
				(isnull(Abschlag,0))+(isnull(Erlös,0))-(isnull(t.geleistet,0)+isnull(n.geleistet,0)) Überhang, 
				(isnull(Festpreis, isnull(Schätzwert,0)+isnull(Nebenkosten,0))-isnull(t.geleistet,0)-isnull(n.geleistet,0)) Restschätzwert 
from (
	select distinct uid ID,Nummer, #Auftragsart, Objekt, Festpreis, " + (mitNekostand ? "" : "0") + @" Nebenkosten 
	from (
		select id hid, id uid,Nummer, #Auftragsart, Objekt, Festpreis, isnull(Nebenkosten,0) Nebenkosten 
		from GBAuftrag 
		where Abschnitt is null and (gesperrt_seit is null or  gesperrt_seit>='" + stichtag + @"') 
		union select h.id, u.id,u.Nummer, u.#Auftragsart, u.Objekt, u.Festpreis, isnull(u.Nebenkosten,0) 
		from GBAuftrag h 
		join GBAuftrag u on h.id=u.#Auftrag#Hauptauftrag where u.Abschnitt is not null and (u.gesperrt_seit is null or u.gesperrt_seit>='" + stichtag + @"') 
	) auftragids 
	join gbvorgang a on a.#auftrag=hid and a.#vorgangsart=1 and a.datum<'" + stichtag + @"' 
	left join gbvorgang e on e.#auftrag=hid and e.#vorgangsart=10 and e.datum<'" + stichtag + @"' 
	where e.id is null
) GBAuftrag 
join GBAuftragsart on GBAuftragsart.ID=#Auftragsart 

/* Schätzung */

left join (
	select #auftrag, sum(Stundensatz*Dauer) Schätzwert 
	from gbschätzung 
	group by #auftrag
) s on s.#auftrag=GBAuftrag.id

/* Erlös und Abschlag */

left join (
	select #auftrag, 
		sum(case when Betrag=0 then 0 else Abschlag end) Abschlag, 
		sum(case when Betrag=0 then 0 else Erlös end) Erlös 
	from (
		select gbrechnung.#auftrag, 
			sum(Betrag) Betrag, 
			sum(case when #vorgangsart=4 and #Buchungsart%100=1 then Betrag else 0 end) Erlös, 
			sum(case when #vorgangsart in (2,3) and #Buchungsart%100=1 then Betrag else 0 end) Abschlag 
		from gbbuchung 
		join gbrechnung on gbbuchung.#rechnung=gbrechnung.id 
		left join gbrechnung a on a.id=gbrechnung.#rechnung#angerechnet_in 
		join gbvorgang on gbvorgang.id=gbrechnung.#vorgang 
		where GBVorgang.Datum<'" + stichtag + @"' AND GBBuchung.Datum<'" + stichtag + @"' 
					AND (a.Datum>='" + stichtag + @"' OR gbrechnung.#rechnung#angerechnet_in is null) 
					and #buchungsart!=-1 
					and #buchungsart/100 != 1 
		group by gbrechnung.#auftrag, gbrechnung.id
	) a group by #auftrag
) r on r.#auftrag=GBAuftrag.id

/* Stunden */

left join (
	select gbtagezeile.#auftrag
		, isnull(round(sum(cast (soll#dauer as money)*isnull(gbschätzung.stundensatz,(
				CASE WHEN GBTätigkeitsart.AUSSEN=1 THEN 
					StundensatzAussen 
				ELSE 
					StundensatzInnen 
				END
			))),2),0) geleistet
		, isnull(round(sum(

				case when abgerechnet=1 and (gesperrt_seit is null or gesperrt_seit<'" + stichtag + @"') then 
					0 
				else 
					cast(soll#dauer as money)*isnull(gbschätzung.stundensatz,(
						CASE WHEN GBTätigkeitsart.AUSSEN=1 THEN 
							StundensatzAussen 
						ELSE 
							StundensatzInnen 
						END
					)) 
				END

			),2),0) abzurechnen 
	from gbtagezeile
	join GBTätigkeitsart ON GBTätigkeitsart.ID=gbtagezeile.#Tätigkeitsart AND " + Data.Queries.GBTagezeile.FilterForNoInfo("GBTätigkeitsart") + @"
	join gbauftrag on gbauftrag.id=gbtagezeile.#auftrag 
	join gbmitarbeiter on gbmitarbeiter.id=gbtagezeile.#mitarbeiter 
	join gbmitarbeitergruppeStundensatz 
		on gbmitarbeitergruppeStundensatz.#Mitarbeitergruppe=isnull(#Mitarbeitergruppe#abrechnen_als,gbmitarbeiter.#mitarbeitergruppe) 
		AND gbmitarbeitergruppeStundensatz.#stundensatz=gbauftrag.#Stundensatz
	left join gbschätzung 
		on gbschätzung.#auftrag=gbtagezeile.#auftrag 
		and gbschätzung.#mitarbeitergruppe=gbmitarbeitergruppeStundensatz.#Mitarbeitergruppe 
		AND GBTätigkeitsart.Aussen=GBSchätzung.Aussen
	where Datum<'" + stichtag + @"' 
	group by gbtagezeile.#auftrag
) t on t.#auftrag=GBAuftrag.id

/* Nebenkosten */

left join (" + NKbis + @") n on n.#auftrag=GBAuftrag.id

left join (" + NKab + @") g on g.#Auftrag = GBAuftrag.ID

left join GBAbteilung on GBAbteilung.ID = GBAuftragsart.#Abteilung 
where 1=1 AND " + GEObüroMain.gbform.AuftragFilterCombobox.GetAuftragFilterExpression("GBAuftrag.ID", true, false)
						;
			// Index 0 is "<alle>". Any other entry's value is converted to an integer before it is
			// formatted into the condition.
			if (auftragsartComboBox1.SelectedIndex > 0)
			{
				sql += string.Format(" AND GBAuftrag.#Auftragsart={0}", Convert.ToInt32(auftragsartComboBox1.SelectedValue));
			}

			this.ReadOnly = true;
			this.timeout = 0;
			base.SetSelect(new VELVORA.Core.Forms.Controls.SelectEventArgs(sql));
		}

		public override string getTitel()
		{
			return ml.ml_string(65, "Auftragsübersicht");
		}

		#region Events
		private void auftragsartComboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Requery();
		}
		/// <summary>
		/// The query runs when focus leaves the date picker, not on every change to its value.
		/// </summary>
		private void gbDateTimePicker1_Leave(object sender, System.EventArgs e)
		{
			Requery();
		}

		private void ausführlich_CheckedChanged(object sender, System.EventArgs e)
		{
			Requery();
		}
		private void mitNeko_CheckedChanged(object sender, System.EventArgs e)
		{
			Requery();
		}
		#endregion
	}
}
