/*
 * Holds one data context and five permission flags, all fixed at construction. It offers no
 * built-in dashboards. GetManagementDescriptions creates nineteen descriptions on each call, and
 * every one of them shares the same data context.
 */
using System.Collections.Generic;
using VELVORA.GEObüro.ManagementCockpit.Models;

namespace VELVORA.GEObüro.ManagementCockpit
{
    /// <summary>
    /// What the dashboard views offer: the figures that the dashboards can show as data sources,
    /// and which changes the user may make. The program ships no built-in dashboards; the user's
    /// own dashboards come from the database.
    /// </summary>
    public class ManagementCockpitScope : IScope
    {
        private readonly IDataContext dataContext;

        /// <summary>
        /// The flags are only stored here. The shown factory passes true for custom, new and edit,
        /// and false for file and data source editing.
        /// </summary>
        public ManagementCockpitScope(IDataContext dataContext, bool allowCustomDashboards, bool allowNewDashboard, bool allowEditDashboard, bool allowFile, bool allowEditDataSource)
        {
            this.dataContext = dataContext;
            AllowCustomDashboards = allowCustomDashboards;
            AllowNewDashboard = allowNewDashboard;
            AllowEditDashboard = allowEditDashboard;
            AllowFile = allowFile;
            AllowEditDataSource = allowEditDataSource;
        }

        public bool AllowCustomDashboards { get; }

        public bool AllowNewDashboard { get; }

        public bool AllowEditDashboard { get; }

        public bool AllowFile { get; }

        public bool AllowEditDataSource { get; }

        public IEnumerable<IDashboard> GetDashboards()
        {
            // An empty array rather than null lets callers enumerate the result without a null
            // check.
            return new IDashboard[0];
        }

        public IEnumerable<IManagementDescription> GetManagementDescriptions()
        {
            // Fresh instances are built on every call. All of them read through the one context,
            // which the shown factory builds as a FirmaContext bound to the main window's company.
            return new IManagementDescription[]
            {
                new Abrechnungspotentiale(dataContext),
                new AdressAktivitäten(dataContext),
                new AuftragsAktivitäten(dataContext),
                new Auftragseingang(dataContext),
                new Einsatzplanung(dataContext),
                new FehlendeTagebücher(dataContext),
                new Forderungen(dataContext),
                new ForderungsVerlust(dataContext),
                new GeplanteVorgänge(dataContext),
                new Gewinnverteilung(dataContext),
                new GewinnverteilungNachAuftragsart(dataContext),
                new MitarbeiterHeute(dataContext),
                new Mitarbeiterauslastung(dataContext),
                new Umsätze(dataContext),
                new Umsatz(dataContext),
                new UmsatzJeAuftraggeber(dataContext),
                new UmsatzJeKunde(dataContext),
                new Umsatzverluste(dataContext),
                new ÜberschritteneVorgänge(dataContext),
            };
        }
    }
}
