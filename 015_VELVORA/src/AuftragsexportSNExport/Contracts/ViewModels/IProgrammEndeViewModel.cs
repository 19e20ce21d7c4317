/*
 * Prepares the final wizard page.
 */
namespace VELVORA.AuftragsexportSNExport.Contracts.ViewModels
{
    internal interface IProgrammEndeViewModel
    {
        void InitProgrammEnde();
    }
}
