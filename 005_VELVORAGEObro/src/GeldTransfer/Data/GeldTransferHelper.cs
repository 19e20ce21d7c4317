/*
 * Holds small row checks and a text normalizer used by the validator, the auto-completer and
 * `KontoInfo`. A column counts as present when its string form is non-empty, so DBNull counts as
 * absent.
 */
using VELVORA.GEObüro.Data;
using Subsembly.Sepa;
using System.Data;

namespace VELVORA.GEObüro.GeldTransfer.Data
{
	public class GeldTransferHelper
	{
		KontonummerConverter kontonummerConverter = new KontonummerConverter();
		const string allowedChars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ .,&-+*%/$\r\n";

		public bool ExistEmpfänger(DataRow r)
		{
			return ExistValue(r, "Empfänger");
		}

		public bool ExistValue(DataRow r, string columnName)
		{
			return !string.IsNullOrEmpty(r[columnName].ToString());
		}

		public bool ExistKonto(DataRow r)
		{
			return ExistValue(r, "Konto");
		}

		public bool ExistBlz(DataRow r)
		{
			return ExistValue(r, "BLZ");
		}

		public bool IsIbanKontoFeld(DataRow r)
		{
			return !kontonummerConverter.IsKontonummer(r["Konto"].ToString());
		}

		public string Normalize(string str)
		{
			str = str.ToUpper();
			str = str.Replace("Ä", "AE").Replace("Ö", "OE").Replace("Ü", "UE").Replace("ß", "SS");
						
			// The loop walks backwards so that removing a character does not shift the characters
			// still to be checked. For example, "Müller & Söhne!" becomes "MUELLER & SOEHNE".
			for (var i = str.Length - 1; i >= 0; i--)
			{
				if (allowedChars.IndexOf(str[i]) < 0)
				{
					str = str.Remove(i, 1);
				}
			}
			return str;
		}
	}
}
