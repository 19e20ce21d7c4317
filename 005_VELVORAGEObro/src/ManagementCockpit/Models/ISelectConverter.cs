/*
 * Maps one select string to another select string.
 */
namespace VELVORA.GEObüro.ManagementCockpit.Models
{
    public interface ISelectConverter
    {
        string GetSelect(string select);
    }
}
