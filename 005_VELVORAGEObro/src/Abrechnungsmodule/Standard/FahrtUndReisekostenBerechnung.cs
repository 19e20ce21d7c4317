/*
 * Computes an order's travel costs as mileage cost plus allowances. A non-refresh load sets a
 * flag, and the next beginBerechnung then runs ResetData once. ResetData fills Tage, Km and
 * Reisekosten in one of two ways. From the settings, it uses distinct field-work dates, the
 * largest Gemarkung distance and processed field hours per staff group. From the side costs, it
 * sums the selected rows of two side-cost types. getBetrag adds Fahrtkosten to Reisekosten. The
 * IStaticBerechnung members only record whether Add was called since the last Reset.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Data;
using System.Collections;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using System.Xml.Serialization;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.ML;
using VELVORA.Core;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
	public class FahrtUndReisekostenBerechnung : KOBerechnung, IKostenordnungsBerechnung, IControlBerechnung, IStaticBerechnung, IIgnoreNebenkosten
	{
		public enum BerechnungsVorgaben
		{
			[ml_Description(4615, "aus Einstellungen")] Einstellung, 
			[ml_Description(4616, "aus Nebenkosten")] Nebenkosten 
		}

		/// <summary>
		/// Shared by GetReisekosten, which clears and refills it and then calls Process, and
		/// GetAußenStundenFromMitarbeitergruppen, which reads the processed items.
		/// </summary>
		private readonly StundenRundungsEngine rundungsManager = new StundenRundungsEngine();

		private bool resetData;

		private bool isNeeded;

		[DefaultValue(BerechnungsVorgaben.Einstellung)]
		public BerechnungsVorgaben BerechnungsVorgabe { get; set; }

		/// <summary>
		/// in Einstellungen definiert
		/// </summary>
		/// <remarks>= außendienstTage</remarks>
		[DefaultValue(0)]
		public int Tage { get; set; }

		/// <summary>
		/// in Einstellungen definiert
		/// </summary>
		[DefaultValue(typeof(decimal), "0")]
		public decimal Reisekosten { get; set; }

		/// <summary>
		/// in Einstellungen definiert (immer 0)
		/// </summary>
		[DefaultValue(typeof(decimal), "0"), Browsable(false)]
		public decimal Tagegelder
		{
			get { return decimal.Zero; }
			set { Reisekosten = value; }
		}

		/// <summary>
		///  nur für Infomieren (enspricht der Fahrtkosten / KmSatz)
		/// </summary>
		[DefaultValue(0)]
		public int Km { get; set; }

		// hier in Cent
		public decimal KmSatz
		{
			get { return Abrechnungsmodul.Konfiguration.KmSatz; }
		}

		/// <summary>
		/// aktuell (Pfennig)
		/// </summary> 
		public decimal Fahrtkosten
		{
			get
			{
				// Example: 120 km at 30 cent gives 3600, which getBetrag turns into 36.00.
				return Km * KmSatz;
			}
		}

		protected override void initArtikelstamm(Guid abrechnungsartGuid, bool refresh)
		{
			base.initArtikelstamm(abrechnungsartGuid, refresh);

			resetData = !refresh;
		}

		protected override void beginBerechnung()
		{
			base.beginBerechnung();
			
			// Assigned before ResetData can use the engine.
			rundungsManager.Konfiguration = Abrechnungsmodul.Konfiguration;

			if (resetData)
			{
				ResetData();
				resetData = false;
			}
		}

		public void ResetData()
		{
			// Tage is counted in both modes, but only the settings mode uses it for Km.
			Tage = GetAußendienstTage();
			switch (BerechnungsVorgabe)
			{
				case BerechnungsVorgaben.Einstellung:
					Km = GetKm(Tage);
					Reisekosten = GetReisekosten();
					break;

				case BerechnungsVorgaben.Nebenkosten:
					Km = (int)GetKmFromNebenkosten();
					Reisekosten = GetReisekostenFromNebenkosten();
					break;
			}
		}

		/// <summary>
		/// Berechnet Km
		/// </summary>
		public int GetKm(int außendienstTage)
		{
			// Counts two trips of the largest distance per field-work day. Example: 3 days at 12
			// km gives 72.
			return außendienstTage * GetGemarkungsEntfernung() * 2;
		}

		public decimal GetReisekosten()
		{
			decimal reisekosten = 0;

			// Clears the earlier items so that repeated calls do not double-count hours.
			rundungsManager.ItemCollection.Clear();

			RundungsItemFactory rundungsItemFactory = new RundungsItemFactory();
			foreach (DataRow row in StundenTable.AsEnumerable())
			{
				var rundungsItem = rundungsItemFactory.CreateRundungsItem(row, true);
				rundungsManager.ItemCollection.Add(rundungsItem);
			}

			rundungsManager.Process();

			foreach (AbrechnungsmodulKonfiguration.Mitarbeitergruppe mitarbeitergruppe in Abrechnungsmodul.Konfiguration.Mitarbeitergruppen)
			{
				// Only groups billed for field work that have IDs contribute. Example: 8 hours at
				// a TagegeldSatz of 5.00 adds 40.00.
				if (mitarbeitergruppe.AußenAbgerechnet && mitarbeitergruppe.MitarbeitergruppenIDs != null)
				{
					float stunden = GetAußenStundenFromMitarbeitergruppen(mitarbeitergruppe.MitarbeitergruppenIDs);
					reisekosten += (decimal)stunden * mitarbeitergruppe.TagegeldSatz;
				}
			}

			return reisekosten;
		}

		public int GetAußendienstTage()
		{
			// Counts distinct calendar dates, so two field entries on the same day count once.
			return StundenTable.AsEnumerable()
					.Where(row => row.Field<bool>("aussen"))
					.Select(row => (row.Field<DateTime>("Datum")).Date)
					.Distinct()
					.Count();
		}

		private float GetAußenStundenFromMitarbeitergruppen(int[] ids)
		{
			var idList = new ArrayList(ids);
			return rundungsManager.ItemCollection
						.Where(rundItem => rundItem.Aussen && idList.Contains(rundItem.MitarbeitergruppenID))
						.Select(rundItem => rundItem.Dauer)
						.Sum();
		}

		private int GetGemarkungsEntfernung()
		{
			// Uses the largest distance among the Gemarkungen linked to the order, which is passed
			// as the positional parameter.
			var query = @"SELECT max(Entfernung) as Entfernung FROM GBGemarkung
													INNER JOIN GBAuftragGemarkung ON GBAuftragGemarkung.#Gemarkung = GBGemarkung.ID
													WHERE #Auftrag=?";
			var command = GBDB.Instance.CreateCommand(query);
			var parameter = command.CreateParameter();
			parameter.Value = BerechnungsInfo.AuftragsID;
			command.Parameters.Add(parameter);
			// A NULL max (no linked Gemarkung) or any non-double result yields 0; fractions are
			// truncated.
			var entfernung = command.ExecuteScalar() as double?;
			if (!entfernung.HasValue)
				return 0;

			return (int)entfernung.Value;
		}

		public float GetKmFromNebenkosten()
		{
			// Sums the Anzahl of selected rows of side-cost type 4; ResetData truncates the result
			// to int.
			return (float)NebenkostenTable.AsEnumerable()
				.Where(row => row.Field<int>("#Nebenkostenart") == 4 && (row["Auswahl"].Equals(true)))
				.Select(row => row.Field<double>(AnzahlSpaltenName)).Sum();
		}

		public decimal GetReisekostenFromNebenkosten()
		{
			return NebenkostenTable.AsEnumerable()
				.Where(row => row.Field<int>("#Nebenkostenart") == 3 && (row["Auswahl"].Equals(true)))
				.Select(row => row.Field<decimal>(BetragSpaltenName)).Sum();
		}

		protected override bool isEmpty()
		{
			// Tage alone never makes the calculation non-empty.
			return Reisekosten == 0 && Km == 0;
		}

		protected override decimal getBetrag(decimal betrag, decimal ustZwischenSumme, decimal zwischenGesamtSumme)
		{
			// Fahrtkosten uses KmSatz, which is in cent, so it is converted before Reisekosten is added.
			return Fahrtkosten / 100m + Reisekosten;
		}

		public AbrechnungsartControl CreateControl()
		{
			return new FahrtUndReisekostenBerechnungControl();
		}

		#region IStaticBerechnung

		[Browsable(false)]
		public bool IsNeeded
		{
			get { return isNeeded; }
		}

		/// <summary>
		/// The argument is ignored; any Add marks this calculation as needed until Reset is called.
		/// </summary>
		public void Add(AbrechnungsartBerechnung berechnung)
		{
			isNeeded = true;
		}

		public void Reset()
		{
			isNeeded = false;
		}

		#endregion

		[Browsable(false)]
		public bool AutoRemove
		{
			get { return false; }
		}
	}
}
