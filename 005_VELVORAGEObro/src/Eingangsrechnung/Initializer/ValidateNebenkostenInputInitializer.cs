/*
 * Stops a grid row from being committed when its EingangsRechnungPosition reports an error. The
 * text returned by Validate becomes the row's error text, and the row counts as valid only when
 * that text is null or empty.
 */
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace VELVORA.GEObüro.Eingangsrechnung.Initializer
{
    class ValidateNebenkostenInputInitializer
    {
        public ValidateNebenkostenInputInitializer(GridView view)
        {
            view.ValidateRow += this.GridView1_ValidateRow;
        }

        private void GridView1_ValidateRow(object sender, ValidateRowEventArgs e)
        {
            var row = (Data.EingangsRechnungPosition)e.Row;
            e.ErrorText = row.Validate();
            e.Valid = string.IsNullOrEmpty( e.ErrorText );
        }
    }
}
