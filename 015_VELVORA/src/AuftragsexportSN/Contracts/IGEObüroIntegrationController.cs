/*
 * Declares checking for, and adding, the export's entry among GEObüro's external programs.
 */
namespace VELVORA.AuftragsexportSN.Contracts
{
    interface IGEObüroIntegrationController
    {
        void AddToExterneProgramme();
        bool IsIntegrated();
    }
}
