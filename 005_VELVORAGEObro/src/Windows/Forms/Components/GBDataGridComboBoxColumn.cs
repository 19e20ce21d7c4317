/*
 * Maps the stored values of a grid column, such as int or Guid ids, to display text through a
 * GEObüroComboBox and maps edited text back to values. A read first tries the combo's items, then
 * returns NullText for null or DBNull, then the combo's value-to-text lookup; a lookup miss loads
 * a batch of missing ids before retrying. Items that implement IRowComboItem return text built
 * from the whole row. Writes and control updates convert text back with Text2Value. Opening the
 * combo type form is filtered by click timing and row, so the user setting decides whether a
 * single or a double click opens it.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms.Components {
    public class GBDataGridComboBoxColumn : DataGridComboBoxColumn {
        /// <summary>
        /// The combo is built from a type key by GBComboBox.CreateComboBox; a result that is not a
        /// GEObüroComboBox makes the cast throw.
        /// </summary>
        public GBDataGridComboBoxColumn(string typ) :
            this((GEObüroComboBox)GBComboBox.CreateComboBox(typ)) { }


        /// <summary>
        /// Holds the time of the previous OnOpenComboboxTypForm call; oldRow keeps that call's row,
        /// and together they decide whether two calls count as one double click.
        /// </summary>
        DateTime t=DateTime.MinValue;


        // Verwendet, um DoppelKlick-Eingabe zu vermeiden

        int oldRow=-1;

        public GBDataGridComboBoxColumn(GEObüroComboBox cbo) : base(cbo) {
            this.TranslationEnabled=false;
        }

        /// <summary>
        /// After base painting, an ItemTextColorComboBox cell with an int value takes its item's
        /// brush as text colour, found first among the combo items and then in Displaytable; other
        /// values keep the default brush.
        /// </summary>
        protected override void OnBeforePaint(object row, ref Brush backBrush, ref Brush foreBrush, ref object val) {
            base.OnBeforePaint(row, ref backBrush, ref foreBrush, ref val);
            // Handelt es sich um einen ItemTextColorComboBox, die Textfarbe entsprechend verändern
            if (Control is ItemTextColorComboBox cbo) {
                if (row is DataRowView curRow) {
                    object v = curRow[MappingName];
                    if (v is int) {
                        ItemTextColorComboBox.TextColorComboItem foreColorItem = null;
                        foreColorItem = cbo.GetItem(v) as ItemTextColorComboBox.TextColorComboItem; // Bei int zunächst den Wert
                        if (foreColorItem == null) {
                            foreColorItem = cbo.Displaytable[v] as ItemTextColorComboBox.TextColorComboItem; // dann im DisplayTable suchen
                        }
                        if (foreColorItem != null) {
                            foreBrush = cbo.getItemBrush(foreColorItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// With DoubleClickTime at 500 ms and the double-click setting on, a second call 300 ms
        /// after the first on the same row opens the form, while a lone call does not. With the
        /// setting off, a first call opens the form, because t starts at MinValue, and a repeat
        /// within 500 ms on the same row is swallowed.
        /// </summary>
        protected override void OnOpenComboboxTypForm(object id) {
            TimeSpan elapsedSinceLastCall = DateTime.Now - t;
            // Both fields are updated before the checks, so every call becomes the reference for
            // the next one, whether or not it opened the form.
            t = DateTime.Now;
            bool sameRow = (oldRow == clickedDownRow);
            oldRow = clickedDownRow;
            if (GEObüroMain.GBEinstellungen.ÖffnenMitDoppelklick) {
                if (elapsedSinceLastCall.TotalMilliseconds < SystemInformation.DoubleClickTime && sameRow) {
                    base.OnOpenComboboxTypForm(id);
                }
            } else if (elapsedSinceLastCall.TotalMilliseconds > SystemInformation.DoubleClickTime || !sameRow) {
                base.OnOpenComboboxTypForm(id);
            }
        }

        protected object GetBaseColumnValueAtRow(CurrencyManager source, int rowNum) {
            return base.GetColumnValueAtRow(source,rowNum);
        }

        protected override object GetColumnValueAtRow(CurrencyManager source, int rowNum) {
            object v = GetBaseColumnValueAtRow(source, rowNum);
            GEObüroComboBox cbo = edit as GEObüroComboBox;
            BaseComboBox.ComboItem item = cbo.GetItem(v);
            IRowComboItem ri = item as IRowComboItem;
            if (item != null) {
                if (ri != null) {
                    // The row object from the list is passed in, so the item can build text that
                    // depends on other fields of the same row.
                    return ri.GetDisplayName(source.List[rowNum]);
                } else {
                    return item.Name;
                }
            }
            if (v == null || v == DBNull.Value) {
                return NullText;
            }
            object o = cbo.Value2Text(v);
            if (o == null) { // Eintrag noch nicht in der Liste
                // One miss loads entries for the following rows as well; if the value is still
                // unknown afterwards, o stays null.
                refreshDisplayList(source, rowNum);
                o=cbo.Value2Text(v);
            }
            ri = cbo.Displaytable[v] as IRowComboItem;
            if (ri != null) {
                return ri.GetDisplayName(source.List[rowNum]);
            } else {
                return o;
            }
        }

        /// <summary>
        /// Collects distinct int or Guid values from rowNum to the end that Displaytable lacks,
        /// stopping at 100, and merges them in one call. For example, with 150 unknown ids from row
        /// 10 on, only the first 100 found are merged; later rows trigger another batch when they
        /// are read.
        /// </summary>
        private void refreshDisplayList(CurrencyManager source, int rowNum) {
            GEObüroComboBox cbo = (edit as GEObüroComboBox);
            SortedList list = new SortedList();
            for (int i = rowNum; i < source.Count; i++) {
                object o = GetBaseColumnValueAtRow(source, i);
                if (o is int || o is Guid) {
                    if (!cbo.Displaytable.ContainsKey(o) && !list.ContainsKey(o)) {
                        list.Add(o, null);
                        if (list.Count == 100) {
                            break;
                        }
                    }
                }
            }
            cbo.MergeDisplayTable(list);
        }

        protected override void SetColumnValueAtRow(CurrencyManager source, int rowNum, object value) {
            GEObüroComboBox cbo = (edit as GEObüroComboBox);
            // The cell stores the value that Text2Value finds for the text, not the text itself.
            base.SetColumnValueAtRow(source, rowNum, cbo.Text2Value(value));
        }

        protected override void SetControlValue(object o) {
            GEObüroComboBox cbo = (edit as GEObüroComboBox);
            // The argument is display text, as GetColumnValueAtRow returns it, so it is mapped
            // back to a value before the selection is set.
            cbo.SelectedValue = cbo.Text2Value(o);
        }

        public override string GetCellToolTipText(Point pt, int row) {
            CustomDataGrid grid = DataGridTableStyle.DataGrid as CustomDataGrid;
            if(grid!=null && grid.CurrencyManager.Count>row && Control is IToolTipData) {
                // The row's text is loaded into the edit control so the tooltip describes that
                // row; this changes the control's current selection as a side effect.
                SetControlValue(GetColumnValueAtRow(grid.CurrencyManager, row));
                return ((IToolTipData)Control).GetToolTipText(pt);
            }
            return base.GetCellToolTipText(pt,row);
        }
    }
}
