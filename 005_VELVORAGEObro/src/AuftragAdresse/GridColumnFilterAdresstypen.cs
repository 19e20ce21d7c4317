using System;
using System.Linq;
using DevExpress.XtraGrid.Views.Grid;

namespace VELVORA.GEObüro.AuftragAdresse
{
    /// <summary>
    /// The address-type columns hold several types in one text, separated by spaces ("A X Y").
    /// Their filter list offers each single type once instead of every combination; choosing a
    /// type keeps the rows whose text contains it.
    /// </summary>
    public class GridColumnFilterAdresstypen
    {
        private static readonly string[] adresstypenSpalten = { "Adresstypen", "GeerbteAdresstypen", "GesamteAdresstypen" };

        public GridColumnFilterAdresstypen(GridView gridView)
        {
            gridView.ShowFilterPopupListBox += GridView_ShowFilterPopupListBox;
        }

        private void GridView_ShowFilterPopupListBox(object sender, FilterPopupListBoxEventArgs e)
        {
            var fieldName = e.Column.FieldName;
            if (!adresstypenSpalten.Contains(fieldName)) return;

            // The entries are the distinct texts of the column, e.g. "A X" and "X Y" give A, X, Y.
            var adresstypen = e.ComboBox.Items.Cast<object>()
                .Select(item => item is FilterItem filterItem ? filterItem.Text : item?.ToString())
                .Where(text => !string.IsNullOrWhiteSpace(text))
                .SelectMany(text => text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                .Distinct()
                .OrderBy(typ => typ)
                .ToList();

            e.ComboBox.Items.Clear();
            foreach (var typ in adresstypen)
            {
                e.ComboBox.Items.Add(new FilterItem(typ, $"Contains([{fieldName}], '{typ.Replace("'", "''")}')"));
            }
        }
    }
}
