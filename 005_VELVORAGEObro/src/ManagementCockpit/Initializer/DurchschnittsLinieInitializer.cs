/*
 * When the IAuftragController reports Loaded, averages a DataTable column over rows whose Typ
 * equals the given value and puts the result on the second constant line of the Y axis.
 */
using System.Data;
using DevExpress.XtraCharts;

namespace VELVORA.GEObüro.ManagementCockpit.Initializer;

#region

using System;

#endregion

internal class DurchschnittsLinieInitializer
{
    public DurchschnittsLinieInitializer(IAuftragController controller, XYDiagram diagram, DataTable table, string typ,
        string columnName)
    {
        controller.Loaded += (_, _) => { SetDurchschnitt(diagram, table, typ, columnName); };
    }

    private void SetDurchschnitt(XYDiagram diagram, DataTable table, string typ, string column)
    {
        var durchschnitt = table.Compute($"AVG({column})", $"Typ = '{typ}'");
        // AVG yields DBNull when no row matches, which becomes 0; rows of that Typ holding 10 and
        // 20 give 15.
        diagram.AxisY.ConstantLines[1].AxisValue = durchschnitt is DBNull ? 0 : durchschnitt;
    }
}
