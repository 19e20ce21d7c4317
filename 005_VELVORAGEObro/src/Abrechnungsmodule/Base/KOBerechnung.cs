/*
 * A base calculation for cost schedules. It adds a Fremd flag derived from paragraph numbers,
 * tables for hours and incidental costs, and an optional forced article sum.
 */
using VELVORA.GEObüro.Contracts.Abrechnungsmodule;
using VELVORA.GEObüro.Domain;
using VELVORA.GEObüro.ML;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Xml.Serialization;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public class KOBerechnung : AufteilbareBerechnung, IIgnoreAnzahlForERechnung, IStundenBerechnung, INebenkostenBerechnung
	{
		[DefaultValue(true)]
		[XmlIgnore]
		public bool Fremd {
			// A calculation is foreign when its paragraph does not start with the parent's
			// paragraph. For example, with parent "3.1", child "3.1.2" is not foreign but child
			// "4" is. Otherwise the flag is inherited from a KOBerechnung parent, and a
			// calculation without a parent is never foreign.
			get {
				var fremd = false;

				if (Parent != null) {
					fremd = !Paragraph.StartsWith(Parent.Paragraph);
					if (!fremd && Parent is KOBerechnung) {
						fremd = ((KOBerechnung)Parent).Fremd;
					}
				}

				return fremd;
			}
		}

		[XmlIgnore]
		[Browsable(false)]
		public DataTable StundenTable { get; set; }

		[XmlIgnore]
		[Browsable(false)]
		public DataTable NebenkostenTable { get; set; }

		protected bool showGesamtBetragAlsSumme;

		protected override void initArtikelstamm(Guid abrechnungsartGuid, bool refresh) {
			base.initArtikelstamm(abrechnungsartGuid, refresh);

			// When a subclass sets showGesamtBetragAlsSumme, a non-virtual calculation gets a
			// forced sum article. Its amount is filled in later by CleanUpCalculation.
			if (showGesamtBetragAlsSumme && !IsVirtual) {
				CreateArtikelSumme();
				forceArtikelSumme = true;
				ArtikelSumme.ForceAusgabe = true;
			}
		}

		public override void CleanUpCalculation(DataTable abrechnungsListeTable, List<CalculateItem> buchungsListe) {
			base.CleanUpCalculation(abrechnungsListeTable, buchungsListe);
			if (showGesamtBetragAlsSumme && ArtikelSumme != null) {
				ArtikelSumme.ArtikelBetrag = GetArtikelSumme();
			}
		}

		/// <summary>
		/// Defaults to the total without splitting; subclasses may override it.
		/// </summary>
		protected virtual decimal GetArtikelSumme() {
			return GesamtBetragOhneAufteilung;
		}
	}
}
