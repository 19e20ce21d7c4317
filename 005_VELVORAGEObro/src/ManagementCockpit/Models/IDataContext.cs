/*
 * Takes select strings and returns a processed select, fills a DataTable or returns a single
 * value.
 */
using System.Data;

namespace VELVORA.GEObüro.ManagementCockpit.Models
{
    public interface IDataContext
    {
        string GetSelect(string select);

        void Fill(DataTable table, string select);

        object GetValue(string select);
    }
}
