/*
 * Builds totals for test comparisons by driving the shared GBAbrechnungsmodule.Instance through
 * several settings and recording Gesamtsumme after each change. For every cost-bearer index
 * selected in the combo box, it captures one result per splitting mode, each collected by
 * CreateResultDetails. ResultDetails holds the six totals and compares them by value, so generated
 * results can be matched against other results.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Abrechnungsmodule.Tests
{
    public class ResultGenerator
    {
        /// <summary>
        /// Fills three arrays of length kostenträgerAnzahl, where index i holds the results after
        /// selecting combo box entry i. A count of zero gives empty arrays, and a negative count
        /// throws OverflowException when the arrays are created.
        /// </summary>
        public AnsatzResults CreateAnsatzResults(GBComboBox combobox, int kostenträgerAnzahl)
        {
            var ergebnis = new AnsatzResults {KeineAufteilung = new ResultDetails[kostenträgerAnzahl],
                                               GesamtAufteilung = new ResultDetails[kostenträgerAnzahl],
                                               EinzelAufteilung = new ResultDetails[kostenträgerAnzahl]};
            if (kostenträgerAnzahl > 0)
            {
                for (int i = 0; i < kostenträgerAnzahl; i++)
                {
                    // The selection is set before the three calls because every total,
                    // KostenträgerId included, is read from the shared instance afterwards.
                    combobox.SelectedIndex = i;

                    ergebnis.KeineAufteilung[i]   = CreateResultDetails(AufteilungsManager.AUFTEILUNGSART.Keine);
                    ergebnis.GesamtAufteilung[i]  = CreateResultDetails(AufteilungsManager.AUFTEILUNGSART.Gesamtsumme);
                    ergebnis.EinzelAufteilung[i]  = CreateResultDetails(AufteilungsManager.AUFTEILUNGSART.Einzeln);
                }
            }
            return ergebnis;
        }

        private ResultDetails CreateResultDetails(AufteilungsManager.AUFTEILUNGSART aufteilungsart)
        {
            // Changes a static default and the instance's settings, and leaves them changed after
            // returning: Ust keine, Unterlagen automatic and Übernahme off. Each total is the
            // Gesamtsumme under the settings in force at that read, so reordering the steps
            // changes which combination each field records.
            BaseAufteilung.DefaultAufteilungsArt = aufteilungsart;

            //Summe ohne Ust ohne Ergänzungssätze
            GBAbrechnungsmodule.Instance.AnsatzKonfigurationen.ÜbernahmegebührenAutomatik = AnsatzKonfigurationen.Automatik.Nein;
            GBAbrechnungsmodule.Instance.AnsatzKonfigurationen.UnterlagenAutomatik = AnsatzKonfigurationen.Automatik.Nein;
            GBAbrechnungsmodule.Instance.UstAbrechnung_ = UstAbrechnung.keine;
            GBAbrechnungsmodule.Instance.AbrechnungsartenListe.AbrechnungsHelper.Rebuild();

            var result = new ResultDetails {KostenträgerId = GBAbrechnungsmodule.Instance.KostenträgerID
                                             , SummeOhneUmsatzsteuer = GBAbrechnungsmodule.Instance.Gesamtsumme};

            //Übernahmegebühren
            GBAbrechnungsmodule.Instance.AnsatzKonfigurationen.ÜbernahmegebührenAutomatik = AnsatzKonfigurationen.Automatik.Kostenordnung;
            result.SummeÜbernahmeOhneUmsatzsteuer = GBAbrechnungsmodule.Instance.Gesamtsumme;

            GBAbrechnungsmodule.Instance.UstAbrechnung_ = UstAbrechnung.neu;
            GBAbrechnungsmodule.Instance.AbrechnungsartenListe.AbrechnungsHelper.Rebuild();
            result.SummeÜbernahmeMitUmsatzsteuer = GBAbrechnungsmodule.Instance.Gesamtsumme;

            // As a result, SummeMitUmsatzsteuer below is read with Ust neu and both automatic
            // modes off.
            GBAbrechnungsmodule.Instance.AnsatzKonfigurationen.ÜbernahmegebührenAutomatik = AnsatzKonfigurationen.Automatik.Nein;

            //Summe mit UST ohne Ergänzungssätze
            result.SummeMitUmsatzsteuer = GBAbrechnungsmodule.Instance.Gesamtsumme;

            //Unterlagen
            GBAbrechnungsmodule.Instance.AnsatzKonfigurationen.UnterlagenAutomatik = AnsatzKonfigurationen.Automatik.Kostenordnung;
            // This value is read with Ust neu still active and only Unterlagen automatic. The
            // following Rebuild switches to no Ust for the net counterpart.
            result.SummeUnterlagenMitUmsatzsteuer = GBAbrechnungsmodule.Instance.Gesamtsumme;

            GBAbrechnungsmodule.Instance.UstAbrechnung_ = UstAbrechnung.keine;
            GBAbrechnungsmodule.Instance.AbrechnungsartenListe.AbrechnungsHelper.Rebuild();
            result.SummeUnterlagenOhneUmsatzsteuer = GBAbrechnungsmodule.Instance.Gesamtsumme;

            return result;
        }
    }
    
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ResultDetails
    {
        /// <summary>
        /// Read-only mirror of KostenträgerId. Browsable(false) on the id hides it in property
        /// grids, so only this property is shown there.
        /// </summary>
        public int Kostenträger { get { return KostenträgerId; } }
        [Browsable(false)]
        public int KostenträgerId { get; set; }

        public decimal SummeMitUmsatzsteuer { get; set; }
        public decimal SummeOhneUmsatzsteuer { get; set; }

        public decimal SummeÜbernahmeMitUmsatzsteuer { get; set; }
        public decimal SummeÜbernahmeOhneUmsatzsteuer { get; set; }

        public decimal SummeUnterlagenMitUmsatzsteuer { get; set; }
        public decimal SummeUnterlagenOhneUmsatzsteuer { get; set; }

        public override bool Equals(object obj)
        {
            // Compares only the six totals and ignores KostenträgerId. Any object of another type
            // falls back to reference equality.
            if (obj is ResultDetails)
            {
                var details = (ResultDetails) obj;
                return SummeMitUmsatzsteuer == details.SummeMitUmsatzsteuer
                    && SummeOhneUmsatzsteuer == details.SummeOhneUmsatzsteuer

                    && SummeÜbernahmeMitUmsatzsteuer == details.SummeÜbernahmeMitUmsatzsteuer
                    && SummeÜbernahmeOhneUmsatzsteuer == details.SummeÜbernahmeOhneUmsatzsteuer

                    && SummeUnterlagenMitUmsatzsteuer == details.SummeUnterlagenMitUmsatzsteuer
                    && SummeUnterlagenOhneUmsatzsteuer == details.SummeUnterlagenOhneUmsatzsteuer;
            }
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // The hash comes from the base object and not from the totals that Equals compares.
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
