/*
 * Binds a grid column to a hosted BaseComboBox. Cells are drawn through the base, with an optional
 * colour or icon swatch from the combo's painter, and values pass through the combo's Text. When
 * ValueMember differs from DisplayMember, GetColumnValueAtRow turns stored values into display
 * values by reflecting over the combo items, and SetColumnValueAtRow turns them back. For
 * reference combos the column also tracks the mouse: entering a cell sets a hand cursor, MouseDown
 * records the row, and MouseUp raises ComboboxTypFormOpening and then Selected. Grid handlers move
 * in SetDataGridInColumn and are removed in ReleaseHostedControl and Dispose.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using VELVORA.Core.Forms.Controls;

namespace VELVORA.Core.Forms.Components
{
    public class DataGridComboBoxColumn : CustomDataGridColumnStyle
    {
        [TypeConverter(typeof(VELVORA.Core.ComponentModel.GenericEnumConverter))]
        public enum Druckausgabe
        {
            [Description("VorTab")]
            VorTab,
            [Description("HinterTab")]
            HinterTab,
            [Description("Alles")]
            Alles,
            /// <summary>
            /// This is an alias with the same value as Alles, so both names compare equal.
            /// </summary>
            kompletterWert = Alles
        }
        /// <summary>
        /// Set by the Control setter when ValueMember and DisplayMember differ. It gates both
        /// directions of the value translation.
        /// </summary>
        protected bool TranslationEnabled;
        public Druckausgabe HinterenTeilDrucken;

        public event CancelEventHandler ComboboxTypFormOpening;

        public event SelectEventHandler Selected;

        // dirty hotfix for DataGrid.MouseDown being called multiple times when dbl-clicking
        private DateTime t = DateTime.MinValue;

        /// <summary>
        /// Holds the grid row under the mouse at the last MouseDown inside this column, or -1.
        /// MouseUp opens the referenced record only when this is not -1.
        /// </summary>
        protected int clickedDownRow = -1;

        protected DataGridComboBoxColumn()
            : base()
        {
        }

        public DataGridComboBoxColumn(BaseComboBox comboBox)
        : base(comboBox)
        {
        }

        public override Control Control
        {
            set
            {
                // Handlers are taken off the previous combo before the new one is hooked, so a
                // replaced combo stops raising into this column.
                if (Control != null)
                {
                    Control.DoubleClick -= OnDoubleClick;
                    ((ComboBox)Control).SelectedIndexChanged -= new EventHandler(edit_TextChanged);
                }

                ComboBox cmbBox = ((ComboBox)value);

                base.Control = cmbBox;
                value.TextChanged -= new EventHandler(edit_TextChanged);
                cmbBox.SelectedIndexChanged += new EventHandler(edit_TextChanged);
                cmbBox.DoubleClick += OnDoubleClick;

                // The column width is copied once from the combo's width at the moment it is
                // assigned.
                this.Width = cmbBox.Width;

                // für einfache Comobboxen ohne Übersetzung
                TranslationEnabled = cmbBox.ValueMember != cmbBox.DisplayMember;
            }
        }

        private void OnDoubleClick(object sender, EventArgs e)
        {
            BaseComboBox cmbBox = (BaseComboBox)sender;

            object id = cmbBox.SelectedValue;
            // Only an int SelectedValue on a combo that allows double-click opening goes on. The
            // parent must be a CustomDataGrid whose current item is a DataRowView.
            if (id is int && cmbBox.AllowDoubleClickOpen)
            {
                CustomDataGrid dataGrid = Control.Parent as CustomDataGrid;
                // An uncommitted new row is ended before Selected is raised. If EndCurrentEdit
                // throws, the exception is swallowed and the edit is cancelled, which discards
                // that new row.
                if (((DataRowView)dataGrid.CurrencyManager.Current).IsNew)
                {
                    try
                    {
                        dataGrid.CurrencyManager.EndCurrentEdit();
                    }
                    catch
                    {
                        dataGrid.CurrencyManager.CancelCurrentEdit();
                    }
                }

                // Here the id is passed as a string. OnOpenComboboxTypForm passes it as an int.
                OnSelected(new SelectEventArgs(cmbBox.Typ, id.ToString()));
            }
        }

        private void OnSelected(SelectEventArgs e)
        {
            if (Selected is not null)
            {
                Selected(this, e);
            }
        }

        protected override void Edit(CurrencyManager source,
            int rowNum,
            Rectangle bounds,
            bool readOnly,
            string instantText,
            bool visible)
        {
            // Mindestbreite
            if (bounds.Width < 80) bounds.Width = 80;

            // automatisches Suchen beim Navigieren mit Pfeiltasten deaktivieren
            if (inNavigateMode)
            {
                // Only a GEObüroComboBox has SearchText; other combos go into editing unchanged.
                if (edit is VELVORA.Core.Forms.Controls.GEObüroComboBox combo)
                {
                    combo.SearchText = string.Empty;
                }
            }

            // Worked example: a cell 50 pixels wide gets an 80 pixel editor that reaches past its
            // right edge.
            base.Edit(source, rowNum, bounds, readOnly, instantText, visible);
        }

        protected override void SetControlValue(object o)
        {
            // A null value leaves whatever text the combo already shows.
            if (o != null)
            {
                BaseComboBox cmbBox = edit as BaseComboBox;
                string newValue = o.ToString();

                // Neuer Wert aus Grid weitergeben an ComboBox
                cmbBox.Text = newValue;
            }
        }

        protected override System.Object GetControlValue()
        {
            // Text is returned as is. With translation on, SetColumnValueAtRow maps it back to the
            // value member before storing.
            ComboBox cmbBox = (ComboBox)edit;
            // Neuen Wert der ComboBox an Grid weitergeben
            return cmbBox.Text;
        }

        protected override int GetMinimumHeight()
        {
            if (ReadOnly)
                return base.GetMinimumHeight();
            // An editable column needs room for the combo. With a font height of 13 this gives 20
            // pixels; a read-only column keeps the base height.
            return FontHeight + 7;
        }

        protected override int GetPreferredHeight(Graphics g, Object value)
        {
            if (ReadOnly)
                return base.GetPreferredHeight(g, value);
            return GetMinimumHeight();
        }

        protected override void SetDataGridInColumn(DataGrid value)
        {
            // The old grid is known only as the parent of the control. Handlers are moved only
            // when the grid actually changes, so repeated calls with the same grid do not
            // subscribe twice.
            if (Control.Parent != value)
            {

                // die Events vom bisherigen Grid entfernen
                CustomDataGrid customDataGrid = Control.Parent as CustomDataGrid;
                if (customDataGrid is not null)
                {
                    deinstallEventHandlers(customDataGrid);
                }

                // die Events am neuen Grid registrieren
                if (value is not null)
                {
                    // The new grid must be a CustomDataGrid for this cast.
                    installEventHandlers((CustomDataGrid)value);
                }

                base.SetDataGridInColumn(value);
            }
        }

        protected override void ReleaseHostedControl()
        {
            // die Events vom Grid entfernen
            CustomDataGrid customDataGrid = DataGridTableStyle.DataGrid as CustomDataGrid;
            if (customDataGrid is not null)
            {
                deinstallEventHandlers(customDataGrid);
            }

            base.ReleaseHostedControl();
        }

        /// <summary>
        /// These four subscriptions must stay matched one for one by deinstallEventHandlers, or the
        /// grid keeps calling a released column.
        /// </summary>
        private void installEventHandlers(CustomDataGrid grid)
        {
            grid.MouseEnterCell += grid_MouseEnterCell;
            grid.MouseLeaveCell += grid_MouseLeaveCell;
            grid.MouseUp += grid_MouseUp;
            grid.MouseDown += grid_MouseDown;
        }

        private void deinstallEventHandlers(CustomDataGrid grid)
        {
            grid.MouseEnterCell -= grid_MouseEnterCell;
            grid.MouseLeaveCell -= grid_MouseLeaveCell;
            grid.MouseUp -= grid_MouseUp;
            grid.MouseDown -= grid_MouseDown;
        }

        /// <summary>
        /// True while the mouse is over a data row of this column that is read-only or may be
        /// edited (OnBeforeEdit) and the combo is a reference. MouseDown and MouseUp act only while
        /// it is set.
        /// </summary>
        private bool incolumn;
        private void grid_MouseEnterCell(CustomDataGrid sender, CustomDataGrid.GridMouseEventArgs args)
        {
            // am eigenen Style im DataGrid vorbeifahren
            if (DataGridTableStyle.GridColumnStyles.IndexOf(this) == args.hti.Column && args.hti.Row >= 0)
            {
                // The visual row is mapped to a table row, and a row at or beyond Count, such as
                // the blank new-row line, is ignored.
                int row = sender.GetTableRowNumber(args.hti.Row);
                // check if control is inside grid bound
                if (row < sender.CurrencyManager.Count)
                {
                    // nur dann Textcursor
                    if (ReadOnly || OnBeforeEdit(sender.CurrencyManager.List[row]))
                    {
                        GEObüroComboBox cbox = Control as GEObüroComboBox;
                        if (cbox is not null && cbox.IsReferenz())
                        {
                            incolumn = true;
                            sender.Parent.Cursor = Cursors.Hand;
                        }
                    }
                }
            }
        }

        private void grid_MouseLeaveCell(CustomDataGrid sender, CustomDataGrid.GridMouseEventArgs args)
        {
            // raus aus der eigenen Spalte?
            if (DataGridTableStyle.GridColumnStyles.IndexOf(this) == args.hti.Column)
            {
                // Leaving any row of this column clears the flag and restores the cursor on the
                // grid's parent.
                incolumn = false;
                // Normalen Cursor
                sender.Parent.Cursor = Cursors.Default;
            }
        }

        protected virtual void grid_MouseUp(object sender, MouseEventArgs e)
        {
            if (incolumn && e.Button == MouseButtons.Left)
            {
                // The value comes from the grid's current row, not from the row under the mouse.
                // The current item must be a DataRowView.
                DataRowView dataRow = ((CustomDataGrid)sender).CurrencyManager.Current as DataRowView;
                object wert = dataRow[this.MappingName];

                // On a sum row only an int value may open the referenced record; anything else
                // stops here.
                if (IsSumRow(dataRow.Row) && !(wert is int))
                {
                    return;
                }
                // Only if it is enabled
                // and the first click was also in the line.
                if (clickedDownRow > -1)
                {
                    // Opens only when the mouse also went down inside this column, so a press that
                    // starts elsewhere and ends here is ignored.
                    OnOpenComboboxTypForm(wert);
                }
            }
        }
        /// <summary>
        /// Raises the selection of the referenced record unless the opening is cancelled.
        /// </summary>
        protected virtual void OnOpenComboboxTypForm(object id)
        {
            // Null means nobody subscribed, which counts as not cancelled.
            CancelEventArgs cancelEventArgs = null;
            if (((BaseComboBox)edit).AllowDoubleClickOpen)
            {
                if (ComboboxTypFormOpening is not null)
                {
                    cancelEventArgs = new CancelEventArgs(false);
                    ComboboxTypFormOpening(this, cancelEventArgs);
                }

                if (cancelEventArgs is null || !cancelEventArgs.Cancel)
                {
                    // Only non-negative int ids raise Selected. For example, -1 or DBNull raise
                    // nothing even when opening is not cancelled.
                    if (id is int && (int)id > -1)
                    {
                        OnSelected(new SelectEventArgs(((BaseComboBox)edit).Typ, (int)id));
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (edit.Parent is not null))
            {
                // When the column is disposed, the grid that parents the editor must stop calling
                // its handlers.
                CustomDataGrid g = (CustomDataGrid)edit.Parent;

                deinstallEventHandlers(g);
            }

            base.Dispose(disposing);
        }

        protected override void Paint(Graphics g,
        Rectangle bounds,
        CurrencyManager source,
        int rowNum,
        Brush backBrush,
        Brush foreBrush,
        bool alignToRight)
        {
            // The cast gives null for a combo that is not a PainterComboBox, and then drawColor
            // stays false.
            PainterComboBox combo = Control as PainterComboBox;

            bool drawColor = false;
            if (combo is ColorComboBox)
            {
                drawColor = ((ColorComboBox)combo).ShowColor;
            }
            if (combo is ImageCombobox)
            {
                drawColor |= ((ImageCombobox)combo).ShowIcons;
            }

            // The margin reserves room for the swatch, on the left normally and on the right when
            // alignToRight is set, before the base draws the text.
            if (drawColor)
            {
                if (alignToRight)
                {
                    xMarginLeft = 0;
                    xMarginRight = combo.Painter.GetMarginWidth();
                }
                else
                {
                    xMarginLeft = combo.Painter.GetMarginWidth();
                    xMarginRight = 0;
                }
            }

            base.Paint(g, bounds, source, rowNum, backBrush, foreBrush, alignToRight);

            if (drawColor)
            {
                object value = base.GetColumnValueAtRow(source, rowNum);
                // The int value is first used as an index into Displaytable. When that gives no
                // colour item, Items is searched for an item whose Wert equals the value.
                if (value is int idx)
                {
                    ColorComboBox.ColorComboItem color = combo.Displaytable[idx] as ColorComboBox.ColorComboItem;
                    if (color is null)
                    {
                        // Falls das Control weniger Items als andere Comboboxen enthält (bei ColorComboboxOFF nicht der Fall)
                        foreach (BaseComboBox.ComboItem item in combo.Items)
                        {
                            if (item is ColorComboBox.ColorComboItem && item.Wert.Equals(value))
                            {
                                color = (ColorComboBox.ColorComboItem)item;
                                break;
                            }
                        }
                    }
                    if (color is not null)
                    {
                        combo.initItem(color);

                        ColorComboBox.ColorPainter painter = combo.Painter as ColorComboBox.ColorPainter;

                        // An undefined colour takes the background colour: the last painted back
                        // colour when a SolidBrush was used, otherwise the window colour.
                        if (!color.IsDefined)
                        {
                            if (backBrush is SolidBrush)
                            {
                                painter.Color = lastPaintedBackColor;
                            }
                            else
                            {
                                painter.Color = SystemColors.Window;
                            }
                        }
                        else
                        {
                            painter.Color = Color.FromArgb(color.ArgbFarbe);
                        }

                        if (color is ImageCombobox.ImageComboItem)
                        {
                            ((ImageCombobox.ImagePainter)painter).ImageIndex = ((ImageCombobox.ImageComboItem)color).ImageIndex;
                        }

                        // The swatch is moved down by yMargin before the painter draws it into the
                        // cell bounds.
                        bounds.Offset(0, yMargin);
                        combo.Painter.Draw(g, bounds, alignToRight);
                    }
                }
            }
        }

        /// <summary>
        /// Worked example: with ValueMember Id and DisplayMember Name, a stored 3 returns the Name
        /// of the item whose Id equals 3. Object.Equals needs matching types, so a long 3 does not
        /// match an int Id. When no item matches, an empty string is shown.
        /// </summary>
        protected override object GetColumnValueAtRow(CurrencyManager source, int rowNum)
        {
            // Tabellenwert
            object o = base.GetColumnValueAtRow(source, rowNum);

            // Für einfache Comobboxen ohne Übersetzung
            if (!TranslationEnabled)
            {
                return o;
            }

            // Wert der ValueMemberSpalte in DisplayMemberSpalte übersetzen (falls vorhanden)
            BaseComboBox cbox = Control as BaseComboBox;
            if (cbox is null || cbox.DisplayMember == cbox.ValueMember)
            {
                return o;
            }
            foreach (object item in cbox.Items)
            {
                if (Object.Equals(item.GetType().GetProperty(cbox.ValueMember).GetValue(item, null), o))
                {
                    return item.GetType().GetProperty(cbox.DisplayMember).GetValue(item, null);
                }
            }
            return String.Empty;
        }

        protected override void SetColumnValueAtRow(CurrencyManager source, int rowNum, object value)
        {
            if (TranslationEnabled)
            {
                // alten Wert aus der DisplayMemberSpalte wieder in die ValueMemberSpalte der Tabelle überschreiben (falls vorhanden)
                BaseComboBox cbox = Control as BaseComboBox;
                if (cbox is not null && cbox.DisplayMember != cbox.ValueMember)
                {
                    // Each item's display property is compared to the edited value, and the first
                    // match supplies the value to store. With no match, the value goes to the
                    // table unchanged.
                    foreach (object item in cbox.Items)
                    {
                        if (Object.Equals(item.GetType().GetProperty(cbox.DisplayMember).GetValue(item, null), value))
                        {
                            value = item.GetType().GetProperty(cbox.ValueMember).GetValue(item, null);
                            break;
                        }
                    }
                }
            }
            base.SetColumnValueAtRow(source, rowNum, value);
        }

        // dirty hotfix for DataGrid.MouseDown being called multiple times when dbl-clicking
        protected virtual void grid_MouseDown(object sender, MouseEventArgs e)
        {
            // Lets store the Row number where the first click take place.
            CustomDataGrid customDataGrid = Control.Parent as CustomDataGrid;
            // The row comes from the grid's Hti hit test and counts only while the mouse is inside
            // this column, so a press elsewhere resets clickedDownRow to -1.
            if (customDataGrid is not null && customDataGrid.Hti is not null && incolumn)
            {
                clickedDownRow = customDataGrid.Hti.Row;
            }
            else
            {
                clickedDownRow = -1;
            }

            // On a grid with AllowDrop, a second MouseDown within the system double-click time
            // calls grid_MouseUp directly and clears t. For example, with 500 ms, presses at 0 and
            // 200 ms open once, and a press at 400 ms starts a new pair.
            if (customDataGrid is not null && customDataGrid.AllowDrop)
            {
                // this was called just a few milliseconds ago - invoke MouseUp here
                if (t.AddMilliseconds(SystemInformation.DoubleClickTime) > DateTime.Now && t != DateTime.MinValue)
                {
                    t = DateTime.MinValue;
                    grid_MouseUp(sender, e);
                }
                else
                    t = DateTime.Now;
            }
        }

    }

}
