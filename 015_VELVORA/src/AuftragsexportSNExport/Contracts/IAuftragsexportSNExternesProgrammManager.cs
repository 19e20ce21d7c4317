/*
 * Declares checking for the export's external-program entry in the database and adding it there or
 * in the registry.
 */
namespace VELVORA.AuftragsexportSNExport.Contracts
{
    public interface IAuftragsexportSNExternesProgrammManager
    {
        bool ExistAuftragsexportSNEintragInDatabase();
        void AddAuftragsexportSNItemToExterneProgrammeInDatabase();
        void AddAuftragsexportSNItemToExterneProgrammeInRegistry();
    }
}
