/*
 * Computes one cost bearer's share of a split posting. Each instance looks up its split in the
 * static AufteilungsManager, using the instance it was cloned from (BaseAufteilung) as the key, or
 * itself if it is not a clone. Clones made with CreateClone therefore share their source's split
 * and serialized state. In phase 2, CalcBetrag sums the matching calculate items into BasisBetrag
 * and Betrag. The calculation counts as empty unless splitting is active, a split type is set, the
 * cost-bearer ID is positive and the split has more than one entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Xml.Serialization;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.Core;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
	/// <summary>
	/// Lets the XmlSerializer accept GesamtAufteilungsBerechnung instances wherever this type is
	/// declared.
	/// </summary>
	[XmlInclude(typeof(GesamtAufteilungsBerechnung))]
	public class AufteilungsBerechnung : KOBerechnung, IControlBerechnung
	{
		[XmlIgnore]
		protected Type aufteilungsType = typeof(AnteilsAufteilung);

		public static AufteilungsManager AufteilungsManager = new AufteilungsManager();

		/// <summary>
		/// Only CreateClone sets this, to the source calculation; when it is null, the instance
		/// itself is the manager key.
		/// </summary>
		[XmlIgnore]
		private AufteilungsBerechnung BaseAufteilung { get; set; }

		/// <summary>
		/// The setter discards every value, so the constructor assignment has no effect.
		/// </summary>
		public override bool BuchungAktiv
		{
			get { return false; }
			set { }
		}

		[Browsable(false)]
		[XmlIgnore]
		public Type AufteilungsType
		{
			get { return aufteilungsType; }
		}

		[Browsable(false)]
		[DefaultValue(null)]
		public virtual BaseAufteilung SerializeAufteilung
		{
			// Uses the same key as Aufteilung, so a clone reads and writes its source's split.
			get { return AufteilungsManager.GetSerializableAufteilung(BaseAufteilung ?? this); }
			set { AufteilungsManager.SetSerializedAufteilung(BaseAufteilung ?? this, value); }
		}

		[XmlIgnore]
		public float Prozent
		{
			// Example: Anteil 1 of Gesamtanteil 4 gives 25.
			get { return Anteil / Gesamtanteil * 100; }
		}

		[XmlIgnore]
		public float Anteil
		{
			get { return Aufteilung.GetAnteilsWert(BerechnungsInfo.KostenträgerID); }
		}

		[XmlIgnore]
		public float Gesamtanteil
		{
			get { return Aufteilung.GetGesamtAnteilsWert(); }
		}

		[XmlIgnore]
		[DefaultValue(false)]
		public bool BasisBetragVonParent { get; set; }

		[XmlIgnore]
		[Browsable(false)]
		public Func<AbrechnungsartBerechnung, bool> IsBerechnungForBasisBetrag { get; set; } = berechnung => true;

		[XmlIgnore]
		public decimal BasisBetrag { get; set; }

		[XmlIgnore]
		public AufteilungsManager.AUFTEILUNGSART Art
		{
			get { return AufteilungsManager.AufteilungsArt; }
		}

		[DefaultValue(false)]
		[XmlIgnore]
		public bool AufteilungAktiv
		{
			get
			{
				// A split type of Keine overrides the stored flag.
				if (AufteilungsManager.AufteilungsArt == AufteilungsManager.AUFTEILUNGSART.Keine)
					return false;

				return aufteilungAktiv;
			}
			set { aufteilungAktiv = value; }
		}

		[Browsable(false)]
		[XmlIgnore]
		public BaseAufteilung Aufteilung
		{
			get { return AufteilungsManager[BaseAufteilung ?? this]; }
		}

		private bool aufteilungAktiv;

		public override bool IsAufteilbar
		{
			get { return false; }
		}

		public AufteilungsBerechnung()
		{
			BuchungAktiv = false;
			aufteilen = false;
		}

		protected override AbrechnungsartBerechnung getAusgabeBerechnung(Umsatzsteuer umsatzsteuer, Buchungsart buchungsart, bool withVirtual)
		{
			if (AufteilungAktiv)
				return base.getAusgabeBerechnung(umsatzsteuer, buchungsart, withVirtual);

			return null;
		}


		/// <summary>
		/// The copy is attached to the given parent and keeps this instance as its BaseAufteilung.
		/// </summary>
		public AufteilungsBerechnung CreateClone(AbrechnungsartBerechnung parent)
		{
			AufteilungsBerechnung calc = (AufteilungsBerechnung)Clone();
			calc.Parent = parent;
			calc.BaseAufteilung = this;
			return calc;
		}

		protected override void beginBerechnung()
		{
			if (Aufteilung != null && Aufteilung.KtIdsChanged()) Aufteilung.RefreshAnteile();

			base.beginBerechnung();
			// Reset after the base step so that CalcBetrag starts accumulating from zero.
			BasisBetrag = 0;
		}

		protected override bool isEmpty()
		{
			// Short-circuiting means Aufteilung.Count is read only after Art and the ID check
			// pass. A split with a single entry counts as empty.
			return Parent.IsEmptyState || Art == AufteilungsManager.AUFTEILUNGSART.Keine || BerechnungsInfo.KostenträgerID <= 0 || Aufteilung.Count <= 1 || !AufteilungAktiv;
		}

		protected override decimal getGesamtBetrag(List<CalculateItem> itemList, decimal betrag, Umsatzsteuer umsatzsteuer, Buchungsart buchungsart, decimal ustZwischenSumme, decimal zwischenGesamtSumme)
		{
			base.getGesamtBetrag(itemList, betrag, umsatzsteuer, buchungsart, ustZwischenSumme, zwischenGesamtSumme);

			CalcBetrag(itemList);

			return betrag;
		}

		public void CalcBetrag(List<CalculateItem> itemList)
		{
			if (Phase == 2)
			{
				decimal buchungsbetrag = 0;
				decimal basisBetrag = 0;

				AbrechnungsartBerechnung ownerParent = Owner;

				foreach (CalculateItem item in itemList)
				{
					// Because && binds tighter than ||, these are two alternatives. An item
					// qualifies by sharing this calculation's Owner, or, when BasisBetragVonParent
					// is set, by being exactly Parent.
					if (BasisBetragVonParent == false && ownerParent == item.Berechnung.Owner
						|| BasisBetragVonParent == true && this.Parent == item.Berechnung)
					{
						// Example: matching items of 100 and 50 give BasisBetrag 150, and their
						// booking amounts sum into Betrag.
						if (item.Buchungsart == (BuchungsArt_V2)Buchungsart && item.Umsatzsteuer == UstSatz && IsBerechnungForBasisBetrag(item.Berechnung))
						{
							basisBetrag += item.Betrag;
							buchungsbetrag += item.Buchungsbetrag;
						}
					}
				}

				BasisBetrag = basisBetrag;
				Betrag = buchungsbetrag;
			}

		}

		public AbrechnungsartControl CreateControl()
		{
			AufteilungsControl control = null;
			// Only AnteilsAufteilung splits get a control; for any other split this returns null.
			AnteilsAufteilung aufteilung = Aufteilung as AnteilsAufteilung;
			if (aufteilung != null)
			{
				control = new AufteilungsControl();
				control.Aufteilung = aufteilung;
			}
			return control;
		}
	}
}
