/*
 * Time-range policy: the process type, Status, Verknüpfung and Zeitbereich columns are editable.
 * Rows may always be deleted, and adding is always allowed.
 */
using System.Linq;
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Suche.Policies
{
    public class ZeitbereichPolicy : IPolicy
    {
        private readonly string[] columnsNames = new string[] { "#Vorgangsart#Full", "Status", "Verknüpfung", "Zeitbereich" };

        public bool IsEditable(object value, string name, bool isNewRow)
        {
            // Only the column name matters. The row value and the new-row flag are ignored.
            return this.columnsNames.Contains(name);
        }

        public bool IsDeletable(object value)
        {
            return true;
        }

        public bool AllowAdd()
        {
            return true;
        }
    }
}
