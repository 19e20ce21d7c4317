/*
 * Describes a named management data source with its SQL texts, an Execute string and a Load
 * method.
 */
namespace VELVORA.GEObüro.ManagementCockpit.Models
{
    public interface IManagementDescription
    {
        string Name { get; }

        string SqlSource { get; }

        string Sql { get; }

        string Execute { get; }

        void Load();
    }
}
