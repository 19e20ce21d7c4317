/*
 * Integrates the program into external programs and reports whether integration exists.
 */
namespace VELVORA.AuftragsexportSNExport.Contracts.Controllers
{
    internal interface IGEObüroIntegrationController
    {
        void AddToExterneProgramme(bool isGeobüroOlderThan2026);
        bool IsDatabaseIntegration();
        bool IsIntegrated();
    }
}
