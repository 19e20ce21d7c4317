/*
 * Signs and checks bookings (GBBuchung) by turning their fields into one canonical string and
 * passing it to Crypt.CreateSignature. Sign and SignTable store the result in Signatur, and Verify
 * recomputes it and compares it with the stored value. VerifyTable writes each outcome into an
 * extra column. Building the text can change the booking, because Datum loses its seconds first.
 */
using System.Data;
using VELVORA.GEObüro.Domain;
using VELVORA.GEObüro.IO;

namespace VELVORA.GEObüro.DAL
{
	internal class BuchungSigner
	{
		public static readonly string MissingSignatureValue = "OHNE SIGNATUR";

		/// <summary>
		/// Static and mutable. While it is false, Verify returns null for every booking, and
		/// VerifyTable fills every row with DBNull.
		/// </summary>
		public static bool AllowVerification = false;

		public static void Sign(GBBuchung buchung)
		{
			string text = GetText(buchung);
			buchung.Signatur = Crypt.CreateSignature(text);
		}

		public static void SignTable(DataTable dataTable)
		{
			foreach (DataRow row in dataTable.Rows)
			{
				// Only newly added rows are signed. Rows already loaded or otherwise changed keep
				// their stored signature.
				if (row.RowState != DataRowState.Added)
					continue;
				if (row.RowState == DataRowState.Modified)
					continue;
				GBBuchung buchung = new GBBuchung(row);
				Sign(buchung);
				row[GBBuchung.ColumnNameSignatur] = buchung.Signatur;
			}
		}

		public static void VerifyTable(DataTable dataTable)
		{
			// Adds the nullable bool column on first use, so VerifyTable also works on tables
			// loaded without it.
			if (!dataTable.Columns.Contains(GBBuchung.ColumnNameUnverändert))
				dataTable.Columns.Add(GBBuchung.ColumnNameUnverändert, typeof(bool)).AllowDBNull = true;
			foreach (DataRow row in dataTable.Rows)
			{
				GBBuchung buchung = new GBBuchung(row);
				// A null from Verify is stored as DBNull, so the row shows no result instead of
				// false.
				row[GBBuchung.ColumnNameUnverändert] = (object)Verify(buchung) ?? System.DBNull.Value;
			}
		}

		private static string GetText(GBBuchung buchung)
		{
			System.DateTime datum = buchung.Datum;
			int iCent;
			// The seconds are set to zero and written back into the booking, so signing and later
			// verifying both see the same value, e.g. 10:15:42 becomes 10:15:00.
			if (datum.Second > 0)
			{
				buchung.Datum = new System.DateTime(datum.Year, datum.Month, datum.Day, datum.Hour, datum.Minute, 0);
				datum = buchung.Datum;
			}
			// Amount in whole cents, truncated toward zero by the cast: 12.345 gives 1234, and
			// -0.019 gives 0.
			iCent = (int)(buchung.Betrag * 100);
			string strCent = iCent.ToString("0");

			// Fourteen fields are joined with no separator, and nulls become empty strings. The
			// order must stay fixed, or stored signatures no longer match.
			string format = "{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}{11}{12}{13}";
			return string.Format(format,
				buchung.Belegnr ?? "",
				strCent,
				buchung.Buchungstext ?? "",
				datum.ToString("s"),
				buchung.RechnungsNr ?? "",
				buchung.UStSatz?.ToString() ?? "",
				buchung.C_Buchungsart?.ToString() ?? "",
				buchung.C_Eingangsrechnung?.ToString() ?? "",
				buchung.C_Firma,
				buchung.C_Konto,
				buchung.C_Konto_Gegenkonto?.ToString() ?? "",
				buchung.C_Kostenstelle?.ToString() ?? "",
				buchung.C_Nebenkosten?.ToString() ?? "",
				buchung.C_Rechnung?.ToString() ?? ""
				);
		}

		/// <summary>
		/// Returns null when verification is off, when there is no signature, or when the signature
		/// is the marker for a missing one. Otherwise it stores the comparison in Unverändert and
		/// returns it.
		/// </summary>
		public static bool? Verify(GBBuchung buchung)
		{
			if (!AllowVerification || buchung.Signatur == null || buchung.Signatur == MissingSignatureValue)
				return null;
			string text = GetText(buchung);
			buchung.Unverändert = buchung.Signatur == Crypt.CreateSignature(text);
			return buchung.Unverändert;
		}
	}
}
