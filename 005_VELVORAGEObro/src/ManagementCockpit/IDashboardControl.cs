/*
 * Loads a dashboard control from an XML string and saves it back as a string.
 */
namespace VELVORA.GEObüro.ManagementCockpit
{
    internal interface IDashboardControl
    {
        void Load(string xml);

        string Save();
    }
}
