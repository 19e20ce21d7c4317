namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public class KumulierendeTabelle
	{
		private decimal[] spaltenGrenzen;
		private int[] zeilenGrenzen;
		private int[,] tabellenInhalt;

		public KumulierendeTabelle(decimal[] SpaltenGrenzen, int[] ZeilenGrenzen, int[,] TabellenInhalt)
		{
			spaltenGrenzen = SpaltenGrenzen;
			zeilenGrenzen = ZeilenGrenzen;
			tabellenInhalt = TabellenInhalt;
		}

		/// <summary>
		/// Sums a cumulative amount. The first row band counts once as a flat amount. Each later
		/// band adds its cell times the number of rows that fall into it. For example, with row
		/// bounds {1, 10, int.MaxValue} and zeile 15 the result is 1×c0 + 9×c1 + 5×c2. Even zeile 0
		/// is charged the first band once.
		/// </summary>
		public int Lookup(decimal spalte, int zeile)
		{
			int zeilei, spaltei;
			int result = 0; // zu zahlender Betrag
			int vorigeZeile = 0; // Zeile bis zu der berechnet worden ist
			// The Von/Bis properties are set as a side effect of each call and describe the band
			// of the last lookup.
			SpalteVon = 0m; // bereits verarbeitete Spalten
			ZeileVon = 0; // bereits verarbeitete Zeilen
			for (spaltei = 0; spaltei < spaltenGrenzen.Length; spaltei++)
			{   // Spalten werden durchsucht bis der gewünschte Wert in den Grenzen der Spalte liegt
				SpalteBis = spaltenGrenzen[spaltei]; // Grenzwert der Spalte
				if (spalte <= SpalteBis) break; // Spalte liegt im Bereich
				SpalteVon = SpalteBis; // VonWert kommt in die nächste Spalte
			}
			for (zeilei = 0; zeilei < zeilenGrenzen.Length; zeilei++)
			{   // Zeilen werden durchsucht bis die gewünschte Zeilenzahl im Grenzwert der Zeile liegt
				int zeilenzahl = System.Math.Min(zeile, zeilenGrenzen[zeilei]);
				// The first band is multiplied by 1, not by its row count, so it acts as a base
				// fee.
				result += ((zeilei == 0) ? 1 : zeilenzahl - vorigeZeile) * tabellenInhalt[zeilei, spaltei];
				vorigeZeile = zeilenGrenzen[zeilei];
				ZeileBis = vorigeZeile;
				if (zeile <= ZeileBis) break; // Zeile liegt im Bereich
				ZeileVon = ZeileBis; // VonWert kommt in die nächste Zeile
			}
			// MaxValue marks an open-ended last band. It is reset to 0 only for display, after the
			// bound was used for the comparison.
			if (ZeileBis == int.MaxValue) // letzte Grenze bezeichnet eigentlich nur Zahlen größer als der Grenzwert der vorigen Zeile
				ZeileBis = 0; // deshalb wird diese Zahl nicht angezeigt.
			if (SpalteBis == decimal.MaxValue) SpalteBis = 0m; // gilt auch bei SpalteVon
			return result;
		}

		public decimal SpalteVon { get; protected set; }
		public decimal SpalteBis { get; protected set; }

		public int ZeileVon { get; protected set; }
		public int ZeileBis { get; protected set; }
	}
}
