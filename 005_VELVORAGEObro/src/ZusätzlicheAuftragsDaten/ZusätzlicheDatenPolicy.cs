/*
 * Decides which cells of the extra-data definition grid may be edited; adding and deleting are
 * always allowed. Name, Datentyp and IsNullable are editable only on rows added in this session
 * and not loaded from the database, and Länge also needs the varchar type. Standardwert needs an
 * added row with a chosen type, or a row whose name matches FocusedRowName, which the view model
 * sets.
 */
using System;
using System.Data;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.ZusätzlicheAuftragsDaten.Dal;

namespace VELVORA.GEObüro.ZusätzlicheAuftragsDaten
{
    public class ZusätzlicheDatenPolicy : IPolicy
    {        
        private DatentypConverter datentypConverter = new DatentypConverter();
        public string FocusedRowName { get; set; }

        public ZusätzlicheDatenPolicy() {  }

        public bool AllowAdd()
        {
            return true;
        }

        public bool IsDeletable(object value)
        {
            return true;
        }

        public bool IsEditable(object value, string name, bool isNewRow)
        {
            // A null value is the grid's new row before it has a DataRowView; only the three
            // definition fields may be filled.
            if (value == null) { return IsNewEmptyRowEditable(name); }
            var drv = (DataRowView)value; 
            ZusätzlicheDatenItem item = CreateItem(drv);
            return IsEditable(name, isNewRow, drv, item);
        }

        private bool IsEditable(string name, bool isNewRow, DataRowView drv, ZusätzlicheDatenItem item)
        {
            // Either the Added row state, excluding rows flagged IsFromDB, or the caller's
            // isNewRow flag marks the row as added.
            bool isAddedRow = IsAddedRow(drv, item) || isNewRow;
            switch (name)
            {
                case "Name":
                case "Datentyp":
                case "IsNullable": return isAddedRow;
                case "Länge": return isAddedRow && IsDatentypBegrenzterText(item);
                case "Standardwert": return (isAddedRow && IsDatentypGewählt(item)) || IsStandardwertEditingAllowed(item,name);
                default: return false;
            }
        }

        private bool IsDatentypGewählt(ZusätzlicheDatenItem item)
        {
            return !string.IsNullOrEmpty(item.Datentyp);
        }


        private bool IsDatentypBegrenzterText(ZusätzlicheDatenItem item)
        {
            return DatentypConverter.IsVarchar(item.Datentyp);
        }

        private bool IsNewEmptyRowEditable(string name)
        {
            return (name == "Name"
                 || name == "Datentyp"
                 || name == "IsNullable");
        }

        private bool IsAddedRow(DataRowView drv, ZusätzlicheDatenItem item)
        {
            return drv.Row.RowState == DataRowState.Added && !item.IsFromDB;
        }

        private ZusätzlicheDatenItem CreateItem(DataRowView drv)
        {
            return new ZusätzlicheDatenItem(drv.Row, datentypConverter);
        }

        private bool IsStandardwertEditingAllowed(ZusätzlicheDatenItem item, string name)
        {
            if (string.IsNullOrEmpty(FocusedRowName)) { return false; }
            // Spaces become underscores before the exact, case-sensitive compare, e.g. " Mein Feld
            // " matches the name Mein_Feld.
            string focusedName = FocusedRowName.Trim().Replace(" ", "_");

            return item.Name == focusedName;
        }
    }
}
