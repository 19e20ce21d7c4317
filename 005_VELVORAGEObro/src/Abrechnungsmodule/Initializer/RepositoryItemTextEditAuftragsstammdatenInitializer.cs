/*
 * Adds a two-item context menu to a DevExpress text editor that moves one column of a GBauftrag
 * row between the database and a control. The constructor stores the row ID, connector and column
 * name, then wires each menu item to a setter or getter delegate. The grid-column overload builds
 * those delegates around the focused row of the column's view. "Load" runs a scalar SELECT and
 * hands the value to the setter. "Save" reads the getter and runs a parameterized UPDATE.
 */
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using VELVORA.Core;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.ML;
using System;
using System.Text.RegularExpressions;

namespace VELVORA.GEObüro.Abrechnungsmodule.Initializer
{
    public class RepositoryItemTextEditAuftragsstammdatenInitializer
    {
        /// <summary>
        /// Row key written as a literal number into the WHERE clause of both statements.
        /// </summary>
        private readonly int auftragsId;
        private readonly IDbConnector connector;
        /// <summary>
        /// Column name spliced into SQL text; it is checked on each menu click, not here, so a bad
        /// name throws only when a menu item is used.
        /// </summary>
        private readonly string fieldName;

        /// <summary>
        /// Grid overload: both delegates act on the focused row of the column's view, so the target
        /// row changes with focus.
        /// </summary>
        public RepositoryItemTextEditAuftragsstammdatenInitializer(RepositoryItemTextEdit edit, GridColumn column, IDbConnector connector, int auftragsId, string fieldName)
            : this(edit, connector, auftragsId, fieldName,
                value => SetValueToColumn(column, value),
                () => GetValueFromColumn(column))
        {
        }

        /// <summary>
        /// The editor is closed before setting, so its old text is posted first and does not
        /// overwrite the new value.
        /// </summary>
        private static void SetValueToColumn(GridColumn column, object value)
        {
            column.View.CloseEditor();
            column.View.SetFocusedRowCellValue(column, value);
        }

        /// <summary>
        /// Closing the editor first posts any pending edit, so the value returned is what the user
        /// typed rather than the previously stored cell value.
        /// </summary>
        private static object GetValueFromColumn(GridColumn column)
        {
            column.View.CloseEditor();
            return column.View.GetFocusedRowCellValue(column);
        }

        public RepositoryItemTextEditAuftragsstammdatenInitializer(RepositoryItemTextEdit edit, IDbConnector connector, int auftragsId, string fieldName, Action<object> setControlValue, Func<object> getControlValue)
        {
            this.auftragsId = auftragsId;
            this.connector = connector;
            this.fieldName = fieldName;

            // Menu captions come from ml.ml_string by number, with the German text as fallback.
            var x = new System.Windows.Forms.ContextMenu(new System.Windows.Forms.MenuItem[] {
                new System.Windows.Forms.MenuItem(ml.ml_string(2126 /*aus Auftragsstammdaten aktualisieren*/, "aus Auftragsstammdaten aktualisieren"), (sender, args) => LoadFromArtikelstamm(setControlValue)),
                new System.Windows.Forms.MenuItem(ml.ml_string(2127 /*in Auftragsstammdaten speichern*/, "in Auftragsstammdaten speichern"), (sender, args) => SaveToArtikelstamm(getControlValue))
            });
            edit.ContextMenu = x;
        }

        private void LoadFromArtikelstamm(Action<object> setControlValue)
        {
            var value = GetValueFromAuftrag();
            setControlValue(value);
        }

        private void SaveToArtikelstamm(Func<object> getControlValue)
        {
            var value = getControlValue();
            UpdateValueInAuftrag(value);
        }

        private string GetCheckedFieldName()
        {
            // Only letters, digits and underscore pass, e.g. "Bemerkung" is accepted while "a b"
            // or "x.y" throws InvalidOperationException.
            if (fieldName == null || !Regex.IsMatch(fieldName, @"^\w+$"))
            {
                throw new InvalidOperationException("Ungültiger Feldname: " + fieldName);
            }
            return fieldName;
        }

        private object GetValueFromAuftrag()
        {
            string sql = $"SELECT {GetCheckedFieldName()} FROM GBauftrag WHERE ID={auftragsId}";
            object value = connector.CreateCommand(sql).ExecuteScalar();
            // A NULL column arrives as DBNull and is passed to the setter as plain null.
            if (value == DBNull.Value)
            {
                return null;
            }
            return value;
        }

        private void UpdateValueInAuftrag(object value)
        {
            // The value goes through the positional ? parameter, so only the checked column name
            // and the numeric ID are in the SQL text.
            string sql = $"UPDATE GBAuftrag SET {GetCheckedFieldName()} = ? WHERE ID={auftragsId}";
            var cmd = connector.CreateCommand(sql);
            cmd.Parameters.Add(connector.CreateParameter(value));
            cmd.ExecuteNonQuery();
        }
    }
}
