/*
 * Computes a revenue discount from a target unit price and spreads it over the discountable
 * positions above it. In phase 1, CleanUpCalculation collects the revenue rows that have the same
 * tax rate and come after the previous discount of that rate. Their total becomes Einzelpreis. It
 * then derives RabattEinzelpreis from RabattProzent, or the reverse, and forces each position's
 * amount to its proportional share of the discounted price. In every phase, Betrag ends up as
 * RabattEinzelpreis minus Einzelpreis.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.IO.Kommandos;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
	public class ErlösRabattBerechnung : AbrechnungsartBerechnung, IRabattBerechnung
	{
		private readonly Rabatt rabatt = new Rabatt();

		[XmlIgnore]
		public override decimal DiffBetrag
		{
			get { return RabattEinzelpreis - Einzelpreis; }
		}

		[DefaultValue(typeof(decimal), "0")]
		public decimal RabattEinzelpreis { get; set; }

		[DefaultValue(0f)]
		public float RabattProzent { get; set; }

		/// <summary>
		/// Nach true = automatische berechnung von .Betrag bzw. false = nach Verwendung von CalcRabattProzent() und Betrag ändern
		/// </summary>
		[DefaultValue(true)]
		public bool ProzentDefinition { get; set; }

		protected override void initArtikelstamm(Guid abrechnungsartGuid, bool refresh)
		{
			base.initArtikelstamm(abrechnungsartGuid, refresh);

			BuchungAktiv = false;

			// Only a first load, not a refresh, recomputes the discounted price from the stored
			// percentage.
			if (!refresh)
				CalcRabattEinzelpreis();
		}

		public void CalcRabattProzent()
		{
			RabattProzent = rabatt.GetRabattProzent(Einzelpreis, RabattEinzelpreis);
		}

		public void CalcRabattEinzelpreis()
		{
			// When not in percentage mode, RabattEinzelpreis is left as entered.
			if (ProzentDefinition)
			{
				RabattEinzelpreis = rabatt.GetRabattEinzelpreis(Einzelpreis, RabattProzent);
			}
		}

		private List<CalculateItem> CreateCalcItemList(List<CalculateItem> buchungsListe, List<DataRow> list)
		{
			// Each booking is matched by its Berechnung.Owner against the row's calculation, so an
			// owner with several bookings yields several items.
			return (from row in list
					 join buchung in buchungsListe on row[BerechnungsSpaltenName] equals buchung.Berechnung.Owner
					 select new { row, buchung })
					 .Where(a => a.buchung.Berechnung != null && IsRabattierbar(a.buchung.Berechnung.Owner))
					 .Select(a => a.buchung)
					 .ToList();
		}

		private void SetBerechnungsBeträge(decimal summeArtikel, decimal summeKoArtikel, List<CalculateItem> calcItemList)
		{
			AbrechnungsartBerechnung maxBetrag = null;
			// KO articles keep their amounts, and only the rest is scaled. Example: total 1000, KO
			// 200 and RabattEinzelpreis 900 give a factor of (900-200)/800 = 0.875.
			decimal summeBerechnungen = (summeArtikel - summeKoArtikel);
			// A zero scalable sum gives a factor of zero, which forces every share to 0.
			decimal fakBerechnungenAnteilig = (summeBerechnungen != decimal.Zero) ? (RabattEinzelpreis - summeKoArtikel) / (summeBerechnungen) : decimal.Zero;
			summeBerechnungen = 0;

			foreach (CalculateItem item in calcItemList.Where(c => IsRabattierbar(c.Berechnung.Owner)).ToList())
			{
				var berechnung = item.Berechnung;
				decimal anteil = berechnung.Betrag * fakBerechnungenAnteilig;
				anteil = Math.Round(anteil, MoneyNachkommastellenKommandoAttribute.PrecisionForMoney, MidpointRounding.AwayFromZero);
				berechnung.ForceBetrag = anteil;

				summeBerechnungen += anteil;
				// Keeps the position with the largest share; on a tie, the first one stays.
				if (maxBetrag != null && anteil <= maxBetrag.ForceBetrag)
					continue;
				maxBetrag = berechnung;
			}

			summeBerechnungen += summeKoArtikel;
			// Rounding can miss the target. Example: three shares of 233.33 plus KO 200 give
			// 899.99, so the remaining 0.01 goes onto the largest share.
			if (summeBerechnungen != RabattEinzelpreis && maxBetrag != null)
			{
				decimal rest = RabattEinzelpreis - summeBerechnungen;
				maxBetrag.ForceBetrag += rest;
			}
		}

		private bool IsRabattierbar(AbrechnungsartBerechnung berechnung)
		{
			// The same test filters the rows, the joined bookings and the shares.
			return berechnung is EinzelPositionsBerechnung
					 || berechnung is IHoaiBerechnung
					 || berechnung is MitarbeitergruppenZeitabrechnung;
		}

		public override void CleanUpCalculation(DataTable abrechnungsListeTable, List<CalculateItem> buchungsListe)
		{
			base.CleanUpCalculation(abrechnungsListeTable, buchungsListe);

			// Prices and shares are recomputed only in phase 1; the other phases just refresh
			// Betrag.
			if (Phase == 1)
			{
				// neuen Einzelpreis festelgen (vorherige Berechnungen)
				var list = new List<DataRow>();
				FillList(abrechnungsListeTable, list, out DataRow ownRow);

				decimal betrag = GetBetragFrom(list);
				decimal koBetrag = GetKoBetragFrom(list);
				Einzelpreis = betrag;

				if (ProzentDefinition)
				{
					CalcRabattEinzelpreis();
				}
				else
				{
					CalcRabattProzent();

					// Writes the derived percentage back into this calculation's own row.
					ownRow[RabattSpaltenName] = RabattProzent;
				}

				var calcItemList = CreateCalcItemList(buchungsListe, list);

				SetBerechnungsBeträge(betrag, koBetrag, calcItemList);
			}

			Betrag = RabattEinzelpreis - Einzelpreis;
		}


		private decimal GetBetragFrom(List<DataRow> list)
		{
			decimal betrag = 0;
			if (list != null)
			{
				list.ForEach(row =>
				{
					betrag += (decimal)row[GesamtpreisSpaltenName];
				});
			}

			return betrag;
		}

		private decimal GetKoBetragFrom(List<DataRow> list)
		{
			decimal betrag = 0;
			if (list != null)
			{
				list.ForEach(row =>
				{
					object t = row[BerechnungsSpaltenName];
					// KO rows count as fixed, except HOAI ones, which are scaled like any other
					// position.
					if (t is KOBerechnung && !(t is IHoaiBerechnung))
						betrag += (decimal)row[GesamtpreisSpaltenName];
				});
			}
			return betrag;
		}

		private void FillList(DataTable abrechnungsListeTable, List<DataRow> list, out DataRow ownRow)
		{
			ownRow = null;
			// Stops at its own row, so only rows above it count. An earlier discount with the same
			// tax rate clears the list, so each discount covers only the rows after the previous
			// one.
			foreach (DataRow row in abrechnungsListeTable.Rows)
			{
				AbrechnungsartBerechnung t = row[AusgabeBerechnungsSpaltenName] as AbrechnungsartBerechnung;

				if (t == this)
				{
					ownRow = row;
					return;
				}

				if (t is ErlösRabattBerechnung && t.UstSatz == UstSatz)
				{
					list.Clear();
					continue;
				}

				if (t.Buchungsart == Buchungsart.Erlös && t.UstSatz == UstSatz)
				{
					if (!IsRabattierbar(t.Owner))
						continue;

					list.Add(row);
				}
			}
		}
	}
}
