/*
 * Holds figures for a set of orders given as an id string, such as invoice count and amount, open
 * amount, hours, billed side costs and hourly rate, plus the date range for a detail chart. Load
 * fetches them through three helpers built on one IDbConnector, sends a PropertyChanged
 * notification for each value that changed, loads the hours and side-cost sources, and raises
 * Loaded at the end. ReloadData repeats Load with the last ids. AbschnitteZusammenfassen passes
 * its flag to all three helpers and reloads.
 */
using System;
using System.ComponentModel;
using VELVORA.Core.Components;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Data;

namespace VELVORA.GEObüro.ManagementCockpit.Models.Auftrag
{
    public class AuftragController : INotifyPropertyChanged, IAuftragController
    {
        public float StundenAnzahl
        {
            get { return stundenAnzahl; }
            set
            {
                // Like the other setters, this one notifies listeners only when the value actually
                // changes.
                if (stundenAnzahl != value)
                {
                    stundenAnzahl = value;
                    PropertyChanged.Raise(() => StundenAnzahl);
                }
            }
        }

        public object StundenDataSource
        {
            get
            {
                return stunden.DataSource;
            }
        }

        private float stundenAnzahl;

        public object NebenkostenDataSource
        {
            get { return nebenkosten.DataSource; }
        }

        public decimal RechnungOffenBetrag
        {
            get { return rechnungOffenBetrag; }
            set
            {
                if (rechnungOffenBetrag != value)
                {
                    rechnungOffenBetrag = value;
                    PropertyChanged.Raise(() => RechnungOffenBetrag);
                }
            }
        }

        public decimal AbgerechneteNebenkostenBetrag
        {
            get { return abgerechneteNebenkostenBetrag; }
            set
            {
                if (abgerechneteNebenkostenBetrag != value)
                {
                    abgerechneteNebenkostenBetrag = value;
                    PropertyChanged.Raise(() => AbgerechneteNebenkostenBetrag);
                }
            }
        }

        public decimal RechnungsBetrag
        {
            get { return rechnungsBetrag; }
            set
            {
                if (rechnungsBetrag != value)
                {
                    rechnungsBetrag = value;
                    PropertyChanged.Raise(() => RechnungsBetrag);
                }
            }
        }

        public decimal StundenSatz
        {
            get { return stundenSatz; }
            set
            {
                if (stundenSatz != value)
                {
                    stundenSatz = value;
                    PropertyChanged.Raise(() => StundenSatz);
                }
            }
        }


        private decimal rechnungOffenBetrag;
        private decimal abgerechneteNebenkostenBetrag;
        private readonly Nebenkosten nebenkosten;
        private readonly Stunden stunden;
        private decimal stundenSatz;
        private decimal rechnungsBetrag;
        private int rechnungsAnzahl;
        private DateTime detailChartMinValue;
        private DateTime detailChartMaxValue;

        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler Loaded;

        /// <summary>
        /// The ids last passed to Load; ReloadData uses them, and before any Load call it sends
        /// "-1".
        /// </summary>
        private string currentAuftragIds = "-1";
        private readonly EinzelWerte einzelWerte;
        private bool abschnitteZusammenfassen;

        public bool AbschnitteZusammenfassen
        {
            get { return abschnitteZusammenfassen; }
            set
            {
                if (abschnitteZusammenfassen != value)
                {
                    // The flag is handed to all three helpers before the reload, so the reloaded
                    // figures use the new setting.
                    stunden.AbschnitteZusammenfassen = value;
                    nebenkosten.AbschnitteZusammenfassen = value;
                    einzelWerte.AbschnitteZusammenfassen = value;

                    abschnitteZusammenfassen = value;
                    PropertyChanged.Raise(() => AbschnitteZusammenfassen);
                    ReloadData();
                }
            }
        }

        public AuftragController(IDbConnector dbConnector)
        {
            this.einzelWerte = new EinzelWerte(dbConnector);
            this.stunden = new Stunden(dbConnector);
            this.nebenkosten = new Nebenkosten(dbConnector);
        }

        public void Load(string auftragsIds)
        {
            currentAuftragIds = auftragsIds;
            RechnungsAnzahl = einzelWerte.GetRechnungsAnzahlBy(auftragsIds);
            // The invoice amount is net or gross depending on the ControllingRechnungssumme
            // setting.
            RechnungsBetrag = GEObüroMain.GBEinstellungen.ControllingRechnungssumme == Parameter.GEObüroEinstellungen.ControllingRechnungssummeTyp.Netto ? einzelWerte.GetRechnungsBetragBy(auftragsIds) : einzelWerte.GetBruttoRechnungsBetragBy(auftragsIds);
            RechnungOffenBetrag = einzelWerte.GetRechnungOffenBetragBy(auftragsIds);
            StundenAnzahl = einzelWerte.GetStundenAnzahlBy(auftragsIds);
            AbgerechneteNebenkostenBetrag = einzelWerte.GetAbgerechneteNebenkostenBetragBy(auftragsIds);
            // Must come after the invoice amount, side costs and hours above, because
            // GetStundenSatz reads those properties.
            StundenSatz = GetStundenSatz();

            this.stunden.Load(auftragsIds);
            this.nebenkosten.Load(auftragsIds);

            // When all hours fall within less than one day, the chart range is widened by a day on
            // each side; with minimum equal to maximum the axis then spans two days instead of
            // none.
            bool isSingleDayDataRange = (stunden.MaxmimumDate - stunden.MinimumDate) < TimeSpan.FromDays(1);
            DetailChartMinValue = stunden.MinimumDate.AddDays(isSingleDayDataRange ? -1 : 0);
            DetailChartMaxValue = stunden.MaxmimumDate.AddDays(isSingleDayDataRange ? 1 : 0);
            // Loaded fires only after every figure and chart bound has been set.
            OnLoaded();
        }

        public void ReloadData()
        {
                // Reloads with the stored ids, so it uses "-1" if Load has not yet been called.
                Load(currentAuftragIds);
        }

        private decimal GetStundenSatz()
        {
            // Rate is invoice amount minus billed side costs, divided by hours and rounded to two
            // places: 1000 minus 100 over 8 hours gives 112.50, and zero hours gives 0 instead of
            // a division by zero.
            return this.StundenAnzahl == 0 ? decimal.Zero : Math.Round((this.RechnungsBetrag - this.AbgerechneteNebenkostenBetrag) / (decimal)this.StundenAnzahl, 2);
        }

        public virtual void OnLoaded()
        {
            if (Loaded != null)
            {
                Loaded(this, EventArgs.Empty);
            }
        }

        public DateTime DetailChartMinValue
        {
            get { return detailChartMinValue; }
            set
            {
                if (detailChartMinValue != value)
                {
                    detailChartMinValue = value;
                    PropertyChanged.Raise(() => DetailChartMinValue);
                }
            }
        }

        public DateTime DetailChartMaxValue
        {
            get { return detailChartMaxValue; }
            set
            {
                if (detailChartMaxValue != value)
                {
                    detailChartMaxValue = value;
                    PropertyChanged.Raise(() => DetailChartMaxValue);
                }
            }
        }

        public int RechnungsAnzahl
        {
            get { return rechnungsAnzahl; }
            set
            {
                if (rechnungsAnzahl != value)
                {
                    rechnungsAnzahl = value;
                    PropertyChanged.Raise(() => RechnungsAnzahl);
                }
            }
        }
    }
}
