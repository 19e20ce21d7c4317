/*
 * Reads fees from a grid whose columns after Kriterium hold the start amounts of consecutive
 * zones. A zone's minimum is its own begin column, its maximum is the next zone's begin column,
 * and the middle rate is their mean. GetBetrag walks rows in table order, interpolates linearly
 * between neighbours and continues the last segment beyond the table. GetHonorarzoneGrenze instead
 * picks the bracketing rows by value and clamps to the first or last row. Both GetWarnung
 * overloads return message text, which is empty when there is nothing to report.
 */
using VELVORA.GEObüro.HOAI.Enums;
using System;
using System.Data;
using System.Linq;

namespace VELVORA.GEObüro.HOAI.Honorartafeln.Data
{
	public class HonorartafelCalculator
	{
		private readonly IHonorartafel honorartafel;
		private DataTable HonorartafelTable { get { return honorartafel.Table; } }
		public HonorartafelCalculator(IHonorartafel honorartafel)
		{
			this.honorartafel = honorartafel;
		}
		public string GetWarnung(decimal kriterium)
		{
			string meldung = string.Empty;
			// A Kriterium below the first row's value or above the last row's yields a message;
			// inside that range the result stays empty.
			if (IsGrenzwertUnterschritten(kriterium))
				meldung = string.Format("Der Tabellengrenzwert \"{0}\" wurde unterschritten.", GrenzwertMin);
			if (IsGrenzwertÜberschritten(kriterium))
				meldung = string.Format("Der Tabellengrenzwert \"{0}\" wurde überschritten.", GrenzwertMax);
			return meldung;
		}
		private decimal GrenzwertMin
		{
			get { return (decimal)HonorartafelTable.Rows[0]["Kriterium"]; }
		}
		private decimal GrenzwertMax
		{
			get { return (decimal)HonorartafelTable.Rows[HonorartafelTable.Rows.Count - 1]["Kriterium"]; }
		}
		private bool IsGrenzwertÜberschritten(decimal kriterium)
		{
			return kriterium > GrenzwertMax;
		}
		private bool IsGrenzwertUnterschritten(decimal kriterium)
		{
			return kriterium < GrenzwertMin;
		}
		public string GetWarnung(decimal kriterium, int honorarzone, decimal honorar, Satz satz)
		{
			string meldung = string.Empty;
			// An empty grid makes GetHonorarzoneGrenze throw OperationCanceledException, which is
			// swallowed to give an empty message; any other exception becomes the message text.
			try
			{
				// Only a freely entered fee is checked against the zone's minimum and maximum at
				// this Kriterium; other rates return an empty message.
				if (satz == Satz.Frei)
				{
					decimal min = GetHonorarzoneGrenze(kriterium, honorarzone, Satz.Mindestsatz);
					decimal max = GetHonorarzoneGrenze(kriterium, honorarzone, Satz.Höchstsatz);
					if (honorar < min)
						meldung = string.Format("Das angegebene Honorar unterschreitet den Honorar-Mindestsatz von \"{0}\".", min);
					if (honorar > max)
						meldung = string.Format("Das angegebene Honorar überschreitet den Honorar-Höchstsatz von \"{0}\".", max);
				}
			}
			catch (OperationCanceledException)
			{ }
			catch (Exception ex)
			{ meldung = string.Format("Es trat ein Fefhler auf:\n{0}", ex.Message); }
			return meldung;
		}
		private decimal GetHonorarzoneGrenze(decimal kriterium, int honorarzone, Satz satz)
		{
			DataRow minRow = GetMinRowFor(kriterium);
			DataRow maxRow = GetMaxRowFor(kriterium);
			// Rows are chosen by value, not order. Below the table only maxRow exists and the
			// first row's amount is used, above it the last row's. An exact hit yields the same
			// row twice, and no row at all ends in the exception.
			if (minRow == null && maxRow != null)
				return GetBetrag(maxRow, honorarzone, satz);
			if (minRow != null && maxRow == null)
				return GetBetrag(minRow, honorarzone, satz);
			if (minRow != null && maxRow != null)
			{
				if (minRow != maxRow)
					return GetInterpolatedBetrag(kriterium, minRow, maxRow, honorarzone, satz);
				return GetBetrag(minRow, honorarzone, satz);
			}
			throw new OperationCanceledException("Der Wert liegt außerhalb der Honorartafel.");
		}
		private DataRow GetMinRowFor(decimal kriterium)
		{
			return HonorartafelTable.Select()
				.Where(row => (decimal)row["Kriterium"] <= kriterium)
				.OrderByDescending(row => (decimal)row["Kriterium"])
				.FirstOrDefault();
		}
		private DataRow GetMaxRowFor(decimal kriterium)
		{
			return HonorartafelTable.Select()
				.Where(row => (decimal)row["Kriterium"] >= kriterium)
				.OrderBy(row => (decimal)row["Kriterium"])
				.FirstOrDefault();
		}
		public decimal GetBetrag(decimal kriterium, int honorarzone, Satz satz)
		{
			// Fewer than two rows, or a Kriterium of zero or less, give 0.
			if (HonorartafelTable.Rows.Count < 2)
				return 0;

			decimal betrag = 0;
			if (kriterium > 0)
			{
				DataRow honorartafelRowMin = null;
				DataRow honorartafelRowMax = null;
				int index;
				// Example with zone amounts 1000 at Kriterium 100 and 1800 at 200: for 150 the
				// loop breaks at the 200 row with the 100 row as the lower bound, and Interpolate
				// returns 1000 + 50 × 800 / 100 = 1400.
				for (index = 0; index < HonorartafelTable.Rows.Count; index++)
				{
					honorartafelRowMin = honorartafelRowMax;
					honorartafelRowMax = this.HonorartafelTable.Rows[index];
					decimal rowCriteria = (decimal)honorartafelRowMax["Kriterium"];
					if (kriterium == rowCriteria)
						return GetBetrag(honorartafelRowMax, honorarzone, satz);

					// Below the first row both bounds become that row, so its amount comes back
					// unchanged.
					if (kriterium <= rowCriteria && honorartafelRowMin == null)
						honorartafelRowMin = honorartafelRowMax;
					if (kriterium < rowCriteria)
						break;
				}

				decimal kriteriumMin = honorartafelRowMin != null ? (decimal)honorartafelRowMin["Kriterium"] : 0;
				decimal kriteriumMax = honorartafelRowMax != null ? (decimal)honorartafelRowMax["Kriterium"] : 0;
				decimal betragMin = honorartafelRowMin != null ? GetBetrag(honorartafelRowMin, honorarzone, satz) : 0;
				decimal betragMax = honorartafelRowMax != null ? GetBetrag(honorartafelRowMax, honorarzone, satz) : 0;
				// Without a break the bounds are the last two rows; past the end they are replaced
				// by the last segment shifted one step, so 300 in the example gives 2600.
				if (kriterium > kriteriumMax)
				{
					Extrapolate(honorarzone, satz, ref kriteriumMin, ref kriteriumMax, ref betragMin, ref betragMax);
				}
				// A negative bound, which a falling last segment can produce when extended, leaves
				// the result at 0.
				if (betragMax >= 0 && betragMin >= 0 && kriteriumMax >= 0 && kriteriumMin >= 0)
					betrag = Interpolate(kriterium, kriteriumMin, kriteriumMax, betragMin, betragMax);
			}
			return betrag;
		}
		private decimal GetInterpolatedBetrag(decimal kriterium, DataRow minRow, DataRow maxRow, int honorarzone, Satz satz)
		{
			decimal kriteriumMin = (decimal)minRow["Kriterium"];
			decimal kriteriumMax = (decimal)maxRow["Kriterium"];
			decimal betragMin = GetBetrag(minRow, honorarzone, satz);
			decimal betragMax = GetBetrag(maxRow, honorarzone, satz);
			return Interpolate(kriterium, kriteriumMin, kriteriumMax, betragMin, betragMax);
		}
		private decimal Interpolate(decimal kriterium, decimal kriteriumMin, decimal kriteriumMax, decimal betragMin, decimal betragMax)
		{
			decimal value = betragMin;
			decimal deltaKriterium = kriterium - kriteriumMin;
			decimal deltaBetrag = betragMax - value;
			decimal quotient = kriteriumMax - kriteriumMin;
			// Equal amounts return betragMin directly, which also avoids dividing by zero when
			// both bounds are the same row.
			if (betragMin != betragMax)
				return value + ((deltaKriterium * deltaBetrag) / quotient);
			return betragMin;
		}
		private void Extrapolate(int honorarzone, Satz satz, ref decimal kriteriumMin, ref decimal kriteriumMax, ref decimal betragMin, ref decimal betragMax)
		{
			int index1 = HonorartafelTable.Rows.Count - 2;
			int index2 = HonorartafelTable.Rows.Count - 1;
			decimal betrag1 = GetBetrag(HonorartafelTable.Rows[index1], honorarzone, satz);
			decimal betrag2 = GetBetrag(HonorartafelTable.Rows[index2], honorarzone, satz);
			decimal kriterium1 = (decimal)HonorartafelTable.Rows[index1]["Kriterium"];
			decimal kriterium2 = (decimal)HonorartafelTable.Rows[index2]["Kriterium"];
			decimal deltaBetrag = betrag2 - betrag1;
			decimal deltaKriterium = kriterium2 - kriterium1;
			kriteriumMin = kriterium2;
			kriteriumMax = kriterium2 + deltaKriterium;
			betragMin = betrag2;
			betragMax = betrag2 + deltaBetrag;
		}
		private decimal GetBetrag(DataRow row, int honorarzone, Satz satz)
		{
			if (HasRowHonorarzoneValues(row, honorarzone))
			{
				// The zone number is used as a column index: zone 1 reads columns 1 and 2, since
				// column 0 holds Kriterium.
				decimal min = (decimal)row[honorarzone];
				decimal max = (decimal)row[honorarzone + 1];
				switch (satz)
				{
					case Satz.Mindestsatz:
						return min;
					case Satz.Mittelsatz:
						return (min + max) / 2;
					case Satz.Höchstsatz:
						return max;
					// Satz.Frei and any other rate have no table amount and give zero, as does a
					// row missing either column value.
					default:
						return decimal.Zero;
				}
			}
			return decimal.Zero;
		}
		private bool HasRowHonorarzoneValues(DataRow row, int honorarzone)
		{
			return !row.IsNull(honorarzone) && !row.IsNull(honorarzone + 1);
		}
	}
}
