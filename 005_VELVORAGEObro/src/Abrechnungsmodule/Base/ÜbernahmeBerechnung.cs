/*
 * Overview item for Übernahme fees. It records its own computed amount and adds that amount to a
 * static total shared by every instance. The base class decides when AddToGesamtBetrag is called;
 * this class only stores the amount in ÜbernahmeBetrag and accumulates GesamtÜbernameBetrag, which
 * ÜbernahmeConverter reads.
 */
using System;
using DevExpress.XtraGrid.Columns;
using VELVORA.GEObüro.Windows.Forms;
using System.Xml.Serialization;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public class ÜbernahmeBerechnung : ÜbersichtsItemBerechnung
	{
	    /// <summary>
	    /// Static, so every instance adds to the same sum.
	    /// </summary>
	    public static decimal GesamtÜbernameBetrag;
		
	    private decimal übernahmeBetrag;

	    [XmlIgnore]
		public decimal ÜbernahmeBetrag {
		    get { return übernahmeBetrag;}
            // Property-Changed-Cycle
			protected set { if (object.Equals(übernahmeBetrag , value)) return; übernahmeBetrag = value; OnPropertyChanged(nameof(ÜbernahmeBetrag)); }
		}


		protected override bool CanGetBetrag(AbrechnungsartBerechnung berechnung, Buchungsart buchungsart, Umsatzsteuer ustSatz) 
		{
		    // Calculates only when the base allows it and either the reference calculation is also
		    // an ÜbernahmeBerechnung or Übernahme fees are not billed from the Kostenordnung.
		    return base.CanGetBetrag(berechnung, buchungsart, ustSatz)
				&& (
					BezugsAbrechnungsart is ÜbernahmeBerechnung || !BerechnungsInfo.ÜbernahmegebührenFromKostenordnungAbrechnen
				);
		}
		
		protected override bool IsGebührenAbrechnungAktiv() {
			return BerechnungsInfo.ÜbernahmegebührenFromKostenordnungAbrechnen;
		}

		protected override void beginBerechnung()
		{
			base.beginBerechnung();
			// Reset at the start of each run, so a run that adds nothing shows 0 instead of the
			// previous amount.
			this.ÜbernahmeBetrag = decimal.Zero;
		}
		
		protected override void AddToGesamtBetrag(decimal betrag)
		{
			this.ÜbernahmeBetrag = betrag;
			GesamtÜbernameBetrag += betrag;
		}
	}
}
