/*
 * Gives the address-type columns of the master and detail grids an order taken from the address
 * type repository instead of their raw values. The repository is loaded once the column
 * initializer has loaded. Once the columns have been adjusted, the four type columns are switched
 * to custom sorting. The two CustomColumnSort handlers then map each cell value to a sort value
 * from the repository and compare those.
 */
using System;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using VELVORA.GEObüro.AuftragAdresse.Dal;

namespace VELVORA.GEObüro.AuftragAdresse.Behaviors;

public class GridViewSortAdresstypenSpalten
{
    private DAL.AdresstypenRepository adresstypenRepository;
    private AuftragAdresseControl auftragAdresseControl;

    public GridViewSortAdresstypenSpalten(DAL.AdresstypenRepository adresstypenRepository, AuftragAdresseControl control)
    {
        this.adresstypenRepository = adresstypenRepository;
        this.auftragAdresseControl = control;

        control.GridView.CustomColumnSort += GridView_CustomColumnSort_Adresstyp;
        control.GridDetailsView.CustomColumnSort += GridDetailsView_CustomColumnSort_Adresstyp;

        control.AutoGridColumnManager.AfterAdjustColumns += AutoGridColumnManager_AfterAdjustColumns;

        control.AutoGridColumnInitializer.AfterLoad += AutoGridColumnInitializer_AfterLoad;
    }

    private void AutoGridColumnInitializer_AfterLoad(object sender, EventArgs e)
    {
        adresstypenRepository.Load();
    }

    private void AutoGridColumnManager_AfterAdjustColumns(object sender, EventArgs e)
    {
        // Runs after column adjustment because Columns[name] must already hold these columns. A
        // column missing here would make the indexer return null.
        ActivateCustomSortForColumn(auftragAdresseControl.GridDetailsView, "#Adresstyp");
        ActivateCustomSortForColumn(auftragAdresseControl.GridView, "Adresstypen");
        ActivateCustomSortForColumn(auftragAdresseControl.GridView, "GeerbteAdresstypen");
        ActivateCustomSortForColumn(auftragAdresseControl.GridView, "GesamteAdresstypen");
    }

    private void ActivateCustomSortForColumn(DevExpress.XtraGrid.Views.Grid.GridView gridView, string columnName)
    {
        gridView.Columns[columnName].SortMode = ColumnSortMode.Custom;
    }

    private void GridDetailsView_CustomColumnSort_Adresstyp(object sender, CustomColumnSortEventArgs e)
    {
        if (e.Column.FieldName != "#Adresstyp")
        {
            return;
        }

        // The detail column holds a single type id. A value that is not an int is passed as -1.
        int valueX = adresstypenRepository.GetSortValueFrom(e.Value1 as int? ?? -1);
        int valueY = adresstypenRepository.GetSortValueFrom(e.Value2 as int? ?? -1);
        e.Result = valueX.CompareTo(valueY);
        // Handled is only set when the sort values differ. On equal values, such as both types
        // mapping to the same sort value, the grid falls back to its own comparison.
        e.Handled = e.Result != 0;
    }

    private void GridView_CustomColumnSort_Adresstyp(object sender, CustomColumnSortEventArgs e)
    {
        // Only columns that MasterAuftragAdresseRepository counts as address-type columns are
        // sorted here. The rest keep the default sort.
        if (!MasterAuftragAdresseRepository.IsAdresstypenSpalte(e.Column.FieldName))
        {
            return;
        }

        // Master columns hold a text of types. Convert.ToString turns a null cell into an empty
        // string before the lookup.
        int valueX = adresstypenRepository.GetSortValueFrom(Convert.ToString(e.Value1));
        int valueY = adresstypenRepository.GetSortValueFrom(Convert.ToString(e.Value2));
        e.Result = valueX.CompareTo(valueY);
        e.Handled = e.Result != 0;
    }
}
