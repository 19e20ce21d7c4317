/*
 * Base calculation whose amount can be split across cost bearers. Initialisation gives a top-level
 * calculation its own AufteilungsBerechnung and, under several conditions, an ArtikelSumme. During
 * addCalculateItem, the split that AufteilungsManager holds for the nearest owning
 * AufteilungsBerechnung yields this bearer's part. That part is kept in BetragAufgeteilt and
 * returned as BuchungsBetrag. Totals are collected recursively through Children and
 * VirtualChildren, either without the split or as split amounts. When
 * addAufteilungToVirtualChildren is set, a cloned split calculation sits in VirtualChildren and is
 * updated after the calculation ends.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Standard;
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Data;


namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public class AufteilbareBerechnung : AbrechnungsartBerechnung
	{
		#region private/protected Felder
		public bool forceArtikelSumme = false;
		protected bool ohneArtikelSumme = false;
		protected bool aufteilen = true;
		protected bool addAufteilungToVirtualChildren = false;

		/// <summary>
		/// Compared with AufteilungsManager.AufteilungsArt; the split calculation is active only
		/// when the two match.
		/// </summary>
		protected AufteilungsManager.AUFTEILUNGSART aufteilungsArt = AufteilungsManager.AUFTEILUNGSART.Einzeln;
		#endregion

		#region public Properties

		[XmlIgnore]
		[DefaultValue(false)]
		[Browsable(false)]
		public bool GesamtBuchungsBetragOhneVirtualChildren { get; set; } = false;

		#region IAufteilungsManager Member
		[XmlIgnore]
		public bool IsAufgeteilt { get; set; }

		[XmlIgnore]
		public bool ExistKTs
		{
			get
			{
				// True only when there is more than one cost bearer item.
				return AbrechnungsartBerechnung.BerechnungsInfo.KostenträgerItems.Length > 1;
			}
		}
		#endregion

		[XmlIgnore]
		public virtual bool IsAufteilbar
		{
			get { return Parent == null; }
		}

		[Browsable(false), DefaultValue(null)]
		[OrderArtikel(int.MaxValue-100)]
		public AufteilungsBerechnung AufteilungsBerechnung { get; set; }

		[Browsable(false)]
		[XmlIgnore]
		public AufteilungsBerechnung AufteilungsBerechnungParent
		{
			// Walks up the parents until one owns an AufteilungsBerechnung. The comparison stops
			// an owner's split calculation from taking its owner's split as its own. Every Parent
			// must be an AufteilbareBerechnung for the casts to succeed.
			get
			{
				if (AufteilungsBerechnung == null && Parent != null && ((AufteilbareBerechnung)Parent).AufteilungsBerechnungParent != this)
					return ((AufteilbareBerechnung)Parent).AufteilungsBerechnungParent;
				return AufteilungsBerechnung;
			}
			set
			{
				AufteilungsBerechnung = value;
			}
		}

		[Browsable(false), DefaultValue(null)]
		[OrderArtikel(int.MaxValue-200)]
		public ArtikelSumme ArtikelSumme { get; set; }

		[XmlIgnore]
		public decimal BetragAufgeteilt { get; set; }
		/// <summary>
		/// Bookings use the split amount, not Betrag.
		/// </summary>
		public override decimal BuchungsBetrag
		{
			get { return BetragAufgeteilt; }
		}

		protected Guid AufteilungsGuid { get; set; }
		#endregion

		#region private/protected Methods

		protected bool isAufgeteilt()
		{
			return AufteilungsBerechnung != null && AufteilungsManager.AufteilungsArt == aufteilungsArt;
		}

		/// <summary>
		/// The split amount is cleared only when this calculation is active, so an inactive one
		/// keeps its last value.
		/// </summary>
		protected override void beginBerechnung()
		{
			IsAufgeteilt = false;
			if (AufteilungsBerechnung != null)
				AufteilungsBerechnung.AufteilungAktiv = isAufgeteilt();
			if (BerechnungAktiv)
				BetragAufgeteilt = 0;
			base.beginBerechnung();
		}

		[XmlIgnore]
		public decimal GesamtBuchungsBetragOhneAufteilung
		{
			get
			{
				return GetGesamtBetragOhneAufteilung(true);
			}
		}

		[XmlIgnore]
		public decimal GesamtBetragOhneAufteilung
		{
			get
			{
				return GetGesamtBetragOhneAufteilung(false);
			}
		}

		/// <summary>
		/// Adds the own amount, the children and, unless GesamtBuchungsBetragOhneVirtualChildren is
		/// set, the virtual children. Split calculations count as 0, ArtikelSumme children are
		/// skipped, and nurBuchungen drops calculations whose booking is off. Children that are not
		/// AufteilbareBerechnung add only their own amount, not that of their descendants.
		/// </summary>
		private decimal GetGesamtBetragOhneAufteilung(bool nurBuchungen)
		{
			decimal gesamtBetrag = GetBetrag(nurBuchungen, this);
			gesamtBetrag += getBetragOhneAufteilung(Children, nurBuchungen);
			if (!GesamtBuchungsBetragOhneVirtualChildren)
			{
				gesamtBetrag += getBetragOhneAufteilung(VirtualChildren, nurBuchungen);
			}
			return gesamtBetrag;
		}

		private decimal getBetragOhneAufteilung(ICollection<AbrechnungsartBerechnung> collection, bool nurBuchungen)
		{
			decimal gesamtBetrag = 0;
			if (collection != null)
				foreach (AbrechnungsartBerechnung br in collection)
				{
					if (br is ArtikelSumme)
						continue;
					gesamtBetrag += (br is AufteilbareBerechnung) ? ((AufteilbareBerechnung)br).GetGesamtBetragOhneAufteilung(nurBuchungen) : GetBetrag(nurBuchungen, br);
				}
			return gesamtBetrag;
		}

		private decimal GetBetrag(bool nurBuchungen, AbrechnungsartBerechnung berechnung)
		{
			if (berechnung is AufteilungsBerechnung || (nurBuchungen && !berechnung.BuchungAktiv))
				return 0;
			return berechnung.Betrag;
		}

		[XmlIgnore]
		public decimal GesamtAufteilungsBetrag
		{
			get
			{
				return GetGesamtAufteilungsBetrag(UstSatz, Buchungsart);
			}
		}
		/// <summary>
		/// A summary calculation counts even when its booking is off.
		/// </summary>
		protected virtual bool canCalculateGesamtBetrag(Umsatzsteuer umsatzsteuer, Buchungsart buchungsart)
		{
			return AusgabeAktiv && canCalculate(umsatzsteuer, buchungsart) && (BuchungAktiv || this is SummenBerechnung);
		}

		public decimal GetAufteilungsBetrag(Umsatzsteuer umsatzsteuer, Buchungsart buchungsart)
		{
			if (!canCalculateGesamtBetrag(umsatzsteuer, buchungsart))
				return decimal.Zero;
			return BetragAufgeteilt;
		}

		/// <summary>
		/// Sums split amounts over the whole tree. Children that are not AufteilbareBerechnung
		/// contribute nothing, and each node contributes only if it passes
		/// canCalculateGesamtBetrag.
		/// </summary>
		public decimal GetGesamtAufteilungsBetrag(Umsatzsteuer umsatzsteuer, Buchungsart buchungsart)
		{
			return GetAufteilungsBetrag(umsatzsteuer, buchungsart) + getBetragAufgeteilt(Children, umsatzsteuer, buchungsart) + getBetragAufgeteilt(VirtualChildren, umsatzsteuer, buchungsart);
		}

		private decimal getBetragAufgeteilt(ICollection<AbrechnungsartBerechnung> collection, Umsatzsteuer umsatzsteuer, Buchungsart buchungsart)
		{
			decimal gesamtBetrag = 0;
			if (collection != null)
				foreach (AbrechnungsartBerechnung br in collection)
				{
					AufteilbareBerechnung aufteilbareBerechnung = br as AufteilbareBerechnung;
					if (aufteilbareBerechnung != null)
						gesamtBetrag += aufteilbareBerechnung.GetGesamtAufteilungsBetrag(umsatzsteuer, buchungsart);
				}
			return gesamtBetrag;
		}

		/// <summary>
		/// IsAufgeteilt reports whether the current cost bearer has a positive weight in the split.
		/// </summary>
		private decimal GetBetragAufgeteilt()
		{
			BaseAufteilung aufteilung = AufteilungsBerechnung.AufteilungsManager[AufteilungsBerechnungParent];
			IsAufgeteilt = (aufteilung != null && aufteilung.GetAnteilsWert(AbrechnungsartBerechnung.BerechnungsInfo.KostenträgerID) > 0);
			return Aufteilen(Betrag);


		}

		/// <summary>
		/// Without a registered split, the amount is returned unchanged. With an AnteilsAufteilung,
		/// 100 over weights 1,1,2 gives the bearer with weight 2 the amount 50.
		/// </summary>
		public decimal Aufteilen(decimal betrag)
		{
			BaseAufteilung aufteilung = AufteilungsBerechnung.AufteilungsManager[AufteilungsBerechnungParent];
			if (aufteilung != null)
				return aufteilung.GetBetrag(AbrechnungsartBerechnung.BerechnungsInfo.KostenträgerID, betrag);

			return betrag;
		}

		/// <summary>
		/// The split amount is set before the base call so it is current when the base method runs.
		/// The split calculation then computes its amount from the completed item list.
		/// </summary>
		protected override void addCalculateItem(List<CalculateItem> itemList, Umsatzsteuer umsatzsteuer, Buchungsart buchungsart)
		{
			if (aufteilen &&IsAddCalculateItemAllowed())
				BetragAufgeteilt = GetBetragAufgeteilt();

			base.addCalculateItem(itemList, umsatzsteuer, buchungsart);

			AufteilungsBerechnung aufteilungsBerechnung = GetAufteilungsBerechnung();
			if (aufteilungsBerechnung != null)
				aufteilungsBerechnung.CalcBetrag(itemList);

		}

		protected virtual AufteilungsBerechnung GetAufteilungsBerechnung()
		{
			return AufteilungsBerechnung;
		}

		/// <summary>
		/// Clones the nearest split calculation, makes this its parent and appends it to a new
		/// VirtualChildren array.
		/// </summary>
		public AufteilungsBerechnung AddAufteilungToVirtualChildren()
		{
			AufteilungsBerechnung aufteilungsBerechnung = (AufteilungsBerechnung)AufteilungsBerechnungParent.Clone();
			aufteilungsBerechnung.Parent = this;
			List<AbrechnungsartBerechnung> virtualChildren = VirtualChildren != null ? new List<AbrechnungsartBerechnung>(VirtualChildren) : new List<AbrechnungsartBerechnung>();
			virtualChildren.Add(aufteilungsBerechnung);
			VirtualChildren = virtualChildren.ToArray();
			return aufteilungsBerechnung;
		}

		/// <summary>
		/// The existing split is removed first, so the clone comes from the nearest ancestor's
		/// split calculation.
		/// </summary>
		public AufteilungsBerechnung AddAufteilung()
		{
			if (AufteilungsBerechnung != null)
				RemoveAufteilung();

			AufteilungsBerechnung aufteilungsBerechnung = (AufteilungsBerechnung)AufteilungsBerechnungParent.Clone();
			aufteilungsBerechnung.Parent = this;
			AufteilungsBerechnung = aufteilungsBerechnung;

			addChild(aufteilungsBerechnung);

			return aufteilungsBerechnung;
		}

		public void RemoveAufteilung()
		{
			RemoveChild(AufteilungsBerechnung);
			AufteilungsBerechnung = null;
		}

		protected override void initBerechnungsDefaultWerte()
		{
			base.initBerechnungsDefaultWerte();

			if (addAufteilungToVirtualChildren)
			{
				// Clearing first leaves the clone as the only virtual child, which
				// UpdateAufteilungsBeträge requires.
				VirtualChildren = null;
				AddAufteilungToVirtualChildren();
			}
		}

		public override void CleanUpCalculation(DataTable abrechnungsListeTable, List<CalculateItem> buchungsListe)
		{
			base.CleanUpCalculation(abrechnungsListeTable, buchungsListe);

			if (addAufteilungToVirtualChildren)
				UpdateAufteilungsBeträge();
		}

		/// <summary>
		/// Acts only when exactly one virtual child exists. The split calculation then shows the
		/// full amount as its basis and this calculation's split amount as its own amount.
		/// </summary>
		protected void UpdateAufteilungsBeträge()
		{
			if(VirtualChildren?.Length == 1)
			{
				var aufteilungsBerechnung = VirtualChildren[VirtualChildren.Length - 1] as AufteilungsBerechnung;
				if (aufteilungsBerechnung != null)
				{
					aufteilungsBerechnung.BasisBetrag = this.Betrag;
					aufteilungsBerechnung.Betrag = this.BuchungsBetrag;
				}
			}
		}
		#endregion

		public AufteilbareBerechnung()
		{
			// Subclasses can replace this GUID before initArtikelstamm creates the split
			// calculation from it.
			AufteilungsGuid = new Guid("261fd4f0-d19f-4466-b3d4-6de606291a81");
		}
		#region IAufteilbareBerechnung Member
		

		protected virtual bool ShouldCreateAufteilungsberechnung()
		{
			return Parent == null && !(this is AufteilungsBerechnung);
		}

		protected override void initArtikelstamm(Guid abrechnungsartGuid, bool refresh)
		{
			base.initArtikelstamm(abrechnungsartGuid, refresh);

			if (ShouldCreateAufteilungsberechnung())
			{
				   // An existing split calculation is kept and only re-identified.
				   if (AufteilungsBerechnung == null)
					AufteilungsBerechnung = (AufteilungsBerechnung)StandardAbrechnungsmodul.Instance.CreateBerechnung(AufteilungsGuid);
				else
					AufteilungsBerechnung.GUID = AufteilungsGuid;
			}
			else
			{
				AufteilungsBerechnung = null;
			}


			// && binds tighter than ||, so the Parent check applies only to
			// IKostenordnungsBerechnung. ohneArtikelSumme overrides every case.
			if (!ohneArtikelSumme && (this is IKostenordnungsBerechnung && Parent == null || this is NebenkostenBerechnung || this is ZeitAbrechnungBerechnung || forceArtikelSumme))
				CreateArtikelSumme();
			else
				ArtikelSumme = null;


		}

		/// <summary>
		/// An existing ArtikelSumme only gets its GUID reset; its Parent stays as it is.
		/// </summary>
		public void CreateArtikelSumme()
		{
			if (ArtikelSumme == null)
			{
				ArtikelSumme = (ArtikelSumme)StandardAbrechnungsmodul.Instance.CreateBerechnung("57db4c72-736c-4961-9f76-ee064a498eff");
				ArtikelSumme.Parent = this;
			}
			else
				ArtikelSumme.GUID = new Guid("57db4c72-736c-4961-9f76-ee064a498eff");
		}
		#endregion

	}
}
