using System;
using System.Linq;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public class Tabelle
	{
		protected readonly decimal[] werte;
		protected readonly decimal[,] gebühren;

		public decimal WertVon { get; protected set; }
		public decimal WertBis { get; protected set; }

		/// <summary>
		/// Hier können andere Funktionen ihren Beitrag zur Gebühr leisten. 
		/// Die Funktion bekommt als Parameter den Wert (zs.) und die Zeile in deren Spalte der Beitrag geleistet wird
		/// </summary>
		public Func<decimal, int, decimal> AddGebühr { get; set; }

		/// <summary>
		/// Gebühr die nur bei der innerhalb der Tabellen liegenden Spalte anfällt,
		/// also jene Gebühr auf die AddGebühr aufsattelt.
		/// </summary>
		public decimal GebührOhneZusatz { get; private set; }

		public int Zeile { get; private set; }
		
		public Tabelle(decimal[] werte, decimal[,] gebühren)
		{
			this.werte = werte;
			this.gebühren = gebühren;
		}
		public virtual decimal Lookup(decimal wert)
		{
			return Lookup(wert, 0);
		}
		/// <summary>
		/// The first index of gebühren selects the column and the second selects the value band. A
		/// column beyond the last one falls back to the last column. With no columns at all,
		/// spaltei is -1 and the fee is 0.
		/// </summary>
		public virtual decimal Lookup(decimal wert, int spalte)
		{
			WertVon = 0m;
			WertBis = 0m;
			Zeile = 0;
			decimal gebühr = 0m;
			int spaltei = System.Math.Min(spalte, gebühren.GetLength(0) - 1);
			for (int wertei = 0; wertei < werte.Length; wertei++)
			{
				WertBis = werte[wertei];
				// Bounds are inclusive, so a value equal to a bound stays in that band. A value
				// above every bound leaves Zeile at 0 and the fee at 0.
				if (wert <= werte[wertei])
				{
					Zeile = wertei;
					gebühr = spaltei > -1 ? gebühren[spaltei, wertei] : 0m;
					break;
				}
				WertVon = WertBis;
			}
			if (WertBis == decimal.MaxValue) WertBis = 0m;
			// GebührOhneZusatz is captured before AddGebühr is added. AddGebühr receives the
			// unclamped spalte.
			gebühr = GetGebührOhneZusatz(gebühr);
			GebührOhneZusatz = gebühr;
			if (AddGebühr != null)
				gebühr += AddGebühr(wert, spalte);
			return gebühr; 
		}

		protected virtual decimal GetGebührOhneZusatz(decimal gebühr)
		{
			return gebühr;
		}

		/// <summary>
		/// Wert bis unter
		/// </summary>
		public virtual decimal LookupBisUnter(decimal wert)
		{
			// Adding 0.01 makes the bound exclusive for amounts with two decimals. For example,
			// 500 with bound 500 is looked up as 500.01 and falls into the next band.
			return Lookup(wert + 0.01m, 0);
		}

		/// <summary>
		/// Wert bis unter
		/// </summary>
		public virtual decimal LookupBisUnter(decimal wert, int spalte)
		{
			return Lookup(wert + 0.01m, spalte);
		}
	}
}
