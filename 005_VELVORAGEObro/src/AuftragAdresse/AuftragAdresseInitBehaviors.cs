/*
 * Attaches grid behaviors to an AuftragAdresseControl at construction: change handling, a
 * details-tab display rule, column filtering, row dragging, and expanding detail views on row
 * click, with the last gated by CanExpand.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Forms.Initializer;
using VELVORA.GEObüro.AuftragAdresse.Behaviors;

namespace VELVORA.GEObüro.AuftragAdresse
{
    public class AuftragAdresseInitBehaviors
    {
        private GridView gridView;
        
        public AuftragAdresseInitBehaviors(AuftragAdresseControl control, GridViewSortAdresstypenSpalten _)
        {
            new AuftragAdresseChangeBehavior(control.GridView);
            new AuftragAdresseShowOnlyDetailsTabBehavior(control.GridView);
            new GridControlExpandDetailViewsOnRowClickInitializer(control.GridControl, CanExpand);
            new GridColumnFilterAdresstypen(control.GridView);
            // Dragging moves the underlying DataRow of each DataRowView and supplies a
            // string-typed payload entry 'GBAuftragAdresse' alongside it.
            new GridControlDragInitializer<System.Data.DataRow>(control.GridView, DragDropEffects.Move, rowValue => ((DataRowView)rowValue).Row, false, () => 
                new[] { new KeyValuePair<Type, object>(typeof(string), "GBAuftragAdresse") });
            gridView = control.GridView;
        }
        
        private bool CanExpand(int rowHandle, string columnName)
        {
            // Expansion is allowed only for a click on 'Bemerkungen' or a null column name, and
            // only when the row's Adresstypen string contains a space; e.g. 'A B' expands, while
            // 'A' or a DBNull value does not.
            if (columnName != "Bemerkungen" && !IsLeavingRow(columnName)) return false;
                
            DataRowView row = gridView.GetRow(rowHandle) as DataRowView;
            if (row is null) return false;
            if (row["Adresstypen"] is not string adresstypen) return false;
            return adresstypen.Count(c => c is ' ') > 0;
        }

        private bool IsLeavingRow(string columnName)
        {
            return columnName is null;
        }
    }
}
