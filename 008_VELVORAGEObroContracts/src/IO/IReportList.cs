using System.Data;

namespace VELVORA.GEObüro.Contracts.IO
{
    /// <summary>
    /// Saves a table as a list report file, optionally opening it.
    /// </summary>
    public interface IReportList
    {
        void Create(DataTable table, string fileName, bool open);
    }
}
