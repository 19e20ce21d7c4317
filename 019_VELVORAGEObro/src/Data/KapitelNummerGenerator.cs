/*
 * Produces hierarchical chapter numbers such as "2.3.1" from a list holding one counter per level.
 * The constructor seeds the counters from a dotted position string, and each GetNext call trims or
 * pads the list to the requested depth and returns it joined by dots.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace VELVORA.GEObüro.Data
{
	public class KapitelNummerGenerator
	{
		private List<int> ebenenListe = new List<int>();

		/// <summary>
		/// A part of the position that is not a number makes Convert.ToInt32 throw. "2.3" gives
		/// counters [2, 3].
		/// </summary>
		public KapitelNummerGenerator(string position = null)
		{
			if (!string.IsNullOrEmpty(position))
			{
				var boniArray = position.Split('.');
				for (int i = 0; i < boniArray.Length; i++)
				{
					int number = Convert.ToInt32(boniArray[i]);
					SetEbene(i, number);
				}
			}
		}

		private void SetEbene(int ebene, int value)
		{
			while (ebenenListe.Count <= ebene)
			{
				ebenenListe.Add(1);
			}

			ebenenListe[ebene] = value;
		}

		/// <summary>
		/// Starting from [2, 3]: GetNext(2) raises the last counter and returns "2.4". GetNext(3)
		/// appends a 1 without raising and returns "2.3.1". GetNext(1) cuts to [2] and returns "3".
		/// </summary>
		public string GetNext(int ebene)
		{
			StringBuilder result = new StringBuilder();

			// A level of zero or less returns an empty string and leaves the counters unchanged.
			if (ebene > 0)
			{
				var count = ebenenListe.Count;
				if (count < ebene)
				{
					for (int i = count; i < ebene; i++)
					{
						ebenenListe.Add(1);
					}
				}
				else if (count > ebene)
				{
					ebenenListe.RemoveRange(ebene, count - ebene);
					nextKapitel();
				}
				else
				{
					nextKapitel();
				}
				if (ebenenListe.Count != 0)
				{
					foreach (var item in ebenenListe)
					{
						result.Append(item);
						result.Append(".");
					}
					result.Length--;
				}
			}
			return result.ToString();
		}

		private void nextKapitel()
		{
			if (ebenenListe.Count > 0)
			{
				var value = ebenenListe[ebenenListe.Count - 1];
				ebenenListe[ebenenListe.Count - 1] = value + 1;
			}
		}
	}
}
