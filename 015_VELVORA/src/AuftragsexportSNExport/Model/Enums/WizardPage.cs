/*
 * None comes first, so an unset WizardPage value is None.
 */
namespace VELVORA.AuftragsexportSNExport.Model.Enums
{
    public enum WizardPage { None, Start, GEObüroIntegration, GEObüroFehlendeDaten, Ansätze, PortalSnExport, ProgrammEnde }
}
