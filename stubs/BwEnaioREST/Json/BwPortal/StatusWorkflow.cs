// Stand-in for the workflow states of a surveying application in the enaio archive of the service portal.
namespace VELVORA.GEObüro.BwEnaioREST.Json.BwPortal
{
    public enum StatusWorkflow
    {
        Beschluss,
        storniert,
    }
}
