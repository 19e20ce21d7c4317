using System.Data;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Prepares a table just filled from the database for editing: new rows count their identity
    /// keys down from -1, so they never meet a stored key before the database assigns the real one.
    /// </summary>
    public class DataTableInitializer
    {
        private readonly DataTable table;

        public DataTableInitializer(DataTable table)
        {
            this.table = table;
        }

        public void Init()
        {
            foreach (DataColumn column in table.Columns)
            {
                if (column.AutoIncrement)
                {
                    column.AutoIncrementSeed = -1;
                    column.AutoIncrementStep = -1;
                }
            }
        }
    }
}
