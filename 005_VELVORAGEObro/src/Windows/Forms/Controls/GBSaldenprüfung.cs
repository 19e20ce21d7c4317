/*
 * Lets the user pick a bank account and enter an opening balance, then shows a running balance per
 * document number. Start validates the inputs and loads per-document sums of booked entries for
 * that account into the nested read-only list. It then rewrites those sums as running balances and
 * fills the end, debit and credit totals. The loaded table must be refreshed before the running
 * balance is computed.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Forms.Editors;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class GBSaldenprüfung : GBControl
	{
		private GBPanel panel1;
		private GBButton btnStart;
		private GBLabel gbLabel2;
		private GBComboBoxKonto konto;
		private GBLabel gbLabel1;
		private GBSaldenprüfung.PrüfungListe saldenListe;
		private GBCurrencyTextBox vortrag;
		private GBPanel panel2;
		private GBLabel gbLabel3;
		private GBLabel gbLabel4;
		private GBCurrencyTextBox endsaldo;
		private GBLabel gbLabel5;
		private GBLabel gbLabel6;
		private GBCurrencyTextBox soll;
		private GBCurrencyTextBox haben;

		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public GBSaldenprüfung()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
		}

		/// <summary>
		/// Bereinigen der verwendeten Ressourcen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBSaldenprüfung));
			this.panel1 = new GBPanel();
			this.btnStart = new GBButton();
			this.vortrag = new GBCurrencyTextBox();
			this.gbLabel2 = new GBLabel();
			this.konto = new GBComboBoxKonto();
			this.gbLabel1 = new GBLabel();
			this.saldenListe = new GBSaldenprüfung.PrüfungListe();
			this.panel2 = new GBPanel();
			this.haben = new GBCurrencyTextBox();
			this.gbLabel6 = new GBLabel();
			this.soll = new GBCurrencyTextBox();
			this.gbLabel5 = new GBLabel();
			this.endsaldo = new GBCurrencyTextBox();
			this.gbLabel3 = new GBLabel();
			this.gbLabel4 = new GBLabel();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btnStart);
			this.panel1.Controls.Add(this.vortrag);
			this.panel1.Controls.Add(this.gbLabel2);
			this.panel1.Controls.Add(this.konto);
			this.panel1.Controls.Add(this.gbLabel1);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// btnStart
			// 
			resources.ApplyResources(this.btnStart, "btnStart");
			this.btnStart.Name = "btnStart";
			this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
			// 
			// vortrag
			// 
			this.vortrag.Format = "C";
			resources.ApplyResources(this.vortrag, "vortrag");
			this.vortrag.Name = "vortrag";
			// 
			// gbLabel2
			// 
			resources.ApplyResources(this.gbLabel2, "gbLabel2");
			this.gbLabel2.Name = "gbLabel2";
			// 
			// konto
			// 
			resources.ApplyResources(this.konto, "konto");
			this.konto.KontoType = VELVORA.GEObüro.Contracts.KontoTyp.Bank;
			this.konto.KontoFilter = VELVORA.GEObüro.Forms.Editors.KontoFilterTyp.SingleType;
			this.konto.IsExclusiveFilter = true;
			this.konto.Name = "konto";
			this.konto.Numeric = true;
			// 
			// gbLabel1
			// 
			resources.ApplyResources(this.gbLabel1, "gbLabel1");
			this.gbLabel1.Name = "gbLabel1";
			// 
			// saldenListe
			// 
			resources.ApplyResources(this.saldenListe, "saldenListe");
			this.saldenListe.EnableAnsichten = false;
			this.saldenListe.Name = "saldenListe";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.haben);
			this.panel2.Controls.Add(this.gbLabel6);
			this.panel2.Controls.Add(this.soll);
			this.panel2.Controls.Add(this.gbLabel5);
			this.panel2.Controls.Add(this.endsaldo);
			this.panel2.Controls.Add(this.gbLabel3);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// haben
			// 
			this.haben.AcceptsReturn = true;
			resources.ApplyResources(this.haben, "haben");
			this.haben.Format = "C";
			this.haben.Name = "haben";
			this.haben.ReadOnly = true;
			// 
			// gbLabel6
			// 
			resources.ApplyResources(this.gbLabel6, "gbLabel6");
			this.gbLabel6.Name = "gbLabel6";
			// 
			// soll
			// 
			this.soll.AcceptsReturn = true;
			this.soll.Format = "C";
			resources.ApplyResources(this.soll, "soll");
			this.soll.Name = "soll";
			this.soll.ReadOnly = true;
			// 
			// gbLabel5
			// 
			resources.ApplyResources(this.gbLabel5, "gbLabel5");
			this.gbLabel5.Name = "gbLabel5";
			// 
			// endsaldo
			// 
			this.endsaldo.AcceptsReturn = true;
			this.endsaldo.Format = "C";
			resources.ApplyResources(this.endsaldo, "endsaldo");
			this.endsaldo.Name = "endsaldo";
			this.endsaldo.ReadOnly = true;
			// 
			// gbLabel3
			// 
			resources.ApplyResources(this.gbLabel3, "gbLabel3");
			this.gbLabel3.Name = "gbLabel3";
			// 
			// gbLabel4
			// 
			resources.ApplyResources(this.gbLabel4, "gbLabel4");
			this.gbLabel4.Name = "gbLabel4";
			// 
			// GBSaldenprüfung
			// 
			this.Controls.Add(this.gbLabel4);
			this.Controls.Add(this.saldenListe);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel2);
			this.Name = "GBSaldenprüfung";
			resources.ApplyResources(this, "$this");
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		private void btnStart_Click(object sender, System.EventArgs e)
		{
			// CheckAll returns true when a check has failed, so the query runs only when it
			// returns false.
			if (!CheckAll())
			{
				long kontoNr;
				// A selected value that is not an integer string ends the click without any
				// message.
				if (!long.TryParse(Convert.ToString(konto.SelectedValue, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out kontoNr))
					return;
				string strSQL;
				// Amounts are negated and summed per document number, in ascending order. The
				// account number is formatted with invariant culture.
				strSQL = string.Format(CultureInfo.InvariantCulture, "select BelegNr, sum (-betrag) Laufsaldo from gbbuchung where buchen=1 and belegnr is not null and #konto={0} group by belegnr order by belegnr", kontoNr);
				saldenListe.SetSelect(new SelectEventArgs(strSQL));
				// zuvor readonly Spalten wieder schreibbar machen
				saldenListe.DataSet.Tables[0].Columns["Laufsaldo"].ReadOnly = false;

				calcLaufsaldo();
			}
		}

		/// <summary>
		/// Overwrites each row's Laufsaldo with the running total, starting at the opening balance.
		/// Example: opening 100 and sums -30, 50 give rows 70, 120, debit -30, credit 50 and end
		/// balance 120.
		/// </summary>
		private void calcLaufsaldo()
		{
			decimal dVortrag = vortrag.Value;
			decimal dSoll = 0;
			decimal dHaben = 0;
			foreach (DataRow dr in saldenListe.DataSet.Tables[0].Rows)
			{
				decimal dBetrag = (decimal) dr["Laufsaldo"];
				dVortrag += dBetrag;
				// Zero and negative sums go to debit, so the debit total is zero or negative.
				if (dBetrag > 0)
					dHaben += dBetrag;
				else
					dSoll += dBetrag;
				dr["Laufsaldo"] = dVortrag;
			}
			endsaldo.Value = dVortrag;
			soll.Value = dSoll;
			haben.Value = dHaben;
		}

		public override bool CheckAll()
		{
			if (konto.SelectedValue == null)
			{
				ErrorMessage(konto, ml.ml_string(2443, "Konto auswählen!"));
				return true;
			}
			if (vortrag.Text == null)
			{
				ErrorMessage(vortrag, ml.ml_string(2444, "Vortrag eingeben!"));
				return true;
			}
			return base.CheckAll ();
		}

		#region Liste
		/// <summary>
		/// A list that allows no new rows, shows BELEGNR as document number and makes every
		/// generated column read-only.
		/// </summary>
		class PrüfungListe : GBBasisListe
		{
			public PrüfungListe()
			{
				DataGrid.AllowNew = false;
				MappingHeaderTextHash.Add("BELEGNR", ml.ml_string(2445, "Belegnummer"));
			}

			protected override CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, CustomDataGridColumnStyle cs)
			{
				cs = base. CreateColumnStyle (c, cs);
				// A null style from the base class is passed back unchanged.
				if (cs != null)
					cs.ReadOnly = true;
				return cs;
			}
		}
		#endregion
	}
}
