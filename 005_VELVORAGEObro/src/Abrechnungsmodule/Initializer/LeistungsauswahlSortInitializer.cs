/*
 * Sorts the module column with a custom rule. Two services that both have a ModulKurzname starting
 * with the same two characters are ordered by ModulKurzname, descending. Every other pair is
 * ordered by DisplayName, ascending. Other columns keep the default sort, because the handler
 * returns without setting Handled.
 */
using System.Collections.Generic;

using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Abrechnungsmodule.Initializer;

public class LeistungsauswahlSortInitializer
{
    public LeistungsauswahlSortInitializer(GridView gridViewLeistungen, GridColumn modulColumn)
    {
        gridViewLeistungen.CustomColumnSort += (sender, e) =>
        {
            if (e.Column != modulColumn)
            {
                return;
            }

            var leistung1 = (ILeistung)e.RowObject1;
            var leistung2 = (ILeistung)e.RowObject2;
            // The operands are swapped for the descending case. For example, with "XY2" and "XY1"
            // the call is Compare("XY1","XY2") < 0, so "XY2" sorts first. && short-circuits, so
            // IsSameLand runs only when both names are non-null.
            e.Result = IsKostenordnung(leistung1) && IsKostenordnung(leistung2) && IsSameLand(leistung1, leistung2) ? Comparer<string>.Default.Compare(leistung2.ModulKurzname, leistung1.ModulKurzname) : Comparer<string>.Default.Compare(leistung1.DisplayName, leistung2.DisplayName);
            e.Handled = true;
        };
    }

    private bool IsSameLand(ILeistung leistung1, ILeistung leistung2)
    {
        return IsSameCharacter(leistung1, leistung2, 0)
            && IsSameCharacter(leistung1, leistung2, 1);
    }

    private bool IsSameCharacter(ILeistung leistung1, ILeistung leistung2, int index)
    {
        // Both names must have at least two characters; a shorter one throws
        // IndexOutOfRangeException.
        return leistung1.ModulKurzname[index] == leistung2.ModulKurzname[index];
    }

    private bool IsKostenordnung(ILeistung leistung1)
    {
        return leistung1.ModulKurzname != null;
    }
}
