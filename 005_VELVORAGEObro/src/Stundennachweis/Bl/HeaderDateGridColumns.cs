/*
 * Reads a date column's day of month from its FieldName, e.g. "15" gives 15.
 */
using DevExpress.XtraGrid.Columns;
using System;

namespace VELVORA.GEObüro.Stundennachweis.Bl
{
    public class HeaderDateGridColumns
    {
        public static int GetDayOfMonth(GridColumn gridColumn)
        {
            return Convert.ToInt32(gridColumn.FieldName);
        }
    }
}
