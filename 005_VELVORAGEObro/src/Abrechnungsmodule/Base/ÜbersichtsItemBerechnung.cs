/*
 * Abstract base for single overview items in a KOBerechnung. When unterlagenAktiv is set, an item
 * is billed only if Abrechnen is on, and it may receive a clone of its owner's
 * AufteilungsBerechnung as a virtual child. Derived types supply IsGebührenAbrechnungAktiv and
 * AddToGesamtBetrag: in phase 2, getBetragByUmsatzsteuer captures the amount, and addCalculateItem
 * passes it on at most once per run. A static überschriftAktiv flag is shared by all items; it is
 * set in initBerechnungsDefaultWerte and cleared by the next fillAusgabeTable. When fees are not
 * billed, Betrag is zeroed after the capture, so only the total carries the amount.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Xml.Serialization;
using DevExpress.Utils;
using VELVORA.GEObüro.Abrechnungsmodule.Standard;
using VELVORA.GEObüro.Windows.Forms;
using NLog;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	/// <summary>
	/// Berechnung eines einzelnen Items aus der Übersicht.
	/// </summary>
	public abstract class ÜbersichtsItemBerechnung : KOBerechnung, INotifyPropertyChanged
	{
		/// <summary>
		/// Shared by all items; true from initBerechnungsDefaultWerte until the next
		/// fillAusgabeTable call.
		/// </summary>
		private static bool überschriftAktiv;

		private AufteilungsBerechnung aufteilungsBerechnung;

		protected bool unterlagenAktiv;
		protected bool buchungsBetragToGesamtBetrag;

		private bool abrechnen;
		
		/// <summary>
		/// Guards AddToGesamtBetrag so it runs at most once per run; reset in
		/// initBerechnungsDefaultWerte.
		/// </summary>
		private bool isGesamtübernahmeBetragBerechnet;
		
		/// <summary>
		/// Captured in phase 2 by getBetragByUmsatzsteuer and reset to 0 in beginBerechnung.
		/// </summary>
		protected decimal gesamtübernahmeBetrag;

		public static string StaticÜberschrift;

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		protected abstract bool IsGebührenAbrechnungAktiv();
		
		protected abstract void AddToGesamtBetrag(decimal betrag);

		protected void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

        #region Properties

        [XmlIgnore]
		public bool ÜberschriftAktiv 
		{
			get { return überschriftAktiv; }
		}

		[XmlIgnore]
		public string Überschrift
		{
			get { return StaticÜberschrift; }
		}

		protected override void fillAusgabeTable(Umsatzsteuer umsatzsteuer, DataTable table, DataRow shortlistRow, ArrayList htmlZeilenListe)
		{
			base.fillAusgabeTable(umsatzsteuer, table, shortlistRow, htmlZeilenListe);

			überschriftAktiv = false;
		}

		[XmlIgnore]
		[Browsable(false)]
		public bool UnterlagenAktiv
		{
			get { return unterlagenAktiv; }
		}

		[DefaultValue(false)]
		public bool Abrechnen
		{
			get { return abrechnen; }
			// AbrechnenIntern is raised as well because, by default, it returns Abrechnen.
			set { if (abrechnen == value) return; abrechnen = value; OnPropertyChanged(nameof(AbrechnenIntern)); OnPropertyChanged(nameof(Abrechnen)); }
		}

		protected virtual bool AbrechnenIntern
		{
			get { return Abrechnen; }
		}

        #endregion Properties

        #region Methods

        protected override bool isEmpty() {
			// With Unterlagen active, an item is empty exactly when it is not billed; otherwise
			// the base rule applies.
			return unterlagenAktiv ? !AbrechnenIntern : base.isEmpty();
		}

		protected override void initBerechnungsDefaultWerte() {
			base.initBerechnungsDefaultWerte();

		    if (unterlagenAktiv) {
				// Output is active only for billed items whose fees are billed.
				AusgabeAktiv = AbrechnenIntern && IsGebührenAbrechnungAktiv();
		    }

            // Die Überschrift ist beim ersten Eintrag aktiv; wird von fillAusgabeTable() wieder zurückgesetzt => "ersten Eintrag" für die gesamte Berechnung aktiv lassen!
			überschriftAktiv = true;
			
			isGesamtübernahmeBetragBerechnet = false;
		}

		protected override void beginBerechnung()
		{
			base.beginBerechnung();

			gesamtübernahmeBetrag = default(decimal);

		    // The clone is made only for Unterlagen items with a non-zero Betrag while no
		    // AufteilungsBerechnung is set. The cast requires Owner to be an
		    // AufteilbareBerechnung.
		    if (!unterlagenAktiv || Betrag == decimal.Zero || AufteilungsBerechnung != null) {
			    return;
		    }
		    this.aufteilungsBerechnung = ((AufteilbareBerechnung) Owner).AufteilungsBerechnung.CreateClone(this);
		    this.VirtualChildren = new AbrechnungsartBerechnung[] { this.aufteilungsBerechnung };
		}

		protected virtual bool IsAusgabeAktivIfNotInÜbersicht => false;

		protected virtual bool IsAusgabeBerechnung(Umsatzsteuer umsatzsteuer, Buchungsart buchungsart) {
			// && binds tighter than ||, so output needs AusgabeAktiv and either the
			// not-in-overview flag, or both an overview match and a correct reference type.
			return AusgabeAktiv && (IsAusgabeAktivIfNotInÜbersicht || ShouldShowInÜbersichtIntern(umsatzsteuer, buchungsart) && IsCorrectBezugsAbrechnungsart());
		}
		
		protected override AbrechnungsartBerechnung getAusgabeBerechnung(Umsatzsteuer umsatzsteuer, Buchungsart buchungsart, bool withVirtual) {
			return this.IsAusgabeBerechnung(umsatzsteuer, buchungsart) ? this : null;
		}

		protected virtual bool IsCorrectBezugsAbrechnungsart() {
		    // Accepts a reference whose runtime type this item is an instance of, i.e. the same
		    // type or a base type, or a Summen or Umsatzsteuer calculation.
		    return (BezugsAbrechnungsart.GetType().IsInstanceOfType(this) ||
		            BezugsAbrechnungsart is SummenBerechnung || BezugsAbrechnungsart is UmsatzsteuerBerechnung);
		}

		protected override bool ShouldShowInÜbersichtIntern(Umsatzsteuer umsatzsteuer, Buchungsart buchungsart) {
			// With tax billing, the item's UstSatz must equal the requested rate; without tax
			// billing, only Umsatzsteuer.Keine matches. E.g. no tax billing, Keine and the same
			// Buchungsart return AbrechnenIntern.
			bool passendeUmsatzsteuer = BerechnungsInfo.UstAbrechnung_ != UstAbrechnung.keine && umsatzsteuer == UstSatz
			                            || BerechnungsInfo.UstAbrechnung_ == UstAbrechnung.keine && umsatzsteuer == Umsatzsteuer.Keine;
			if (passendeUmsatzsteuer && buchungsart == this.Buchungsart) {
				return AbrechnenIntern;
			}
			return false;
		}

		protected override AufteilungsBerechnung GetAufteilungsBerechnung() {
			// Uses the clone from beginBerechnung only while the AufteilungsBerechnung property is
			// null.
			return AufteilungsBerechnung == null ? aufteilungsBerechnung : base.GetAufteilungsBerechnung();
		}

		protected override bool canCalculateGesamtBetrag(Umsatzsteuer umsatzsteuer, Buchungsart buchungsart) {
			var result = base.canCalculateGesamtBetrag(umsatzsteuer, buchungsart);
			if (result && unterlagenAktiv) {
				result = AbrechnenIntern;
			}
			return result;
		}

		protected override bool canCalculate(Umsatzsteuer umsatzsteuer, Buchungsart buchungsart) {
			// A non-billed item or a wrong reference type never calculates. If the base refuses
			// while fees are billed or no tax billing applies, the item still calculates without
			// tax billing, for exactly its own UstSatz and Buchungsart.
			if (AbrechnenIntern && IsCorrectBezugsAbrechnungsart()) {
				if ((IsGebührenAbrechnungAktiv() || BerechnungsInfo.UstAbrechnung_ == UstAbrechnung.keine) && !base.canCalculate(umsatzsteuer, buchungsart)) {
					return BerechnungsInfo.UstAbrechnung_ == UstAbrechnung.keine && UstSatz == umsatzsteuer && Buchungsart == buchungsart;
				}
				return true;
			}
			
		    return false;
		}

		protected override decimal getBetragByUmsatzsteuer(decimal betrag, Umsatzsteuer umsatzsteuer, Buchungsart buchungsart, decimal ustZwischenSumme, decimal zwischenGesamtSumme) {
			if (unterlagenAktiv && AbrechnenIntern) {
			    // Marked non-empty before the base computes, so billed Unterlagen items count as
			    // filled.
			    IsEmptyState = false;
			}
			
			betrag = base.getBetragByUmsatzsteuer(betrag, umsatzsteuer, buchungsart, ustZwischenSumme, zwischenGesamtSumme);
			
			// Capture and zeroing read Betrag after the base call. The captured total is kept,
			// while the item's own Betrag is cleared when fees are not billed.
			if (unterlagenAktiv && ((this.UstSatz == umsatzsteuer && this.Buchungsart == buchungsart) || !IsGebührenAbrechnungAktiv())) {
			    if (Phase == 2 && this.IsGesamtübernahmeBetrag()){
				    gesamtübernahmeBetrag = this.Betrag;
			    }
				
			    if (!IsGebührenAbrechnungAktiv())
			    {
				    this.Betrag = decimal.Zero;
			    }
			}
		    return betrag;
		}

		protected override void addCalculateItem(List<CalculateItem> itemList, Umsatzsteuer umsatzsteuer, Buchungsart buchungsart) {
			base.addCalculateItem(itemList, umsatzsteuer, buchungsart);
			// In phase 2 the captured amount is forwarded; AddToGesamtBetrag() ignores repeats and
			// zero amounts.
			if (Phase == 2 && this.IsGesamtübernahmeBetrag()) {
				AddToGesamtBetrag();
			}
		}
		
		protected void AddToGesamtBetrag() {
			// E.g. a captured 0 is never added, and a captured 50 is added on the first call only.
			if (this.isGesamtübernahmeBetragBerechnet || this.gesamtübernahmeBetrag == default(decimal)) {
				return;
			}
			
			this.isGesamtübernahmeBetragBerechnet = true;
			
			AddToGesamtBetrag(this.gesamtübernahmeBetrag);
		}

		protected virtual bool IsGesamtübernahmeBetrag() {
			return AbrechnenIntern;
		}

		protected override void addChilds() {
			// Unterlagen items clear abrechnungsartenListe so that base.addChilds starts from an
			// empty list.
			if (unterlagenAktiv) {
                abrechnungsartenListe.Clear();
			}

			base.addChilds();
		}

        #endregion Methodes
	}
}
