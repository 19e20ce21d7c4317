/*
 * Merges time entries into groups and rounds each group's total duration up to a fixed step. The
 * caller fills ItemCollection, sets Konfiguration and calls Process. The grouping key depends on
 * Konfiguration.Rundungstyp, and it also includes the Aussen flag when RundungAußenInnenGetrennt
 * is set. Process replaces the contents of the collection with one merged item per group.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	using VELVORA.Core.ComponentModel;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.Collections.Generic;
	using VELVORA.GEObüro.ML;

	public class StundenRundungsEngine
	{
		[TypeConverter(typeof(GenericEnumConverter))]
		public enum RUNDUNGSART
		{
			[ml_Description(5601, "auf volle Stunden gerundet")]
			RUND_VOLL,
			[ml_Description(5602, "auf halbe Stunden gerundet")]
			RUND_HALB,
			[ml_Description(5603, "auf Viertelstunden gerundet")]
			RUND_VIERTEL,
			[ml_Description(5604, "keine Rundung")]
			RUND_NOT,
		};

		[TypeConverter(typeof(GenericEnumConverter))]
		public enum RUNDUNGSTYP
		{
			[ml_Description(5598, "je Mitarbeiter und Tag")]
			RUND_MA_TAG,
			[ml_Description(5599, "je Mitarbeiter")]
			RUND_MA,
			[ml_Description(5600, "je Modul-Mitarbeitergruppe")]
			RUND_GESAMT
		};

		public IRundungsKonfiguration Konfiguration { get; set; }

		public Collection<RundungsItem> ItemCollection => itemCollection;

		protected readonly Collection<RundungsItem> itemCollection = new Collection<RundungsItem>();

        public void Process()
		{
			// With no items or no configuration, nothing is merged or rounded and the collection
			// stays as it was.
			if (itemCollection.Count > 0
				 &&
				 Konfiguration != null)
			{
					Dictionary<string, RundungsItem> groupDict = new Dictionary<string, RundungsItem>();

					FillDictionary(groupDict);
					RoundItems(groupDict);

					// From here on, the collection holds the merged copies instead of the original
					// entries.
					itemCollection.Clear();
					foreach (RundungsItem item in groupDict.Values)
					{
						itemCollection.Add(item);
					}
			}
		}

		private void RoundItems(Dictionary<string, RundungsItem> groupDict)
		{
			foreach (string key in groupDict.Keys)
			{
				RundungsItem item =  groupDict[key];
				// The step comes from the merged item's Rundungsart, which was copied from the
				// first entry in its group.
				float rundung = GetRundungsWert(item.Rundungsart);

				item.Dauer = Round(item.Dauer, rundung);
			}
		}

		/// <summary>
		/// The step is in hundredths of an hour, and positive durations are rounded up to the next
		/// multiple. Example: d = 1.1 with step 25 gives f = 4.4, which becomes (5 × 25) / 100 =
		/// 1.25; 1.5 with step 50 gives f = 3 exactly and stays unchanged. A step of 0 makes f
		/// infinite or NaN, so the comparison fails and d is returned unchanged; negative durations
		/// are also left unchanged.
		/// </summary>
		private float Round(float d, float step)
		{
			float f  = (d*100)/step;
			float fTrunc = (float)System.Math.Truncate(f);
			if (f-fTrunc>0)
				d = ((fTrunc+1) * step) / 100; 
			
			return d;
		}

		private void FillDictionary(Dictionary<string, RundungsItem> groupDict)
		{
			foreach (RundungsItem item in ItemCollection)
			{
				RundungsItem itemItem = null;
				string hash = CreateSuchHash(item);
				if (!groupDict.TryGetValue(hash, out itemItem))
				{
					// kopieren
					itemItem = (RundungsItem)item.Clone();
					// The copy of the first entry in a group supplies every field except Dauer,
					// which restarts at 0 and then sums the durations of all entries in the group.
					itemItem.Dauer = 0;
					groupDict.Add(hash, itemItem);
				}

				itemItem.Dauer += item.Dauer;
			}
		}

		private string CreateSuchHash(RundungsItem item)
		{
			string data;

			// Every key includes MitarbeiterAnzahl. The per-day key uses the employee and the
			// culture-dependent short date, but not the group ID. An unknown type gives an empty
			// key, which puts all entries into one group, split only by Aussen if that option is
			// set.
			switch (Konfiguration.Rundungstyp)
			{
				case RUNDUNGSTYP.RUND_GESAMT:
				{
					data = $"{item.MitarbeitergruppenID}#{item.MitarbeiterAnzahl}";
					break;
				}
				case RUNDUNGSTYP.RUND_MA:
				{
					data = $"{item.MitarbeiterID}#{item.MitarbeitergruppenID}#{item.MitarbeiterAnzahl}";
					break;
				}
				case RUNDUNGSTYP.RUND_MA_TAG:
				{
					data = $"{item.MitarbeiterID}#{item.Datum.ToShortDateString()}#{item.MitarbeiterAnzahl}";
					break;
				}
				default:
					data = "";
					break;
			}

			if (Konfiguration.RundungAußenInnenGetrennt)
				data += "&"+item.Aussen.ToString();
			
			return data;
		}

		/// <summary>
		/// Returns the step in hundredths of an hour: 100 for full hours, 50 for half hours, 25 for
		/// quarter hours, and 0 for no rounding or any other value.
		/// </summary>
		private float GetRundungsWert(RUNDUNGSART art)
		{
			float rundung;

			switch (art)
			{
				case RUNDUNGSART.RUND_HALB:
				{
					rundung = 50;
					break;
				}

				case RUNDUNGSART.RUND_VIERTEL:
				{
					rundung = 25;
					break;
				}

				case RUNDUNGSART.RUND_VOLL:
				{
					rundung = 100;
					break;
				}

				case RUNDUNGSART.RUND_NOT:
				default:
				{
					rundung = 0;
					break;
				}
			}

			return rundung;
		}
	}
}
