/*
 * Builds and reserves automatic booking marks for SFibu by reading a counter per Abgabeart from
 * fibuData, formatting candidate marks with a modulo-11 check digit and skipping marks that
 * already exist. GetBuchzeichen drives the flow: it fetches the counter range, loops through
 * getBuchzeichen and the inherited ExistsBuchZeichen, and writes the advanced counter back.
 * checkBuchzeichen guards the range before and after the loop. Subclasses may override
 * AbgabeartAuto and getBuchzeichen.
 */
using System;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.SFibu.Data;

namespace VELVORA.GEObüro.IO
{
	public abstract class AutoBuchzeichen : SFibu
	{
		#region Eigenschaft(en)

		public virtual bool AbgabeartAuto
		{
			get
			{
				return abgabeartAuto;
			}
		}
		protected bool abgabeartAuto = true;

		#endregion Eigenschaft(en)

		#region Konstruktor(en)

		public AutoBuchzeichen(ISFibuParameter parameter, ISFibuData fibuData, IAdressDataManager adressDataManager)
			: base(parameter, fibuData, adressDataManager)
		{ }

		#endregion Konstruktor(en)

		#region Methode(n)

		/// <summary>
		/// With onlyFormat set, only the inherited format string is returned. A counter of -1 from
		/// fibuData means there is no data, and null is returned without touching the counter.
		/// </summary>
		public virtual string GetBuchzeichen(bool onlyFormat, string abgabeartId, int auftragId, int auftragsArt, int adressId, long rechnungsNummer)
		{
			if (onlyFormat)
			{
				return format;
			}

			// Abgabeart-ID, Buchzeichennummer
			int buchzeichennr = -1;
			int letzteBuchzeichenNummer = -1;
			int abgabeartNr = -1;
			int daten_id = -1;

			fibuData.GetBuchzeichenDaten(abgabeartId, auftragId, out buchzeichennr, out letzteBuchzeichenNummer, out abgabeartNr, out daten_id); //Buchzeichennummer holen
			string annotatorSymbol = null;

			if (buchzeichennr != -1)
			{
				checkBuchzeichen(buchzeichennr, letzteBuchzeichenNummer);
				// Example: counter 5, last 7, and mark 5 is free: the loop produces mark 5, the
				// counter becomes 6, the check passes, and 6 is stored as the next number.
				do
				{
					annotatorSymbol = getBuchzeichen(abgabeartNr, buchzeichennr);
					buchzeichennr++;
				} while (ExistsBuchZeichen(annotatorSymbol, false) && buchzeichennr <= letzteBuchzeichenNummer + 1);

				checkBuchzeichen(buchzeichennr, letzteBuchzeichenNummer);
				fibuData.BuchzeichennummerErhöhen(buchzeichennr, daten_id);
			}

			return annotatorSymbol;
		}

		/// <summary>
		/// Throws when the number just used, which is the next number minus 1, lies past the last
		/// allowed number.
		/// </summary>
		private void checkBuchzeichen(int nächsteBuchzeichenNummer, int letzteBuchzeichenNummer)
		{
			if (nächsteBuchzeichenNummer - 1 > letzteBuchzeichenNummer)
			{
				throw new System.ApplicationException("Es sind keine freien Buchzeichen-Nummern für diese Abgabenart verfügbar. Setzen Sie den Zähler der 'nächsten Buchungszeichennummer' für die Abgabenart zurück.");
			}
		}

		protected virtual string getBuchzeichen(int abgabeart, int buchzeichennr)
		{
			// Example: Abgabeart 12 and number 345 give "5.0012.000345.". The check digit is
			// computed over that text with a "0" added and is appended to the mark.
			string annotatorSymbol = string.Format("5.{0:d4}.{1:d6}.", abgabeart, buchzeichennr);
			annotatorSymbol += makeModulo11Prüfz(annotatorSymbol + "0").ToString();
			return annotatorSymbol;
		}

		#endregion Methode(n)
	}
}
