/*
 * Checks for and adds this program's entry among external programs, in the database or in one of
 * two registry variants.
 */
namespace VELVORA.AuftragsexportSNExport.Contracts
{
    public interface IAuftragsexportSNExternesProgrammService
    {
        bool ExistAuftragsexportSNEintragInDatabase();
        void AddAuftragsexportSNItemToExterneProgrammeInDatabase();
        void AddAuftragsexportSNItemToExterneProgrammeInRegistry2026();
        void AddAuftragsexportSNItemToExterneProgrammeInRegistry2025();
    }
}
