/*
 * Renders one booking as a single tab-separated Lexware line. The fields are amount, date, receipt
 * number, account, counter account, tax rate and a literal 0, followed by a quoted text. The text
 * is the invoice number fixed to eight characters, then an optional STORNO marker, then the
 * booking text.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;

using VELVORA.Core;
using VELVORA.GEObüro.Contracts.Buchungen;


namespace VELVORA.GEObüro.IO.Buchungen
{
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	public class LexwareExportFormat : DefaultBuchungsExportFormat
	{
		public LexwareExportFormat(IBuchungsExportParameter parameter)
			: base(parameter)
		{
		}

		protected override string ToString(IBuchung buchung, bool bruttoBuchungen)
		{
			base.ToString(buchung, bruttoBuchungen);
			char c = '\t';
			var konto = buchung.Konto;
			var gegenkonto = buchung.Gegenkonto;
			var betrag = buchung.Betrag;
			// A negative amount on a non-reversal is written as positive with the accounts
			// swapped, so -50.00 on 1200/8400 becomes 50.00 on 8400/1200; reversals keep their
			// sign.
			if (betrag < 0m && !buchung.IsStorno)
			{
				konto = buchung.Gegenkonto;
				gegenkonto = buchung.Konto;
				betrag = -betrag;
			}
			var result = new StringBuilder();
			result.Append(betrag.ToString("f", CultureInfo.InvariantCulture));
			result.Append(c);
			result.Append(buchung.Datum.ToString("dd.MM.yy"));
			result.Append(c);
			// A receipt number of "0" or an empty one is written as an empty quoted field.
			result.Append(buchung.Belegnr == "0" || string.IsNullOrEmpty(buchung.Belegnr) ? "\"\"" : buchung.Belegnr);
			result.Append(c);
			result.Append(konto);
			result.Append(c);
			result.Append(gegenkonto);
			result.Append(c);
			result.Append(buchung.IsGBBuchung && bruttoBuchungen || buchung.UstSatz < 0 ? "\"\"" : buchung.UstSatz.ToString());
			result.Append(c);
			result.Append('0');
			result.Append(c);
			var rnr = buchung.Rechnungsnr;
			if (rnr.StartsWith("-"))
			{
				rnr = rnr.Substring(1);
			}
			// Padding with eight spaces before cutting to eight characters makes the field exactly
			// eight wide: "-4711" becomes "4711    ", and longer numbers are truncated.
			rnr += new string(' ', 8);
			result.AppendFormat("\"{0}", rnr.Substring(0, 8));
			// wenn Stornorechnung kennzeichnen
			if (buchung.IsStorno)
			{
				result.Append("STORNO ");
			}
			result.Append(buchung.Text);
			result.Append('"');
			return result.ToString();
		}
	}
}
