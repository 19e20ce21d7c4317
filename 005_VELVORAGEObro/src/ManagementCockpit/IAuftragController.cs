/*
 * Drives an order figures view. Load takes the order ids as one string, ReloadData and OnLoaded
 * are further entry points, and Loaded is an event for subscribers. The other members hold
 * invoice, hour and extra-cost figures, chart date bounds and data sources.
 */
using System;

namespace VELVORA.GEObüro.ManagementCockpit
{
    public interface IAuftragController
    {
        void Load(string auftragsIds);

        void OnLoaded();

        void ReloadData();

        decimal AbgerechneteNebenkostenBetrag { get; set; }

        bool AbschnitteZusammenfassen { get; set; }

        DateTime DetailChartMaxValue { get; set; }

        DateTime DetailChartMinValue { get; set; }

        object NebenkostenDataSource { get; }

        decimal RechnungOffenBetrag { get; set; }

        int RechnungsAnzahl { get; set; }

        decimal RechnungsBetrag { get; set; }

        float StundenAnzahl { get; set; }

        object StundenDataSource { get; }

        decimal StundenSatz { get; set; }

        event EventHandler Loaded;
    }
}
