using System;
using System.Data;

namespace VELVORA.GEObüro.Contracts.IO
{
    /// <summary>
    /// Writes the payroll export of the staff month list: the whole list of a period, or the
    /// overtime of one staff line.
    /// </summary>
    public interface ILohnExport
    {
        void DoExport(DataTable liste, DateTime start, DateTime bis);

        void ExportPersonalzeile(DataRow dr, DateTime datum, ILohnart lohnart);
    }
}
