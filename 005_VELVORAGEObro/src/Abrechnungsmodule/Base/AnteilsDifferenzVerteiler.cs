/*
 * Collects, per cost bearer ID, the difference between the unrounded and the rounded amount. It
 * then moves single cents from the share with the lowest accumulated difference to the one with
 * the highest, until their spread is at most 0.01. Each move adjusts both the dictionary and the
 * matching Anteil's Betrag, so the total stays the same. Reset clears the differences between
 * runs.
 */
using System.Collections.Generic;
using System;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	/// <summary>
	/// Diese Klasse ist für die Verteilung einer Differenz von Anteilen. Da diese Anteile von einander abhängig sind
	/// führt die Verteilung solcher Differenzen zu einer unvorhersehbaren Abfolge von Anteilsveränderenden Schritten.
	/// </summary>
	public class AnteilsDifferenzVerteiler
	{
		private delegate bool Compare(double a, double b);

		public Dictionary<int, double> rundungsDict = new Dictionary<int, double>();

		public void Reset()
		{
			rundungsDict.Clear();
		}

		/// <summary>
		/// Adds betrag minus betragGerundet. A raw 3.3333 rounded to 3.33 adds about 0.0033, which
		/// marks the bearer as rounded down.
		/// </summary>
		public void AddRundungsBeträge(int ko, decimal betrag, decimal betragGerundet)
		{
			double val = (double)(betrag - betragGerundet);
			if (rundungsDict.ContainsKey(ko))
			{
				rundungsDict[ko] += val;
				return;
			}
			rundungsDict.Add(ko, val);
		}

		public void VerteileRundungsBetrag(List<AnteilsAufteilung.Anteil> anteile)
		{
			if (rundungsDict.Count > 0)
				VerteileRundungsBetragIntern(anteile);
		}

		private void VerteileRundungsBetragIntern(List<AnteilsAufteilung.Anteil> anteile)
		{
			KeyValuePair<int, double> min = GetKeyPairOfMinValue();
			KeyValuePair<int, double> max = GetKeyPairOfMaxValue();

			int sicherheit = 0;
			// Throws once the loop has run more times than there are shares.
			while (max.Value - min.Value > 0.01)
			{
				FlipCent(anteile, max, min);

				min = GetKeyPairOfMinValue();
				max = GetKeyPairOfMaxValue();


				if (sicherheit++ >= anteile.Count)
					throw new Exception(ml.ml_string(4494, "Abgewendete Endlosschleife im AnteilsDifferenzVerteiler. Unbeding Prüfen!"));
			}
		}

		private void FlipCent(List<AnteilsAufteilung.Anteil> anteile, KeyValuePair<int, double> winner, KeyValuePair<int, double> loser)
		{
			rundungsDict[winner.Key] -= 0.01;
			rundungsDict[loser.Key] += 0.01;

			AnteilsAufteilung.Anteil winnerAnteil = anteile.Find((a) => a.KostenträgerID == winner.Key);
			AnteilsAufteilung.Anteil loserAnteil = anteile.Find((a) => a.KostenträgerID == loser.Key);

			winnerAnteil.Betrag += 0.01M;
			loserAnteil.Betrag -= 0.01M;
		}


		/// <summary>
		/// Keeps the first entry and replaces it whenever compare(current, item) is true, so ties
		/// keep the earlier entry. Callers use it only when the dictionary is not empty.
		/// </summary>
		private KeyValuePair<int, double> GetKeyPair(Compare compare)
		{
			KeyValuePair<int, double>? max = null;
			foreach (KeyValuePair<int, double> item in rundungsDict)
			{
				if (max == null || compare(max.Value.Value, item.Value))
				{
					max = item;
				}
			}
			return max.Value;
		}

		private KeyValuePair<int, double> GetKeyPairOfMaxValue()
		{
			return GetKeyPair((double a, double b) => a < b);
		}

		private KeyValuePair<int, double> GetKeyPairOfMinValue()
		{
			return GetKeyPair((double a, double b) => a > b);
		}
	}
}
