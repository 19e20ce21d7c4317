using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms.Components;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Opening the GEOgraf project of a row (column "#GEOgrafProjekt", a GBGEOgrafProjekt) opens
    /// the project itself: its path (Pfad) is handed to the program the file or folder belongs to,
    /// instead of the column's own form.
    /// </summary>
    public class GEOgrafProjektColumnCommand
    {
        public GEOgrafProjektColumnCommand(GBDataGridComboBoxColumn column)
        {
            column.ComboboxTypFormOpening += Column_ComboboxTypFormOpening;
        }

        private void Column_ComboboxTypFormOpening(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            GBDataGridComboBoxColumn column = (GBDataGridComboBoxColumn)sender;
            GBGrid grid = (GBGrid)column.DataGridTableStyle.DataGrid;

            if (grid.CurrencyManager.Current is DataRowView row && row[column.MappingName] is int projektId)
            {
                string pfad = GBDB.Instance.ExecuteScalar<string>("SELECT Pfad FROM GBGEOgrafProjekt WHERE ID = ?", projektId);
                if (File.Exists(pfad) || Directory.Exists(pfad))
                {
                    Process.Start(pfad);
                }
                else
                {
                    GBControl.ShowErrorMessage(grid, string.Format(ml.ml_string(2061, "Das Verzeichnis '{0}' existiert nicht."), pfad));
                }
            }
        }
    }
}
