/*
 * Reads a fee-schedule file's details from its name. Characters 1–2 hold the abbreviation, 3–4 the
 * month and 5–6 a two-digit year. For example, "KBY0323" gives abbreviation "BY", month 3 and year
 * 2023. Names shorter than seven characters or with non-digit month or year throw. IsAktuell
 * compares this file with the other available files of the same abbreviation. IsHoai checks the
 * abbreviation, and GetKoVersion returns the file version resource.
 */
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace VELVORA.GEObüro.Data
{
	public class KostenordnungsFile
	{
		private readonly string kostenordnungsFilePath;
		private readonly string[] availableKos;
		private readonly Hashtable koNamen;

		private const string hoaiKennung = "ho";

		public KostenordnungsFile(string kostenordnungsFilePath, string[] availableKos, Hashtable koNamen)
		{
			this.kostenordnungsFilePath = kostenordnungsFilePath;
			this.availableKos = availableKos;
			this.koNamen = koNamen;
		}

		public string GetKoName()
		{
			string fileName = Path.GetFileNameWithoutExtension(kostenordnungsFilePath);
			int monat = GetMonat(fileName);
			string monatString = GetMonatString(monat);
			int jahr = GetJahr(fileName);
			string koKuerzel = fileName.Substring(1, 2).ToUpper();

			// The display name is looked up with the upper-cased abbreviation in the main form's
			// KostenordnungsManager, for example "<name> März 2023".
			return $"{GEObüroMain.gbform.KostenordnungsManager.KONamen[koKuerzel]} {monatString} {jahr}";
		}

		public bool IsAktuell()
		{
			var länderkennung = GetLänderkennung(kostenordnungsFilePath);
			var kos = GetAvailableKosForKennung(länderkennung);

			// True only when this exact path string is the newest-dated of the available files
			// sharing its abbreviation.
			return kostenordnungsFilePath == kos.OrderByDescending(o => GetDatum(o)).First();
		}

		public bool IsHoai()
		{
			return GetLänderkennung(kostenordnungsFilePath).ToLower().StartsWith(hoaiKennung);
		}

		private string GetLänderkennung(string ko)
		{
			return Path.GetFileNameWithoutExtension(ko).Substring(1, 2);
		}

		private IEnumerable<string> GetAvailableKosForKennung(string kennung)
		{
			return availableKos.Where(o => GetLänderkennung(o) == kennung);
		}

		public DateTime GetDatum()
		{
			return GetDatum(kostenordnungsFilePath);
		}

		private DateTime GetDatum(string ko)
		{
			string fileName = Path.GetFileNameWithoutExtension(ko);
			int monat = GetMonat(fileName);

			return new DateTime(GetJahr(fileName), monat, 1);
		}

		private int GetJahr(string fileNameWithoutExtension)
		{
			// A first year digit below '8' means the 2000s, so "23" gives 2023 and "85" gives
			// 1985.
			string jhJahr = fileNameWithoutExtension[5] < '8' ? "20" : "19";
			string jhWert = fileNameWithoutExtension.Substring(5, 2);

			return Convert.ToInt16(jhJahr + jhWert);
		}

		private int GetMonat(string fileNameWithoutExtension)
		{
			return Convert.ToInt16(fileNameWithoutExtension.Substring(3, 2));
		}

		private string GetMonatString(int monat)
		{
			// Index 0 is a filler so month numbers 1–12 index directly, and any other month
			// throws.
			string[] monate = { "leer", "Januar", "Februar", "März", "April", "Mai", "Juni", "Juli", "August", "September", "Oktober", "November", "Dezember" };

			return monate[monat];
		}

		public string GetKoVersion()
		{
			return FileVersionInfo.GetVersionInfo(kostenordnungsFilePath).FileVersion;
		}
	}
}
