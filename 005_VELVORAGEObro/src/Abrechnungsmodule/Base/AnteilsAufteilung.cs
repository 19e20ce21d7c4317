/*
 * Keeps one weighted share per cost bearer ID and turns a total amount into per-bearer amounts in
 * proportion to the weights. refreshAnteile syncs the shares with BaseAufteilung.KtIDs and fills
 * zero weights. SetGesamtBetrag computes rounded amounts and hands rounding residues to Verteiler
 * for cent balancing. GetDataTable shows the weights as a grid, and edits to it flow back through
 * table_ColumnChanged. Shares created through AddAnteil point back to this instance, so changing
 * any of their properties marks the split for recomputation.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Standard;
using VELVORA.GEObüro.IO.Kommandos;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms.Controls;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Serialization;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	[Serializable]
	public class AnteilsAufteilung : BaseAufteilung, ICloneable
	{
		/// <summary>
		/// Keyed by cost bearer ID. It stays null until AddAnteil or ClearAnteile runs, and most
		/// members treat null as empty.
		/// </summary>
		[XmlIgnore]
		Dictionary<int, Anteil> anteilsHash;
		decimal gesamtBetrag = 0;
		/// <summary>
		/// Set by any Anteil setter and by the Anteile setter. It makes SetGesamtBetrag recompute
		/// even when the total is unchanged.
		/// </summary>
		bool anteilGeändert = false;
		/// <summary>
		/// Set by grid edits only and reported by HasChanges. Programmatic changes leave it
		/// untouched.
		/// </summary>
		bool dataTableGeändert = false;

		#region public Properties

		/// <summary>
		/// Target weight total. When it is above zero, refreshAnteile spreads the remainder over
		/// the zero-weight shares. Editing the grid's total row sets it.
		/// </summary>
		[XmlIgnore]
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.DefaultValue(0f)]
		public float GesamtAnteil { get; set; } = 0;

		public override int Count
		{
			get
			{
				if (anteilsHash == null)
					return 0;
				else
					return anteilsHash.Count;
			}
		}

		[System.ComponentModel.Browsable(false)]
		public Anteil[] Anteile
		{
			get
			{
				if (anteilsHash == null)
				{
					return new Anteil[0];
				}
				Anteil[] ret = new Anteil[anteilsHash.Count];
				int intCtr = 0;
				foreach (Anteil anteil in anteilsHash.Values)
				{
					ret[intCtr] = anteil;
					intCtr++;
				}
				return ret;
			}
			// Replaces all shares with copies made through AddAnteil, so each copy belongs to this
			// instance. A repeated ID makes Dictionary.Add throw.
			set
			{
				ClearAnteile();
				foreach (Anteil anteil in value)
				{
					AddAnteil(anteil);
				}
				anteilGeändert = true;
			}
		}
		#endregion

		/// <summary>
		/// True when every weight equals the first and, if anteilswert is given, also equals it. An
		/// empty dictionary gives true. Example: weights 2,2,3 fail at the third.
		/// </summary>
		public override bool HasGleicheAnteile(int? anteilswert = null)
		{
			float first = -1;
			bool firstRun = true;
			foreach (Anteil anteil in anteilsHash.Values)
			{
				if ((!firstRun && first != anteil.Wert) || (anteilswert.HasValue && anteil.Wert != anteilswert.Value))
					return false;
				firstRun = false;
				first = anteil.Wert;
			}
			return true;
		}

		#region public methods
		public Anteil AddAnteil(int ktID, float anteilsWert)
		{
			Anteil anteil = AddAnteil(ktID);
			anteil.Wert = anteilsWert;
			return anteil;
		}

		public event EventHandler AufteilungChanged;

		protected void OnAufteilungChanged()
		{
			AufteilungChanged?.Invoke(this, EventArgs.Empty);
		}

		#region AddAnteil
		/// <summary>
		/// Creates the dictionary on first use and links the new share to this instance with weight
		/// 0. Adding an ID twice makes Dictionary.Add throw.
		/// </summary>
		public Anteil AddAnteil(int ktID)
		{
			if (anteilsHash == null)
			{
				anteilsHash = new Dictionary<int, Anteil>();
			}
			Anteil Anteil = new Anteil(this);
			anteilsHash.Add(ktID, Anteil);
			Anteil.KostenträgerID = ktID;
			return Anteil;
		}

		public Anteil AddAnteil(Anteil anteil)
		{
			return AddAnteil(anteil.KostenträgerID, anteil.Wert);
		}
		#endregion

		/// <summary>
		/// Builds one row per cost bearer item plus a closing total row. The hidden _Anteil column
		/// links each row to its share, and _IsSumme marks the total row. Each item must be a
		/// GBComboBoxKostenträger.KostenträgerItem for the loop's cast to succeed.
		/// </summary>
		public override DataTable GetDataTable(IKostenträgerItem[] kostenträgerItems, int[] ktIDs)
		{
			DataTable table = new DataTable();

			table.Columns.Add("#Adresse", typeof(int));
			table.Columns.Add("Kostenträger", typeof(string));
			DataColumn anteilsColumn = table.Columns.Add("Anteil", typeof(float));
			anteilsColumn.AllowDBNull = false;
			table.Columns.Add("_Anteil", typeof(Anteil));
			table.Columns.Add("_IsSumme", typeof(bool));

			if (anteilsHash == null || anteilsHash.Count == 0)
				RefreshAnteile();

			foreach (GBComboBoxKostenträger.KostenträgerItem item in kostenträgerItems)
			{
				Anteil kt = GetHashAnteilFor(item.KostenträgerID);
				DataRow newRow = table.NewRow();
				newRow["#Adresse"] = item.KostenträgerAdressID;
				newRow["Kostenträger"] = item.Name;
				newRow["Anteil"] = kt.Wert;
				newRow["_Anteil"] = kt;
				table.Rows.Add(newRow);
			}
			DataRow summenRow = table.NewRow();
			summenRow["Kostenträger"] = "Gesamt:";
			summenRow["Anteil"] = GetGesamtAnteilsWert();
			summenRow["_IsSumme"] = true;
			table.Rows.Add(summenRow);

			// The handler is attached only after the rows are filled, so filling them does not run
			// the edit logic.
			table.ColumnChanged += new DataColumnChangeEventHandler(table_ColumnChanged);
			return table;
		}

		/// <summary>
		/// Leaves an empty but non-null dictionary. Later AddMissingKtsToHash calls therefore start
		/// new shares at weight 0 instead of 1.
		/// </summary>
		public void ClearAnteile()
		{
			if (anteilsHash == null)
			{
				anteilsHash = new Dictionary<int, Anteil>();
				return;
			}
			anteilsHash.Clear();
		}

		public override float GetAnteilsWert(int ktAdressId)
		{
			return GetHashAnteilFor(ktAdressId)?.Wert ?? 0f;
		}
		#endregion

		#region private methods
		/// <summary>
		/// Stale IDs are dropped first, so their weights never count toward the totals that
		/// Aufteilen uses.
		/// </summary>
		protected override void refreshAnteile()
		{
			RemoveNotExistingKtsFromHash();
			AddMissingKtsToHash();
			if (GesamtAnteil > 0)
				Aufteilen(GesamtAnteil);
			else
				aufteilenNachAnteilsAnzahl();
		}

		private void AddMissingKtsToHash()
		{
			// On the very first fill every share starts at 1, which gives an equal split. After
			// that, new shares start at 0 so that Aufteilen can give them the unassigned
			// remainder.
			float anteilswert = anteilsHash == null ? 1 : 0;
			foreach (int ktId in BaseAufteilung.KtIDs)
			{
				if (!ExistAnteilFor(ktId))
					AddAnteil(ktId, anteilswert);
			}
		}

		private void RemoveNotExistingKtsFromHash()
		{
			if (anteilsHash == null)
				return;
			List<int> list = new List<int>(BaseAufteilung.KtIDs);

			List<int> removeList = new List<int>();
			foreach (int key in anteilsHash.Keys)
			{
				if (!list.Contains(key))
				{
					removeList.Add(key);
				}
			}
			foreach (int removeKey in removeList)
			{
				anteilsHash.Remove(removeKey);
			}
		}

		/// <summary>
		/// Uses the current weight sum as the target. With weights 1,1,0 the remainder is 2-1-1=0,
		/// so the zero-weight share stays 0.
		/// </summary>
		private void aufteilenNachAnteilsAnzahl()
		{
			float gesamtAnteilsGröße = GetGesamtAnteilsWert();
			Aufteilen(gesamtAnteilsGröße);
		}

		/// <summary>
		/// Keeps each non-zero weight and subtracts it from the target, then splits the rest evenly
		/// over the zero-weight shares. Example: target 10 with weights 4,0,0 leaves 6, so each
		/// zero share gets 3. A target below the fixed weights gives negative weights.
		/// </summary>
		private void Aufteilen(float aufteilungsBetrag)
		{
			if (anteilsHash == null)
				return;
			List<Anteil> list = new List<Anteil>(anteilsHash.Values);
			for (int i = 0; i < list.Count; i++)
			{
				Anteil Anteil = list[i];
				if (Anteil.Wert != 0)
				{
					aufteilungsBetrag -= Anteil.Wert;
					list.RemoveAt(i--);
				}
			}

			if (list.Count > 0)
			{
				float betragForEach = aufteilungsBetrag / list.Count;
				foreach (Anteil anteil in list)
				{
					anteil.Wert = betragForEach;
				}
			}
		}

		private bool ExistAnteilFor(int ktID)
		{
			return anteilsHash?.ContainsKey(ktID) ?? false;
		}

		private Anteil GetHashAnteilFor(int ktID)
		{
			if (!ExistAnteilFor(ktID))
				return null;
			return anteilsHash[ktID];
		}
		#endregion
		#region IAufteilungsManager Member

		/// <summary>
		/// Recomputes only when a share changed or the total differs. Each amount is weight times
		/// total divided by the weight sum, rounded to money precision. The leftover of the total
		/// goes to the first share in dictionary order. Example: 10.00 over weights 1,1,1 gives
		/// 3.33 each, and the missing 0.01 goes to the first share.
		/// </summary>
		public void SetGesamtBetrag(decimal gesamtBetrag)
		{
			if (anteilsHash == null)
				return;
			if (anteilGeändert || this.gesamtBetrag != gesamtBetrag)
			{
				this.gesamtBetrag = decimal.Round(gesamtBetrag, 2, MidpointRounding.ToEven);
				float gesamtAnteilsGröße = GetGesamtAnteilsWert();
				decimal summeGerundet = 0;
				foreach (Anteil anteil in anteilsHash.Values)
				{
					Anteil kt = GetHashAnteilFor(anteil.KostenträgerID);
					anteil.Wert = kt.Wert;
					if (gesamtAnteilsGröße != 0)
					{
						decimal raw = ((decimal)anteil.Wert * this.gesamtBetrag) / ((decimal)gesamtAnteilsGröße);
						anteil.Betrag = Math.Round(raw, MoneyNachkommastellenKommandoAttribute.PrecisionForMoney, MidpointRounding.ToEven);

						if (raw != anteil.Betrag)
						{
							Verteiler.AddRundungsBeträge(anteil.KostenträgerID, raw, anteil.Betrag);
						}
					}
					else
						anteil.Betrag = decimal.Zero;
					summeGerundet += anteil.Betrag;

				}
				decimal diff = this.gesamtBetrag - summeGerundet;
				List<Anteil> list = new List<Anteil>(anteilsHash.Values);

				if (diff != decimal.Zero)
				{
					list[0].Betrag += diff;
					Verteiler.AddRundungsBeträge(list[0].KostenträgerID, decimal.Zero, diff);
				}

				Verteiler.VerteileRundungsBetrag(list);
			}
		}

		/// <summary>
		/// ktID -1 returns the amount unsplit. Any other ID recomputes the split and returns that
		/// bearer's amount; an ID without a share makes the indexer throw KeyNotFoundException.
		/// </summary>
		public override decimal GetBetrag(int ktID, decimal aufteilungsBetrag)
		{
			decimal betrag = aufteilungsBetrag;
			if (ktID != -1)
			{
				SetGesamtBetrag(aufteilungsBetrag);
				if (anteilsHash != null)
					betrag = anteilsHash[ktID].Betrag;
			}
			return betrag;
		}

		public override float GetGesamtAnteilsWert()
		{
			float gesamtAnteilsGröße = 0;
			if (anteilsHash != null)
				foreach (Anteil anteil in anteilsHash.Values)
				{
					gesamtAnteilsGröße += anteil.Wert;
				}

			return gesamtAnteilsGröße;
		}

		#endregion

		/// <summary>
		/// Detaches itself while writing back, so its own writes do not re-enter it. An Anteil edit
		/// on a bearer row copies the weight into its share. An edit on the total row, which has no
		/// _Anteil, sets GesamtAnteil. AufteilungChanged fires for every edit.
		/// </summary>
		private void table_ColumnChanged(object sender, DataColumnChangeEventArgs e)
		{
			dataTableGeändert = true;
			DataTable table = e.Column.Table;

			table.ColumnChanged -= table_ColumnChanged;

			bool hasChanged = false;
			Anteil anteil = e.Row["_Anteil"] as Anteil;
			if (anteil != null)
			{
				if (e.Column.ColumnName == "Anteil")
				{
					anteil.Wert = (float)e.Row[e.Column];

					hasChanged = true;
				}
			}
			else
			{
				float anteilswert = (float)e.Row["Anteil"];
				GesamtAnteil = anteilswert;
				hasChanged = true;
			}

			if (hasChanged)
			{
				RefreshAnteile();
				foreach (DataRow row in table.Rows)
				{
					anteil = row["_Anteil"] as Anteil;
					row["Anteil"] = anteil?.Wert ?? GetGesamtAnteilsWert();
				}
			}

			OnAufteilungChanged();

			table.ColumnChanged += table_ColumnChanged;
		}

		#region IAufteilungsManager Member


		/// <summary>
		/// Both instances are refreshed so their shares match the current IDs. Betrag and Wert are
		/// then copied for each ID present in the copy; GesamtAnteil and event handlers are not
		/// copied.
		/// </summary>
		public object Clone()
		{
			AnteilsAufteilung aufteilung = new AnteilsAufteilung();
			aufteilung.RefreshAnteile();
			RefreshAnteile();
			Assign(aufteilung);

			return aufteilung;
		}

		void Assign(AnteilsAufteilung aufteilung)
		{
			if (aufteilung.anteilsHash != null && anteilsHash != null)
			{
				foreach (Anteil anteil in aufteilung.anteilsHash.Values)
				{
					Anteil origAnteil = GetHashAnteilFor(anteil.KostenträgerID);
					Assign(anteil, origAnteil);
				}
			}
		}

		void Assign(Anteil anteil, Anteil origAnteil)
		{
			if (origAnteil == null)
				return;
			anteil.Betrag = origAnteil.Betrag;
			anteil.Wert = origAnteil.Wert;
		}
		#endregion

		#region IAufteilungsManager Member

		void aufteilungsCollection_AufteilungChanged(object sender, EventArgs e)
		{
			OnAufteilungChanged();
		}
		#endregion

		#region IAufteilungsManager Member


		public bool HasChanges()
		{
			return dataTableGeändert;
		}

		#endregion

		#region Members
		/// <summary>
		/// Each setter marks the owning split as changed when an owner is set. The parameterless
		/// constructor has no owner and starts the weight at 1. Clone keeps the same owner
		/// reference.
		/// </summary>
		[Serializable]
		public class Anteil : ICloneable
		{
			decimal betrag;
			int kostenträgerID = -1;
			float wert = 1f;

			public int KostenträgerID
			{
				get { return kostenträgerID; }
				set
				{
					kostenträgerID = value;
					if (aufteilung != null)
						aufteilung.anteilGeändert = true;
				}
			}

			public float Wert
			{
				get { return wert; }
				set
				{
					wert = value;
					if (aufteilung != null)
						aufteilung.anteilGeändert = true;
				}
			}

			public decimal Betrag
			{
				get { return betrag; }
				set
				{
					betrag = value;
					if (aufteilung != null)
						aufteilung.anteilGeändert = true;
				}
			}

			public Anteil()
			{
			}

			AnteilsAufteilung aufteilung;
			public Anteil(AnteilsAufteilung aufteilung, float wert = 0)
			{
				this.aufteilung = aufteilung;
				this.wert = wert;
			}

			public object Clone()
			{
				return MemberwiseClone();
			}
		}
		#endregion
	}

}
