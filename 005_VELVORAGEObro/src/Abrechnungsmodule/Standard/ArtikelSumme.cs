/*
 * Calculates an article subtotal line for its Parent calculation. It books nothing, adds 0 to the
 * running total, and in phase 2 takes its displayed amount from Owner.GesamtBerechneterBetrag
 * unless ForceArtikelBetrag is set. isEmpty decides whether it is output, from the settings and
 * from how many other calculations share the parent's Buchungsart and UstSatz.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Xml.Serialization;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
	public class ArtikelSumme : AbrechnungsartBerechnung
	{
		#region Private Fields

		private bool forceAusgabe;
		private string artikelName;
		private string artikelParagraph;

		#endregion


		#region Public Properties

		public override bool BuchungAktiv
		{
			get => false;
            set
            {
                //do nothing because it is always false!
            }
        }

		[XmlIgnore]
		[DefaultValue(false)]
		public bool ForceAusgabe
		{
			// Also true when the parent is a non-empty AufteilbareBerechnung that is splittable
			// and the split mode is Einzeln; setting the property to false cannot turn that case
			// off.
			get { return forceAusgabe || (Parent is AufteilbareBerechnung && !Parent.IsEmptyState && ((AufteilbareBerechnung)Parent).IsAufteilbar && VELVORA.GEObüro.Abrechnungsmodule.Base.AufteilungsManager.AufteilungsArt == VELVORA.GEObüro.Abrechnungsmodule.Base.AufteilungsManager.AUFTEILUNGSART.Einzeln); }
			set { forceAusgabe = value; }
		}

		[XmlIgnore]
		[DefaultValue(false)]
		public bool ForceArtikelBetrag
		{
			get;
			set;
		}

		[XmlIgnore]
		public string ArtikelParagraph
		{
			// A null own value means the parent's paragraph is used.
			get { return artikelParagraph == null ? Parent.Paragraph : artikelParagraph; }
			set { artikelParagraph = value; }
		}

        [XmlIgnore]
		public string ArtikelName
		{
			// A null own value means the parent's name is used.
			get { return artikelName == null ? Parent.Name : artikelName; }
            set { artikelName = value; }
        }

        [XmlIgnore]
        public decimal ArtikelBetrag { get; set; }

		public bool IsEinzelAufteilung
		{
			get
			{
				return VELVORA.GEObüro.Abrechnungsmodule.Base.AufteilungsManager.AufteilungsArt == VELVORA.GEObüro.Abrechnungsmodule.Base.AufteilungsManager.AUFTEILUNGSART.Einzeln;
			}
		}

		#endregion

		#region Constructors

		public ArtikelSumme()
		{
            BuchungAktiv = false;
        }

		#endregion

		#region AbrechnungsartBerechnung Members

		/// <summary>
		/// Example: two non-empty formulas with the parent's Buchungsart and UstSatz give cnt 2,
		/// and the sum is shown; with one, it stays hidden unless forced. When ArtikelsummenBilden
		/// is off, only ForceAusgabe makes it visible.
		/// </summary>
		protected override bool isEmpty()
		{
			int cnt = 0;
			base.isEmpty();

			//Artikelsumme nur ausgeben, wenn min. zwei Menge/Preise-Formeln auf dieselbe Buchung zeigen
			if(!Parent.IsEmptyState && !ForceAusgabe)
				foreach(AbrechnungsartBerechnung itm in BerechnungsInfo.Berechnungen)
				{
					// Sums, VAT lines and, unless the crediting output is Zusammengefasst,
					// advance-payment calculations are not counted.
					if(!itm.IsEmptyState && !(itm is SummenBerechnung) && !(itm is UmsatzsteuerBerechnung) && !(itm is VorschussAbschlagBerechnung && VorschussAbschlagBerechnung.GetAnrechnungsAusgabe() != Parameter.GEObüroEinstellungen.ANRECHNUNGAUSGABE.Zusammengefasst))
						if(itm.Buchungsart == Parent.Buchungsart && itm.UstSatz == Parent.UstSatz)
						{
							cnt++;
							if(cnt > 1)
								break;
						}
				}

			if(!GBAbrechnungsmodule.Instance.AnsatzKonfigurationen.ArtikelsummenBilden && !ForceAusgabe)
						return true;

			return !(ForceAusgabe || cnt > 1);
			}

		public override void CleanUpCalculation(DataTable abrechnungsListeTable, List<CalculateItem> buchungsListe)
		{
			base.CleanUpCalculation(abrechnungsListeTable, buchungsListe);

			// Only in phase 2 and only when no fixed amount is forced; the amount is the owner's
			// total computed so far.
			if(Phase == 2 && !ForceArtikelBetrag)
			{
				ArtikelBetrag = Owner.GesamtBerechneterBetrag;
            }
		}

		/// <summary>
		/// Returns 0 so this line adds nothing to the totals; CleanUpCalculation sets the displayed
		/// amount later.
		/// </summary>
		protected override decimal getBetrag(decimal betrag, decimal ustZwischenSumme, decimal zwischenGesamtSumme)
		{
			if(!ForceArtikelBetrag)
				ArtikelBetrag = 0;

			return 0;
		}
		#endregion
	}
}
