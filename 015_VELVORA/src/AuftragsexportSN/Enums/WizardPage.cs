/*
 * Lists the wizard steps in order; PageController moves between them by adding or subtracting one
 * from these values.
 */
namespace VELVORA.AuftragsexportSN.Enums
{
    public enum WizardPage
    {
        None = 0,
        Start = 1,
        GEObüroIntegration = 2,
        GEObüroFehlendeDaten = 3,
        Ansätze = 4,
        PortalSnExport = 5,
        ProgrammEnde = 6,
    }
}
