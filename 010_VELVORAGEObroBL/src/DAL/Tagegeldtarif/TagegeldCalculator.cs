/*
 * Splits a trip's per-diem into a tax-free and a taxable amount. The employee's tariff formula and
 * the tax-free formula are read through the repository. The departure and return times are moved
 * onto today's date and turned into an hour span. That span is snapped to 24 near a full day and
 * raised to a configured minimum on the first or last day of a multi-day trip. Both formulas are
 * evaluated for those hours, and the smaller result becomes the free part; a missing or malformed
 * formula gives (null, null), and a malformed one is also reported to the user.
 */
using VELVORA.Core.Contracts;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Contracts.Tagebuch;
using System;
using System.Globalization;

namespace VELVORA.GEObüro.DAL.Tagegeldtarif
{
	public class TagegeldCalculator
	{
		private readonly TagegeldtarifRepository repository;
		private readonly ITagegeldAutomatikParameter tagegeldAutomatik;
		private readonly Func<IUserCommunicator> user;

		public TagegeldCalculator(TagegeldtarifRepository repository, ITagegeldAutomatikParameter tagegeldAutomatik, Func<IUserCommunicator> user)
			: base()
		{
			this.user = user;
			this.tagegeldAutomatik = tagegeldAutomatik;
			this.repository = repository;
		}

		public (decimal? tagegeldFrei, decimal? tagegeldPflichtig) CalcTagegeld(int mitarbeiterId, DateTime abfahrt, DateTime rückkehr)
		{
			var formel = GetTagegeldFormelFor(mitarbeiterId);
			var freiFormel = GetTagegeldFreiFormel();
			return CalcTagegeld(abfahrt, rückkehr, formel, freiFormel);
		}

		private (decimal? tagegeldFrei, decimal? tagegeldPflichtig) CalcTagegeld(DateTime abfahrt, DateTime rückkehr, string formel, string freiFormel)
		{
			// A missing formula gives no amounts and, unlike a malformed one, shows no message to
			// the user.
			if (string.IsNullOrEmpty(formel) || string.IsNullOrEmpty(freiFormel))
			{
				return (null, null);
			}

			// Only the time of day is kept, so the span is the clock difference within one day:
			// 08:00 to 17:30 gives 9.5 hours whatever the dates were.
			abfahrt = CreateDateNowWith(abfahrt);
			rückkehr = CreateDateNowWith(rückkehr);
			double stunden = GetDifferenceInHours(abfahrt, rückkehr);
			stunden = RoundHoursToDay(stunden);
			stunden = ApplyMindeststundenFürMehrtägigeReisen(stunden, abfahrt, rückkehr);
			return CalcTagegeld(formel, freiFormel, stunden);
		}

		private (decimal? tagegeldFrei, decimal? tagegeldPflichtig) CalcTagegeld(string formel, string freiFormel, double stunden)
		{
			try
			{
				var berechneterSteuerPflichtigerWert = FindeMultiplyWert(stunden, formel);
				var berechneterSteuerFreierWert = FindeMultiplyWert(stunden, freiFormel);
				// The tax-free part is capped by the total. A taxable-formula result of 30 and a
				// free-formula result of 24 split into 24 free and 6 taxable; a free result of 40
				// gives 30 free and 0 taxable.
				decimal freiWert = (decimal)Math.Min(berechneterSteuerPflichtigerWert, berechneterSteuerFreierWert);
				decimal pflichtWert = (decimal)berechneterSteuerPflichtigerWert - freiWert;
				// The tuple is returned as (free, taxable), as its names say.
				return (freiWert, pflichtWert);
			}
			catch (ArgumentException ex)
			{
				user().Error("Tagegeldtarif", ex.Message, ex);
				return (null, null);
			}
		}

		#region Mindeststunden wenns eine mehrtägige Reise ist
		/// <summary>
		/// A day starting at 00:00 but ending before 23:59 counts as the last day of a multi-day
		/// trip, and one ending at 23:59 but starting later counts as the first day. Such a span
		/// below the configured minimum is raised to it, e.g. 00:00 to 06:00 with a minimum of 8
		/// gives 8. A full 00:00 to 23:59 day matches neither case.
		/// </summary>
		private double ApplyMindeststundenFürMehrtägigeReisen(double stunden, DateTime abfahrt, DateTime rückkehr)
		{
			var mindeststundenMehrtägig = GetMindeststundenFürMehrtägigeReisen();
				var abfahrtIsBeginningOfDay = IsBeginningOfDay(abfahrt);
				var rückkehrIsEndOfDay = IsEndOfDay(rückkehr);
				var mehrtätigeReiseBegonnen = IsBeginningOfMehrtägigeReise(abfahrtIsBeginningOfDay, rückkehrIsEndOfDay);
				var mehrtätigeReiseBeendet = IsEndingOfMehrtägigeReise(abfahrtIsBeginningOfDay, rückkehrIsEndOfDay);
			if (ShouldApplyMindeststundenFürMehrtägigeReisen(stunden, mindeststundenMehrtägig, mehrtätigeReiseBegonnen, mehrtätigeReiseBeendet))
			{

				stunden = mindeststundenMehrtägig;
			}

			return stunden;
		}

		private bool IsEndingOfMehrtägigeReise(bool abfahrtIsBeginningOfDay, bool rückkehrIsEndOfDay)
		{
			return abfahrtIsBeginningOfDay && !rückkehrIsEndOfDay;
		}

		private bool IsBeginningOfMehrtägigeReise(bool abfahrtIsBeginningOfDay, bool rückkehrIsEndOfDay)
		{
			return !abfahrtIsBeginningOfDay && rückkehrIsEndOfDay;
		}

		private bool ShouldApplyMindeststundenFürMehrtägigeReisen(double stunden, double mindeststundenMehrtägig, bool mehrtätigeReiseBegonnen, bool mehrtätigeReiseBeendet)
		{
			return stunden < mindeststundenMehrtägig && (mehrtätigeReiseBegonnen || mehrtätigeReiseBeendet);
		}

		private double GetMindeststundenFürMehrtägigeReisen()
		{
			return Convert.ToDouble(tagegeldAutomatik.MinStundenMehrtägigesTageGeld);
		}

		/// <summary>
		/// Nach 24 Stunden soll bis auf ein paar Minuten gerundet werden um künstliche Tage zu vermeiden
		/// </summary>
		private double RoundHoursToDay(double hours)
		{
			// 00:00 to 23:59 is about 23.983 hours and becomes 24.
			if (hours > 23.98)
			{
				hours = 24;
			}

			return hours;
		}

		private double GetDifferenceInHours(DateTime abfahrt, DateTime rückkehr)
		{
			return (rückkehr - abfahrt).TotalHours;
		}
		#endregion


		private string GetTagegeldFreiFormel()
		{
			return repository.GetTagegeldFreiFormel();
		}

		private string GetTagegeldFormelFor(int mitarbeiterId)
		{
			return repository.GetTagegeldTarifFormel(mitarbeiterId);
		}

		private DateTime CreateDateNowWith(DateTime abfahrt)
		{
			return new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
				abfahrt.Hour, abfahrt.Minute, abfahrt.Second);
		}

		private bool IsBeginningOfDay(DateTime time)
		{

			return time.Hour == 0 && time.Minute == 0;
		}

		private bool IsEndOfDay(DateTime time)
		{

			return time.Hour == 23 && time.Minute == 59;
		}

		private double FindeMultiplyWert(double wert, string formel)
		{
			// A comma decimal separator is accepted by turning it into a point before
			// invariant-culture parsing.
			formel = formel.Replace(',', '.');
			string result = FindeWert(wert, formel);
			// No entry matched, so the amount is 0.
			if (result.Length == 0)
				return 0;

			// A leading '*' marks a rate per hour: '*3' at 10 hours gives 30, while a plain '30€'
			// gives 30 whatever the hours.
			bool multiply = result[0] == '*';
			if (multiply)
				result = result.Substring(1);

			double dResult;
			try
			{
				dResult = Convert.ToDouble(result.Replace("€", ""), CultureInfo.InvariantCulture);
			}
			catch (Exception ex) when (ex is FormatException || ex is OverflowException)
			{
				throw new ArgumentException("Die Definition des Tagegeldtarifs ist nicht korrekt. " + formel, ex);
			}
			if (multiply)
				dResult = dResult * wert;
			return dResult;
		}

		private string FindeWert(double wert, string formel)
		{
			try
			{
				// Entries are separated by spaces or semicolons and scanned from the end, so the
				// last entry whose threshold is reached wins; empty pieces from repeated
				// separators are skipped.
				string[] sTageGeldDef = formel.Split(" ;".ToCharArray());
				for (int n = sTageGeldDef.Length - 1; n >= 0; n--)
				{
					if (sTageGeldDef[n].Length > 0)
					{
						double precision = 0.0000001;
						sTageGeldDef[n].Trim();
						string[] sTemp = sTageGeldDef[n].Split(':');
						if (sTemp.Length != 2)
						{
							throw new ArgumentException("Die Definition des Tagegeldtarifs ist nicht korrekt. " + formel);
						}
						// A '>' prefix makes the threshold strict by flipping the sign of the
						// small tolerance: '8:x' matches from 8 hours on, '>8:x' only above 8.
						// Example: '0:0;>8:*3' at 10 hours matches '>8' first and returns '*3'.
						if (sTemp[0][0] == '>')
						{
							precision = -precision;
							sTemp[0] = sTemp[0].Substring(1);
						}
						double dVon = Convert.ToDouble(sTemp[0], CultureInfo.InvariantCulture);
						if (wert > dVon - precision)
						{
							return sTemp[1].Trim();
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Other failures, such as a non-numeric threshold, are wrapped with the formula
				// text; ArgumentExceptions already carry it and pass through unchanged.
				if (ex is not ArgumentException)
				{
					throw new ArgumentException("Die Definition des Tagegeldtarifs ist nicht korrekt. " + formel, ex);
				}
				throw;
			}

			return string.Empty;
		}
	}
}
