/*
 * Abstract base for a split of an amount across cost-carrier IDs; it holds the static set of IDs
 * and derives the static AufteilungsManager.AufteilungsArt from it. Subclasses supply the shares
 * and amounts. RefreshAnteile recomputes them, records which IDs they were computed for and sets
 * Verteilung. KtIdsChanged compares that record with the current KtIDs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Xml.Serialization;
using VELVORA.Core.ComponentModel;
using static VELVORA.GEObüro.Parameter;
using VELVORA.GEObüro.Abrechnungsmodule.Data;
using VELVORA.GEObüro.ML;


namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	[XmlInclude(typeof(AnteilsAufteilung))]
	public abstract class BaseAufteilung
	{
		[TypeConverter(typeof(GenericEnumConverter))]
		public enum VERTEILUNG
		{
			[Description("")] Keine,
			[ml_Description(4515, "== Gleiche Teile")] Gleich,
			[ml_Description(4516, "<> Ungleiche Teile")] Verschieden,
		}

		protected BaseAufteilung()
		{
		}

		List<int> idList = new List<int>();

		[XmlIgnore]
		static int[] ktIDs = new int[0];
		public static int[] KtIDs
		{
			get { return ktIDs; }
			// Must not be null: SetAufteilungsart reads its Length at once.
			set 
			{
				ktIDs = value; 
				SetAufteilungsart(); 
			}
		}

		[XmlIgnore]
		static AufteilungsManager.AUFTEILUNGSART defaultAufteilungsArt = AufteilungsManager.AUFTEILUNGSART.Gesamtsumme;

		[XmlIgnore]
		public static AufteilungsManager.AUFTEILUNGSART DefaultAufteilungsArt
		{
			get { return defaultAufteilungsArt; }
			set
			{
				defaultAufteilungsArt = value;
				SetAufteilungsart();
			}
		}

		[XmlIgnore]
		[Browsable(false)]
		public VERTEILUNG Verteilung { get; private set; }

		[XmlIgnore]
		[Browsable(false)]
		[DefaultValue(null)]
		public AnteilsDifferenzVerteiler Verteiler { get; set; }

		[XmlIgnore]
		public AbrechnungsartBerechnung Berechnung { get; set; }

		public abstract int Count { get; }

		public abstract bool HasGleicheAnteile(int? anteilswert = null);

		public abstract float GetGesamtAnteilsWert();

		public abstract decimal GetBetrag(int ktID, decimal aufteilungsBetrag);

		public abstract float GetAnteilsWert(int ktID);

		public abstract DataTable GetDataTable(IKostenträgerItem[] kostenträgerItems, int[] ktIDs);

		protected abstract void refreshAnteile();

		private static void SetAufteilungsart()
		{
			// Fewer than two IDs leave nothing to split: {5} gives Keine, {5, 7} gives
			// DefaultAufteilungsArt.
			AufteilungsManager.AufteilungsArt = (ktIDs.Length < 2) ? 
				AufteilungsManager.AUFTEILUNGSART.Keine 
				: 
				DefaultAufteilungsArt;
		}

		public bool KtIdsChanged()
		{
			// Compares count and membership only, so {1, 2} and {2, 1} count as unchanged.
			bool changed = !(idList.Count == KtIDs.Length);
			if (!changed)
			{
				foreach (int id in KtIDs)
				{
					changed = !idList.Contains(id);
					if (changed)
					{
						break;
					}
				}
			}

			return changed;
		}

		public void RefreshAnteile()
		{
			// The subclass refresh runs first, so the ID snapshot and Verteilung reflect the new
			// shares.
			refreshAnteile();

			idList.Clear();
			idList.AddRange(KtIDs);

			Verteilung = HasGleicheAnteile() ? VERTEILUNG.Gleich : VERTEILUNG.Verschieden;
		}
	}
}
