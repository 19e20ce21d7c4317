using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Models;
using VELVORA.GEObüro.Contracts.Data;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.Abrechnungsmodule.Controller
{
    /// <summary>
    /// The services offered for selection in the billing modules: the visible, licensed articles
    /// of all modules. Empty until the first Load; each later Load reads them again.
    /// </summary>
    public class LeistungsAuswahlController
    {
        private readonly IDbConnector connector;
        private LeistungsRepository repository;

        public LeistungsAuswahlController(IDbConnector connector)
        {
            this.connector = connector;
        }

        public IEnumerable<ILeistung> Leistungen => repository?.GetLeistungen() ?? Enumerable.Empty<ILeistung>();

        public void Load()
        {
            // The repository loads when it is created.
            if (repository == null)
                repository = new LeistungsRepository(connector);
            else
                repository.Load();
        }
    }
}
