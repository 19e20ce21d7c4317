/*
 * Produces hierarchical chapter numbers such as 1.2.3. One counter per level is kept, and each
 * request for a level trims, extends or advances those counters.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace VELVORA.GEObüro.Data
{
	/// <summary>
	/// Klasse zur generierung der Kapitelnummer in GB/OL
	/// </summary>
	public class KapitelNummerGenerator
	{
		/// <summary>
		/// One entry per level; index 0 is the top level.
		/// </summary>
		private List<int> ebenenListe = new List<int>();

		/// <param name="position">Eine Positionsnummer in der Form 1.2.3</param>
		public KapitelNummerGenerator(string position = null)
		{
			if (!String.IsNullOrEmpty(position))
			{
				string[] positionen = position.Split('.');

				for (int i = 0; i < positionen.Length; i++)
				{
					// A part that is not numeric, such as "1.a", throws a FormatException from
					// Convert.
					int value = Convert.ToInt32(positionen[i]);

					SetEbene(i, value);
				}
			}
		}

		private void SetEbene(int ebene, int value)
		{
			// Fills any missing lower levels with 1 before the value is set.
			while (ebenenListe.Count <= ebene)
			{
				ebenenListe.Add(1);
			}

			ebenenListe[ebene] = value;
		}

		/// <summary>
		/// Liefert die nächste Kapitelnummer auf der angegebenen Ebene.
		/// </summary>
		/// <param name="ebene">Die Ebene der Kapitelnummer.</param>
		public string GetNext(int ebene)
		{
			StringBuilder sb = new StringBuilder();

			if (ebene > 0)
			{
				int entries = ebenenListe.Count;

				if (entries < ebene)
				{
					for (int i = entries; i < ebene; i++)
					{
						ebenenListe.Add(1);
					}
				}
				else
				{
					if (entries > ebene)
					{
						ebenenListe.RemoveRange(ebene, entries - ebene);
						nextKapitel();
					}
					else
					{
						nextKapitel();
					}
				}

				if (ebenenListe.Count > 0)
				{
					foreach (int i in ebenenListe)
					{
						sb.Append(i);
						sb.Append(".");
					}

					// Removes the trailing dot.
					sb.Length--;
				}
			}

			return sb.ToString();
		}

		private void nextKapitel()
		{
			if (ebenenListe.Count > 0)
			{
				int letzteNummer = ebenenListe[ebenenListe.Count - 1];
				ebenenListe[ebenenListe.Count - 1] =  letzteNummer + 1;
			}
		}
	}
}
