/*
 * Turns DataTable columns into WinForms editing controls and their display names, working from
 * column naming conventions and data types. Both methods skip "ID", "Passwort" and names starting
 * with "_". Both also parse the same prefix rules: "#Table#Label" refers to a lookup table and
 * carries a label, while "X#Label" carries only a label. CreateColumnControl picks a control by
 * data type, binds it to the original column name, and names it after the parsed label.
 */
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Editors
{
    class GBEditorFactory
    {
        /// <summary>
        /// Returns null for skipped columns; otherwise returns the label with underscores turned
        /// into spaces. For example, "#GBKonto#Konto_Nr" gives "Konto Nr", and "#GBKonto" gives
        /// "GBKonto".
        /// </summary>
        public string GetControlName(DataColumn col)
        {
            string colName = col.ColumnName;

            if (colName == "ID")
                return null;

            if (colName.StartsWith("_") || colName == "Passwort")
            {
                return null;
            }
            if (colName.StartsWith("#"))
            {
                string tableName = colName.Substring(1);
                colName = tableName;

                // The search covers the text after the leading "#", so pos is relative to the
                // stripped name, and both Substring calls use that same string.
                int pos = colName.IndexOf('#');
                if (pos >= 0)
                {
                    tableName = tableName.Substring(0, pos);
                    colName = colName.Substring(pos + 1);
                }
            }
            else
            {
                // Without a leading "#", only the text after the first "#" is kept, so
                // "a#Bemerkung" becomes "Bemerkung".
                int pos = colName.IndexOf('#');
                if (pos >= 0)
                    colName = colName.Substring(pos + 1);
            }
            colName = colName.Replace('_', ' ');
            return colName;
        }

        /// <summary>
        /// Unlike GetControlName, this keeps underscores in the control name, so
        /// "#GBKonto#Konto_Nr" gives a combo box named "Konto_Nr" for table "GBKonto".
        /// </summary>
        public Control CreateColumnControl(DataColumn col, bool readOnly, System.EventHandler comboclick)
        {
            string colName = col.ColumnName;

            if (colName == "ID")
                return null;
            if (colName.StartsWith("_") || colName == "Passwort")
            {
                return null;
            }

            Control c = null;
            if (colName.StartsWith("#"))
            {
                string tableName = colName.Substring(1);
                colName = tableName;

                int pos = colName.IndexOf('#');
                if (pos >= 0)
                {
                    tableName = tableName.Substring(0, pos);                    
                    colName = colName.Substring(pos + 1);
                }

                // The combo box is built from the parsed table name but bound to the full original
                // column name, because that name is the real DataTable column.
                c = GBComboBox.CreateComboBox(tableName);
                c.DataBindings.Add(new Binding("SelectedValue", col.Table, col.ColumnName));
                // The caller-supplied handler is attached to double-clicks on lookup combo boxes
                // only.
                c.DoubleClick += new System.EventHandler(comboclick);
            }
            else
            {
                int pos = colName.IndexOf('#');
                if (pos >= 0)
                    colName = colName.Substring(pos + 1);

                // Dispatches on the full type name, so, for example, int and decimal columns fall
                // through to the default branch.
                string typeName = col.DataType.ToString();
                switch (typeName)
                {
                    case "System.DateTime":
                        // Columns named Abfahrt or Rückkehr, or containing lowercase "zeit", get a
                        // time box in both read-only and editable modes. Other dates get a
                        // short-date text box when read-only and a date picker otherwise.
                        if (col.ColumnName == "Abfahrt" || col.ColumnName == "Rückkehr" || col.ColumnName.IndexOf("zeit") >= 0)
                            c = new GBTimeTextBox();
                        else if (readOnly)
                            c = new GBTextBox { Format = "d" };
                        else
                            c = new GBDateTimePicker();

                        c.DataBindings.Add(new Binding("Text", col.Table, col.ColumnName));
                        break;
                        
                    case "System.Boolean":
                        GBCheckBox _c = new GBCheckBox();
                        // A nullable column gets a three-state box that starts indeterminate, so a
                        // null value is not shown as unchecked.
                        _c.ThreeState = col.AllowDBNull;
                        if (_c.ThreeState)
                            _c.CheckState = CheckState.Indeterminate;
                        _c.DataBindings.Add("Checked", col.Table, col.ColumnName);
                        _c.Text = "";
                        c = _c;
                        break;

                    case "System.Double":
                        c = new GBDoubleTextBox();
                        c.DataBindings.Add(new Binding("Text", col.Table, col.ColumnName));
                        break;

                    case "System.Single":
                        c = new GBFloatTextBox();
                        c.DataBindings.Add(new Binding("Text", col.Table, col.ColumnName));
                        break;

                    case "System.Guid":
                        c = new GBGuidTextBox();
                        c.DataBindings.Add(new Binding("Value", col.Table, col.ColumnName));
                        break;

                    case "System.Byte[]":
                        c = new CustomPictureBox();
                        c.DataBindings.Add(new Binding("Value", col.Table, col.ColumnName));
                        break;

                    default:
                        // A column named Farbe (as in a Bauprojekt) is bound as an ARGB integer
                        // through a colour button.
                        if (col.ColumnName.Equals("Farbe"))
                        {
                            c = new ColorButton();
                            c.DataBindings.Add(new Binding("Argb", col.Table, col.ColumnName));
                        }
                        else
                        {
                            // Only a limit above 256 gives a multi-line box, so unlimited columns,
                            // which have a MaxLength of -1, get a single-line box.
                            if (col.MaxLength > 256)
                                c = new GBMultiLineTextBox(typeName);
                            else
                                c = new GBTextBox(typeName, col.MaxLength);
                            c.DataBindings.Add(new Binding("Text", col.Table, col.ColumnName));
                        }

                        // Only columns in the default branch are disabled when they are unique;
                        // unique columns of the other types remain editable.
                        if (col.Unique)
                            c.Enabled = false;                           

                        break;
                }
            }
            // Every branch that is reached assigns c, so the parsed label always becomes the
            // control name.
            c.Name = colName;
            return c;
        }
    }
}
