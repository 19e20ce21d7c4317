/*
 * Gives the employee variant of the base user-data control its own additional-data parameter
 * repository. The repository is built from the connector passed to InitRepositories, so that
 * method must be called before any data is loaded.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Data;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBMitarbeiterUserdaten
        : GBUserdaten
    {
        private ZusätzlicheDatenParameterRepository repository;

        public GBMitarbeiterUserdaten()
            : base("MitarbeiterUserdaten", "Mitarbeiter")
        {
        }


        public void InitRepositories(IDbConnector dbConnector)
        {
            repository = new ZusätzlicheDatenParameterRepository(dbConnector, "GBMitarbeiterUserdaten", "_#Mitarbeiter");
            // The field keeps the same repository instance that the base control receives.
            SetUserdatenRepository(repository);
        }
    }
}
