/*
 * A DataGrid column style that hosts one Windows Forms control as its in-place editor. Edit moves
 * the control over the cell and loads the value through GetText and SetControlValue. Commit writes
 * GetControlValue back, and Abort restores the saved oldValue. The column paints cells itself: the
 * value becomes text, read-only cells get ROBrush or SumBrush, and BeforePaint and PaintCellText
 * subscribers may change brushes, value and text. Word-wrapping text boxes make the row taller.
 * The flags inNavigateMode, aktiviert and showRect record whether the user has started typing, and
 * edit_TextChanged tells the grid when that first happens.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using VELVORA.Core.Forms.Controls;
using System.Windows.Forms;
using System.Data;
using System.Reflection;
using DevExpress.XtraEditors;
using MultiLang;
using NLog;
using VELVORA.Core.Contracts;

namespace VELVORA.Core.Forms.Components
{
    /// <summary>
    /// Summary-Beschreibung für CustomDataGridColumnStyle.
    /// </summary>
    public class CustomDataGridColumnStyle : DataGridColumnStyle
    {
        /// <summary>
        /// Ein Event, das vor dem Zeichnen des Zelltextes auftritt und den Text ändern kann
        /// </summary>
        public event EventHandler<CellArgs> PaintCellText;
        /// <summary>
        /// Subscribers set Cancel to make a row non-editable; OnBeforeEdit returns that flag, and
        /// Edit then shows only a frame instead of the editor.
        /// </summary>
        public event DataGridBeforeEditEventHandler BeforeEdit;
        /// <summary>
        /// Raised from Paint for non-highlighted solid backgrounds; subscribers may replace the
        /// back brush, the fore brush and the painted value.
        /// </summary>
        public event DataGridBeforePaintEventHandler BeforePaint;
        /// <summary>
        /// Raised only after SetColumnValueAtRow succeeded in Commit, or by callers through the
        /// OnAfterCommit overloads.
        /// </summary>
        public event DataGridAfterCommitEventHandler AfterCommit;

        /// <summary>
        /// Argumente für PaintCellText; der Text kann vor dem Zeichnen geändert werden
        /// </summary>
        public class CellArgs : EventArgs
        {
            /// <summary>
            /// Der eigentliche in der Zelle angezeigte Text
            /// </summary>
            public string Text;
            /// <summary>
            /// Liefert die Datensatzzeile read-only
            /// </summary>
            public readonly object Row;

            /// <summary>
            /// Konstruktor
            /// </summary>
            /// <param name="row">Die Zeile, auf die das Event folgt</param>
            /// <param name="text">Der aktuelle Text der Zelle</param>
            public CellArgs(object row, string text)
            {
                Row = row;
                Text = text;
            }
        }

        /// <summary>
        /// Shared by all instances; DebugOut and the trace calls in Edit and HideEditBox write
        /// through it.
        /// </summary>
        private static global::NLog.Logger Logger = global::NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// das Control, das zur Datenbearbeitung benutzt wird
        /// </summary>
        protected System.Windows.Forms.Control edit;
        /// <summary>
        /// Formatstring
        /// </summary>
        protected string format; 
        /// <summary>
        /// Formatierungsinfos
        /// </summary>
        protected IFormatProvider formatInfo; 
        /// <summary>
        /// zur Sicherung der Daten
        /// </summary>
        protected object oldValue; 
        protected MethodInfo parseMethod;
        /// <summary>
        /// falls die übergebenen Werte konvertiert werden müssen
        /// </summary>
        protected System.ComponentModel.TypeConverter typeConverter;
        /// <summary>
        /// Rand links
        /// </summary>
        protected int xMarginLeft = 1; 
        /// <summary>
        /// Rand rechts
        /// </summary>
        protected int xMarginRight = 1; 
        /// <summary>
        /// Rand oben, unten
        /// </summary>
        protected int yMargin = 2;     
        /// <summary>
        /// in welcher Datezeile befindet man sich?
        /// </summary>
        protected int editRow = -1;   
        /// <summary>
        /// True while the cell only shows its stored value; it turns false once typing, instant
        /// text or EnterNullValue starts an edit, and only then does Commit write anything back.
        /// </summary>
        protected bool inNavigateMode = true; 
        /// <summary>
        /// Drucken
        /// </summary>
        public bool PrintColumn=true;
        /// <summary>
        /// Ausrichtung
        /// </summary>
        public HorizontalAlignment TextAlignment;

        /// <summary>
        /// read only
        /// </summary>
        private bool readOnly;
        /// <summary>
        /// Set by Edit when the cell may not be edited; Paint then draws a dark frame around the
        /// current row's cell instead of showing the editor.
        /// </summary>
        protected bool showRect;

        /// <summary>
        /// enthält den letzten benutzten Hintergrund
        /// </summary>
        protected Color lastPaintedBackColor = SystemColors.Window;

        /// <summary>
        /// Becomes true only at the end of a successful Edit, so TextChanged events caused by
        /// SetControlValue while the editor is being loaded do not count as user input.
        /// </summary>
        private bool aktiviert;

        /// <summary>
        /// Fallback for IsSumRow when a row has no "_IsSumme" column or that column holds no bool.
        /// </summary>
        private bool summenSpalte;
        public bool SummenSpalte {
            get {
                return summenSpalte;
            }
            set {
                summenSpalte = value;
            }
        }

        public string Style;

        /// <summary>
        /// Re-entry guard: a nested Commit while one is running returns false at once, and the
        /// finally block clears the flag on every exit path.
        /// </summary>
        private bool isCommiting; // to avoid recursion

        private CurrencyManager editCurrencyManager;

        /// <summary>
        /// Null is stored as "". Invalidate runs only when the text actually changes. An empty
        /// format combined with a converter that cannot convert from string forces the column
        /// read-only.
        /// </summary>
        public virtual string Format
        {
            get { return format; }
            set {
                if (value == null)
                {
                    value = "";
                }
                if (format == null || ! format.Equals(value))
                {
                    format = value;
                    
                    if (format.Length == 0 && typeConverter != null && ! typeConverter.CanConvertFrom(typeof(string)))
                    {
                        ReadOnly = true;
                    }
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// "0.##" keeps at most two decimals and drops trailing zeros: 12.50 paints as "12.5", 3.00
        /// as "3" and 1.234 as "1.23".
        /// </summary>
        public void HideDecimalPlacesWith0()
        {
            Format = "0.##";
        }

        /// <summary>
        /// Passed to IFormattable.ToString in GetText; the setter does not invalidate, so already
        /// painted cells keep their old formatting until the next repaint.
        /// </summary>
        public IFormatProvider FormatInfo
        {
            get { return formatInfo; }
            set { 
                if (formatInfo == null || ! formatInfo.Equals(value))
                {
                    formatInfo = value;
                }
            }
        }

        /// <summary>
        /// Clearing read-only is refused while the format is exactly "" and the converter cannot
        /// read strings. A format that was never set is null, so the check does not apply to it.
        /// </summary>
        public override bool ReadOnly
        {
            get { return readOnly; }
            set { 
                if (! value && "".Equals(format) && typeConverter != null && ! typeConverter.CanConvertFrom(typeof(string)))
                {
                    value = true;
                }
                readOnly = value;
            }
        }

        /// <summary>
        /// The setter unhooks TextChanged from the previous editor before hooking the new one, so
        /// there is never a double subscription. The new editor starts hidden. The column width is
        /// taken from the control. Alignment is set to Center, but Paint aligns text by
        /// TextAlignment.
        /// </summary>
        public virtual System.Windows.Forms.Control Control
        {
            get { return edit; }
            set { 
                if (edit != null)
                {
                    edit.TextChanged -= new System.EventHandler(edit_TextChanged);
                }

                edit = value;
                edit.Visible = false;
                edit.TextChanged += new System.EventHandler(edit_TextChanged);
                Alignment = HorizontalAlignment.Center;
                Width = value.Width;
            }
        }

        /// <summary>
        /// Konstruktor für die CustomDataGridColumnStyle.
        /// </summary>
        protected CustomDataGridColumnStyle()
        {
        }

        /// <summary>
        /// Goes through the Control setter so event wiring, hiding and width apply.
        /// </summary>
        public CustomDataGridColumnStyle(System.Windows.Forms.Control c)
        {
            Control = c;
        }

        /// <summary>
        /// Restores oldValue into the editor and asks the owning grid to block the cell change; the
        /// editor's parent must be a CustomDataGrid here. It then clears one bit of the DataGrid's
        /// private state, hides the editor and returns to navigate mode.
        /// </summary>
        protected override void Abort(int rowNum)
        {
            DebugOut(string.Format("Abort row={0}", rowNum));
            RollBack();

            ((VELVORA.Core.Forms.Controls.CustomDataGrid)this.Control.Parent).BlockCellChange();

            // gridState is read by reflection. BitVector32 is a struct, so the modified copy has
            // to be written back with SetValue or the change is lost.
            FieldInfo fi = typeof(DataGrid).GetField("gridState", BindingFlags.Instance | BindingFlags.NonPublic);
            System.Collections.Specialized.BitVector32 state = (System.Collections.Specialized.BitVector32)fi.GetValue(this.DataGridTableStyle.DataGrid);
            state[1 << 14] = false;
            fi.SetValue(this.DataGridTableStyle.DataGrid, state);

            this.HideEditBox();
            this.inNavigateMode = true;
        }

        /// <summary>
        /// called when exiting Edit mode
        /// </summary>
        protected override bool Commit(CurrencyManager dataSource, int rowNum)
        {
            if (isCommiting)
                return false;
            try
            {
                isCommiting = true;

                DebugOut(string.Format("Commit {0} row={1}", MappingName, rowNum));
                showRect = false;
                // Moves focus off the editor first. If the editor still holds focus afterwards,
                // Commit fails and leaves the editor visible.
                if (this.edit.Parent != null)
                {
                    if (this.edit.ContainsFocus)
                        this.edit.Parent.Select();
                    if (this.edit.ContainsFocus)
                        return false;
                }
                // The editor is hidden before the navigate check, so a commit with no typed change
                // only hides it and reports success without writing.
                this.edit.Visible = false;
                aktiviert = false;
                if (inNavigateMode) 
                {
                    return true;
                }

                object value;
                try
                {
                    // Null or the NullText string both mean empty. If the current row belongs to a
                    // table column that rejects DBNull, the localized exception is caught below.
                    // Otherwise DBNull is written.
                    value = GetControlValue();
                    if (value == null || NullText.Equals(value))
                    {
                        DataRowView dRowView = dataSource.Current as DataRowView;
                        if (dRowView != null && ! dRowView.Row.Table.Columns[this.MappingName].AllowDBNull)
                        {
                            throw new Exception(ml.ml_string(896, "Wert darf nicht leer sein"));
                        }
                        value = DBNull.Value;
                    }
                    // Conversion of the control's value happens inside SetColumnValueAtRow.
                    // AfterCommit receives the currency manager's current item, not necessarily
                    // the item at rowNum.
                    SetColumnValueAtRow(dataSource, rowNum, value);
                    OnAfterCommit(dataSource.Current);
                }
                catch (Exception e)
                {
                    // The failure is logged at debug level, the editor gets oldValue back, and
                    // inNavigateMode stays false, so a later Commit tries to write again.
                    LogWriter.Debug(Logger, this, (string)null, e, "Commit");
                    RollBack();
                    return false;
                }
                DebugOut("OnCommit completed without Exception.");
                inNavigateMode = true;

                return true;
            } finally
            {
                isCommiting = false;
            }
        }

        /// <summary>
        /// Wraps one row in DataGridColumnStyleEventArgs; nothing happens without subscribers.
        /// </summary>
        public void OnAfterCommit(object row)
        {
            if (AfterCommit != null)
            {
                DataGridColumnStyleEventArgs args = new DataGridColumnStyleEventArgs();
                args.Row = row;
                AfterCommit(this, args);
            }
        }
        
        /// <summary>
        /// Decides whether OnAfterCommit(object[]) raises one event for the whole selection or one
        /// event per row.
        /// </summary>
        [DefaultValue(false)]
        public bool OneCommitForSelectedRows { get; set; }

        /// <summary>
        /// With OneCommitForSelectedRows the array itself becomes Row. The (object) cast selects
        /// the single-row overload instead of calling this method again.
        /// </summary>
        public void OnAfterCommit(object[] rows)
        {
            if (AfterCommit != null)
            {
                if (OneCommitForSelectedRows)
                {
                    OnAfterCommit((object)rows);
                    return;
                }
                foreach (object row in rows)
                    OnAfterCommit(row);
            }
        }

        /// <summary>
        /// Hides the editor without writing its value and clears both flags; inNavigateMode and
        /// oldValue stay as they are.
        /// </summary>
        protected override void ConcedeFocus()
        {
            aktiviert = false;
            showRect = false;
            this.edit.Visible = false;
        }

        private void DebugOut ( string s )
        {
            LogWriter.Trace(Logger, this, s, null, "DebugOut");
        }

        /// <summary>
        /// read-only if the result is true
        /// </summary>
        /// <param name="row">the current row as object</param>
        /// <returns>read-only true oder false</returns>
        public bool OnBeforeEdit(object row)
        {
            if (BeforeEdit != null)
            {
                DataGridBeforeEditEventArgs args = new DataGridBeforeEditEventArgs();
                args.Row = row;
                BeforeEdit(this, args);
                return args.Cancel;
            }
            return false;
        }

        /// <summary>
        /// A back brush equal to SumBrush is never replaced, so sum rows keep their color; the fore
        /// brush and value are always taken from the arguments.
        /// </summary>
        protected virtual void OnBeforePaint(object row, ref Brush backBrush, ref Brush foreBrush,ref object val)
        {
            if (BeforePaint != null)
            {
                DataGridBeforePaintEventArgs args = new DataGridBeforePaintEventArgs();
                args.Row = row;
                args.BackBrush = backBrush;
                args.ForeBrush = foreBrush;
                args.Value = val;
                BeforePaint(this,args);
                if (backBrush != SumBrush)
                    backBrush = args.BackBrush;
                foreBrush = args.ForeBrush;
                val = args.Value;
            }
        }

        /// <summary>
        /// Does nothing while the CustomDataGrid reports Scrolled. A read-only column still gets
        /// the editor on a new DataRowView row, unless BeforeEdit cancels it.
        /// </summary>
        protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool RO, string instantText, bool cellIsVisible)
        {
            if (DataGridTableStyle.DataGrid is CustomDataGrid && ((CustomDataGrid)DataGridTableStyle.DataGrid).Scrolled)
            {
                return;
            }

            LogWriter.Trace(Logger, this, $"{MappingName} row={rowNum} readOnly={readOnly}", null, "Edit");
    
            this.editCurrencyManager = source;
            this.aktiviert = false;
            this.showRect = false;

            if (readOnly)
            {
                // solange eine neue Spalte noch nicht bestätigt ist, soll ein Beiführen der
                // Maus keine Änderung an der Cursor-Form auslösen.
                DataRowView drv = source.Current as DataRowView;                
                if (drv == null || !drv.IsNew)
                    this.showRect = true;
            }

            if (!this.showRect && OnBeforeEdit(source.Current))
            {
                this.showRect = true;
            }
            // Non-editable cell: the grid keeps focus and Paint draws the frame.
            if (this.showRect)
            {
                DataGridTableStyle.DataGrid.Focus();
            }
            else
            {
                // The value is loaded only when no edit is in progress, so re-entering Edit on the
                // same cell keeps typed text; oldValue is what RollBack restores.
                if (inNavigateMode)
                {
                    this.oldValue = GetColumnValueAtRow(source, rowNum);
                    this.SetControlValue(this.oldValue);
                }
                if (!edit.IsDisposed)
                {
                    // Grows the cell rectangle by one pixel per side: bounds (10,5,100,20) become
                    // (9,4,102,22).
                    bounds.Inflate(1, 1);
                    edit.Bounds = bounds;
                    // instantText is the input that opened the editor. The grid is notified and
                    // navigate mode is left before the text is set, so Commit will write it.
                    if (instantText != null)
                    {
                        ColumnStartedEditing(edit);
                        this.inNavigateMode = false;
                        SetControlValue(instantText);
                    }
                    edit.RightToLeft = DataGridTableStyle.DataGrid.RightToLeft;
                    if (edit is ComboBox comboBox)
                        comboBox.Visible = cellIsVisible;
                    else
                        edit.Visible = cellIsVisible;
                }

                CustomDataGrid c = DataGridTableStyle.DataGrid as CustomDataGrid;

                // Focus is deferred through BeginInvoke on the grid, which must be a
                // CustomDataGrid, so it runs after the current message has been handled. When
                // typing has started, the caret goes to the end of the TextBox text.
                System.Action focusAction = new System.Action(() =>
                {
                    if (!this.edit.IsDisposed)
                    {
                        this.edit.Focus();
                        if (this.edit is TextBox && ! inNavigateMode)
                        {
                            ((TextBox)this.edit).Select(((TextBox)this.edit).Text.Length,0);
                        }
                    }
                });
                c.BeginInvoke(focusAction);
                // aktiviert becomes true only now, so later text changes count as user edits.
                this.showRect = false;
                this.editRow = rowNum;
                this.aktiviert = true;
            }
        }

       

        /// <summary>
        /// if ressource combobox => Reset
        /// </summary>
        public void OnClick()
        {
            if (this.edit is RootComboBox)
            {
                ((RootComboBox)edit).DoubleClickReset();
            }
            else if (this.edit is DateEdit)
            {
                var ctrl = ((DateEdit)this.edit).Properties;
            }

            MethodInfo onClick = edit.GetType().GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance);
            onClick.Invoke(edit, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Acts only on the first change after activation. Modified is cleared before the grid is
        /// notified and set again afterwards. A ComboBox selection that changes during the
        /// notification is put back to the saved index.
        /// </summary>
        protected void edit_TextChanged(object sender, EventArgs e)
        {
            if (inNavigateMode && aktiviert)
            {
                // TextChanged ist das erste Event, das nach einem Eingabezeichen in ein geöffnetes
                // TextBox-Control auftritt. Somit kann hier die Änderung an die Datengrid
                // Tabelle kommuniziert werden.
                inNavigateMode = false;

                if (this.Control is TextBox)
                {
                    ((TextBox)this.Control).Modified = false;
                }

                int savedIndex = 0;

                if (Control is ComboBox control)
                    savedIndex = control.SelectedIndex;
                
                ColumnStartedEditing(this.edit);
                
                if (this.Control is TextBox)
                {
                    ((TextBox)this.Control).Modified = true;
                }

                if (this.Control is ComboBox c && c.SelectedIndex != savedIndex)
                {
                    c.SelectedIndex = savedIndex;
                }
            }
        }

        /// <summary>
        /// The default works on Text; subclasses override both methods for typed values.
        /// </summary>
        protected virtual void SetControlValue (Object o)
        {
            this.edit.Text = GetText(o);
        }

        protected virtual Object GetControlValue ()
        {
            return this.edit.Text;
        }

        /// <summary>
        /// Acts only on a writable column whose editor is visible and not yet being edited.
        /// NullText is put into the editor and navigate mode is left, so Commit later writes
        /// DBNull.
        /// </summary>
        protected override void EnterNullValue()
        {
            if (ReadOnly)
            {
                return;
            }

            if (! this.edit.Visible)
            {
                return ;
            }

            if (! inNavigateMode)
            {
                return ;
            }

            SetControlValue(NullText);
            inNavigateMode = false;
            if (this.DataGridTableStyle != null && this.DataGridTableStyle.DataGrid != null)
            {
                ColumnStartedEditing(this.edit);
            }
        }

        /// <summary>
        /// Never below 20 pixels: FontHeight 13 gives max(18, 20) = 20, and 17 gives 22.
        /// </summary>
        protected override int GetMinimumHeight()
        {
            return System.Math.Max(this.FontHeight + 5, 20);
        }

        /// <summary>
        /// Always one line plus margins, whatever the text; Paint compares this against the cell
        /// height to decide whether to grow a word-wrapped row.
        /// </summary>
        protected virtual int GetTextHeight(Graphics g, string text, Rectangle rect, StringFormat format)
        {
            return FontHeight + 2 * yMargin;
        }

        /// <summary>
        /// Counts one line per space-separated segment, starting the search after the first
        /// character. For "ab cd ef" spaces are found at 2 and 5, then none, so lines = 3; with
        /// FontHeight 13 the height is 39 + 4 = 43. Empty text gives 4.
        /// </summary>
        protected override int GetPreferredHeight(Graphics g, object value)
        {
            int pos = 0;
            int lines = 0;
            string text = GetText(value);
            while (pos != -1 && pos < text.Length)
            {
                pos = text.IndexOf(" ", pos + 1);
                lines++;
            }
            return FontHeight * lines + 2 * yMargin;
        }

        /// <summary>
        /// Measures with the grid font and adds the margins: 3 pixels of width and 4 of height with
        /// the default margins.
        /// </summary>
        protected override Size GetPreferredSize(Graphics g, object value)
        {
            Size size = Size.Ceiling(g.MeasureString(GetText(value), this.DataGridTableStyle.DataGrid.Font));
            size.Width += xMarginLeft + xMarginRight + 1;
            size.Height += 2 * yMargin;
            return size;
        }

        /// <summary>
        /// Checked in order: null or DBNull gives NullText. Then a non-empty format on an
        /// IFormattable value, falling back to ToString if formatting throws. Then the type
        /// converter. Last, ToString. For example 1234.5 with "N2" and a German FormatInfo gives
        /// "1.234,50".
        /// </summary>
        public string GetText(object value)
        {
            if (value == null || value is DBNull)
            {
                return this.NullText;
            }

            if (this.format != null && this.format.Length > 0 && value is IFormattable)
            {
                try
                {

                    return ((IFormattable)value).ToString(this.format, this.formatInfo);
                }
                catch
                {
                    return value.ToString();
                }
            }

            if (typeConverter != null && typeConverter.CanConvertTo(typeof(string)))
            {
                return (string)typeConverter.ConvertTo(value, typeof(string));
            }
            return value.ToString();
        }

        /// <summary>
        /// Focus is read before hiding, because hiding a focused control moves focus elsewhere;
        /// focus returns to the grid only if the editor had it.
        /// </summary>
        protected void HideEditBox()
        {
            LogWriter.Trace(Logger, this, MappingName, null, "HideEditBox");

            bool isFocused = this.edit.Focused;
            this.edit.Visible = false;
            if (isFocused
                && this.DataGridTableStyle != null
                && this.DataGridTableStyle.DataGrid != null
                && this.DataGridTableStyle.DataGrid.CanFocus)
            {
                this.DataGridTableStyle.DataGrid.Focus();
            }
        }

        
        /// <summary>
        /// Returns the raw value, not formatted text; null, DBNull and any exception while reading
        /// the row all give NullText.
        /// </summary>
        public object GetDisplayValue(int row)
        {
            var dg = DataGridTableStyle.DataGrid as CustomDataGrid;

            try
            {
                object val = GetColumnValueAtRow(dg.CurrencyManager, row);
                if (DBNull.Value.Equals(val) || val == null)
                {
                    return base.NullText;
                }
                return val;
            }
            catch (Exception)
            {
                return base.NullText;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="row">darf nicht außerhalb des Bereiches liegen</param>
        public object GetValue(int row)
        {
            var dg = DataGridTableStyle.DataGrid as CustomDataGrid;

            object val = null;
            if (dg != null && row < dg.CurrencyManager.Count)
            {
                val = base.GetColumnValueAtRow(dg.CurrencyManager, row);
                if (DBNull.Value.Equals(val))
                {
                    return base.NullText;
                }
            }
            return val;
        }

        /// <summary>
        /// Forwards to the overload that looks up the table style's brushes, with right alignment
        /// off.
        /// </summary>
        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum)
        {
            Paint(g, bounds, source, rowNum, false);
        }

        /// <summary>
        /// Reads the values named BackBrush and ForeBrush from the table style's runtime type by
        /// reflection, then paints with them.
        /// </summary>
        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, bool alignToRight)
        {
            /* nasty reflection acrobatics */
            FieldInfo fiField = DataGridTableStyle.GetType().GetField("BackBrush");
            Brush backBrush = (Brush)fiField.GetValue(fiField);
            fiField = DataGridTableStyle.GetType().GetField("ForeBrush");
            Brush foreBrush = (Brush)fiField.GetValue(fiField);
            Paint(g, bounds, source, rowNum, backBrush, foreBrush, false);
        }

        /// <summary>
        /// Subscribers get the list item at rowNum and the text about to be drawn, and may replace
        /// the text; without subscribers the text is unchanged.
        /// </summary>
        private string OnPaintCellText(string text, CurrencyManager source, int rowNum)
        {
            if (PaintCellText != null)
            {
                CellArgs args = new CellArgs(source.List[rowNum], text);
                PaintCellText(this, args);
                text = args.Text;
            }

            return text;
        }

        /// <summary>
        /// The base returns formatted text. Overrides may return any object, but Paint draws text
        /// only when the result is a string.
        /// </summary>
        protected virtual object getZellInhalt(CurrencyManager source, int rowNum)
        {
            return GetText(GetColumnValueAtRow(source, rowNum));
        }

        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
        {
            /* insertion des contenus spécifiques depuis l'extérieur */
            object o = getZellInhalt(source, rowNum);

            // Local copy, so the word-wrap adjustment below does not persist into later paints.
            int xMarginRight = this.xMarginRight;
            /* otherwise no coloring effect ! */
            backBrush = BackBrush(backBrush, source, rowNum);

            StringFormat format = null;

            // A GEObüroComboBox supplies its own StringFormat. It is cloned because the format is
            // disposed at the end of Paint.
            if (Control is GEObüroComboBox cb)
                format = cb.StringFormat;

            if (format == null)
            {
                // The first tab stop is at offset 30, then one every 15 units.
                format = new StringFormat();
                format.SetTabStops(30, new float[] { 15f });
            }
            else
            {
                format = (StringFormat)format.Clone();
            }
            var tb = this.edit as TextBox;
            var wordWrap = tb != null ? tb.WordWrap : false;

            if (alignToRight)
            {
                format.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
            }

            switch (TextAlignment)
            {
                case HorizontalAlignment.Left:
                    format.Alignment = StringAlignment.Near;
                    // Left-aligned wrapping text gets a negative right margin: a 100-pixel cell
                    // then has a text rectangle 100 - 1 + 10 = 109 pixels wide.
                    if (wordWrap)
                    {
                        xMarginRight = -10;
                    }
                    break;
                case HorizontalAlignment.Right:
                    format.Alignment = StringAlignment.Far;
                    break;
                case HorizontalAlignment.Center:
                    format.Alignment = StringAlignment.Center;
                    break;
            }
            // NoWrap and no trimming apply in every case, including word-wrapping editors.
            format.FormatFlags |= StringFormatFlags.NoWrap;
            format.Trimming = StringTrimming.None;

            // Do not allow an extremely large string
            var stringValue = o as string;
            // Text is capped at 131072 characters before measuring and drawing.
            if (stringValue != null && stringValue.Length > 131072)
            {
                stringValue = stringValue.Substring(0, 131072);
            }
            int hTotal = GetTextHeight(g, stringValue, bounds, format);
            // When wrapped text needs more height, the row is resized to the text height plus four
            // border heights plus 3; with a 1-pixel border, 40 becomes 47. A visible editor is
            // repositioned through the DataGrid's private parameterless Edit. Nothing is drawn in
            // this pass.
            if (wordWrap && hTotal > bounds.Height)
            {
                var hBorder = SystemInformation.BorderSize.Height * 4 + 3;
                ((CustomDataGrid)DataGridTableStyle.DataGrid).SetRowHeight(rowNum, hTotal + hBorder);
                if (edit.Visible)
                {
                    typeof(DataGrid).GetMethod("Edit", BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { }, null).Invoke(
                        DataGridTableStyle.DataGrid, new object[] { });
                }
            }
            else
            {
                // BeforePaint runs only for solid, non-highlight backgrounds, so selected cells
                // are never recolored. A replaced value is cut to the same length limit again.
                if (!ReferenceEquals(backBrush, null) && backBrush is SolidBrush &&
                        !((SolidBrush)backBrush).Color.Equals(SystemColors.Highlight))
                {
                    OnBeforePaint(source.List[rowNum], ref backBrush, ref foreBrush, ref o);
                    stringValue = o as string;
                    if (stringValue != null && stringValue.Length > 131072)
                    {
                        stringValue = stringValue.Substring(0, 131072);
                    }
                }
                var s = backBrush as SolidBrush;
                // Remembers the painted background color, or Window when there is no brush.
                lastPaintedBackColor = (!ReferenceEquals(backBrush, null) ? s.Color : SystemColors.Window);
                g.FillRectangle(backBrush, bounds);
                // With the default margins, bounds (0,0,100,20) give a text rectangle of
                // (1,2,98,16).
                Rectangle textBounds = new Rectangle(bounds.Left + this.xMarginLeft, bounds.Top + this.yMargin, bounds.Width - this.xMarginLeft - xMarginRight, bounds.Height - 2 * this.yMargin);
                if (stringValue != null)
                {
                    stringValue = this.OnPaintCellText(stringValue, source, rowNum);
                    g.DrawString(stringValue, this.DataGridTableStyle.DataGrid.Font, foreBrush, textBounds, format);
                }
                // The frame appears only for a non-editable cell on the current row. The width and
                // height are reduced by one because DrawRectangle covers one pixel more than its
                // size, which keeps the frame inside the cell.
                if (showRect && source.Position == rowNum)
                {
                    --bounds.Width;
                    --bounds.Height;
                    g.DrawRectangle(SystemPens.ControlDark, bounds);
                }
            }
            format.Dispose();
        }

        /// <summary>
        /// Detaches the editor from whichever control currently holds it.
        /// </summary>
        protected override void ReleaseHostedControl()
        {
            if (edit.Parent != null)
            {
                edit.Parent.Controls.Remove(edit);
            }
        }

        /// <summary>
        /// Used by Abort and by a failed Commit.
        /// </summary>
        private void RollBack()
        {
            SetControlValue(oldValue);
        }

        /// <summary>
        /// Acts only while the editor has no parent, so later calls do nothing. The editor is added
        /// to the grid, and a default width stored under MappingName overrides the control's width.
        /// </summary>
        protected override void SetDataGridInColumn(System.Windows.Forms.DataGrid value)
        {
            if (edit.Parent == null)
            {
                base.SetDataGridInColumn(value);
                value.Controls.Add(edit);
                // apply the default column width if one is defined
                if (value is CustomDataGrid grid && grid.defaultColumnWidths != null && grid.defaultColumnWidths.ContainsKey(MappingName))
                    Width = (int)grid.defaultColumnWidths[MappingName];
            }
        }

        /// <summary>
        /// Static, so one call affects every column style. Calls are not counted: a single
        /// ResumeDrawing undoes any number of SuspendDrawing calls.
        /// </summary>
        private static bool blockUI = false;
        public static void SuspendDrawing()
        {
            blockUI = true;
        }
        public static void ResumeDrawing()
        {
            blockUI = false;
        }
        /// <summary>
        /// Instant text is shown only on writable columns; otherwise the editor shows the stored
        /// value.
        /// </summary>
        protected override void UpdateUI(CurrencyManager source, int rowNum, string instantText)
        {
            if (!blockUI)
            {
                if (!readOnly && instantText != null)
                {
                    SetControlValue(instantText);
                }
                else
                {
                    SetControlValue(GetColumnValueAtRow(source, rowNum));
                }
            }
        }

        /// <summary>
        /// Hintergrund für read-only Zellen
        /// </summary>
        public static Brush ROBrush = SystemBrushes.ControlLight;

        /// <summary>
        /// Also compared by reference in OnBeforePaint to protect sum-row backgrounds.
        /// </summary>
        public static Brush SumBrush = SystemBrushes.Info;

        /// <summary>
        /// Substitutes a brush only on read-only columns, and only when the incoming brush is solid
        /// in the grid's BackColor, so selection and other colors pass through. Items that are not
        /// DataRowView, and a new last row, keep the original brush.
        /// </summary>
        protected Brush BackBrush(Brush b, CurrencyManager source, int row)
        {
            if (!readOnly)
                return b;

            SolidBrush sb = b as SolidBrush;
            if (sb == null || sb.Color != DataGridTableStyle.DataGrid.BackColor)
                return b;

            DataRowView r = source.List[row] as DataRowView;
            bool isLastOneLine = row == source.Count - 1;
            if (r == null || (isLastOneLine && r.IsNew))
                return b;

            if (IsSumRow(r.Row))
                return SumBrush;
            return ROBrush;
        }

        /// <summary>
        /// A bool in the row's "_IsSumme" column wins. If that column is missing or holds something
        /// else, such as DBNull, SummenSpalte decides.
        /// </summary>
        protected bool IsSumRow(DataRow r)
        {
            if (!r.Table.Columns.Contains("_IsSumme"))
                return summenSpalte;
            object o = r["_IsSumme"];
            if (o is bool b)
                return b;
            return summenSpalte;
        }

        /// <summary>
        /// When disposing, the editor is removed from its parent before base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.edit.Parent != null)
            {
                this.edit.Parent.Controls.Remove(this.edit);
            }
            base.Dispose(disposing);
        }

      
        /// <summary>
        /// Gibt den anzuzeigenden Text für die aktuelle Cursor Position zurück
        /// </summary>
        public virtual string GetCellToolTipText(Point pt, int row)
        {
            string ret = null;
            if (Control is IToolTipData)
            {
                SetControlValue(GetValue(row));
                ret = ((IToolTipData)Control).GetToolTipText(pt);
            }

            if (ret == null || ret.Length == 0)
            {
                // Die Daten kommen nicht aus dem Edit Control sondern von der Datenquelle
                ret = getDisplayValue(row);
            }
            return ret;
        }

        /// <summary>
        /// Returns text only for an in-range row whose display value is a string, such as NullText
        /// or a string cell; numbers and other types give null.
        /// </summary>
        private string getDisplayValue(int row)
        {
            CustomDataGrid gd = DataGridTableStyle.DataGrid as CustomDataGrid;
            if (gd != null && gd.CurrencyManager.Count > row)
            {
                object displayText = this.GetDisplayValue(row) as string;
                if (displayText != null)
                {
                    return displayText.ToString();
                }
            }
            return null;
        }

        /// <summary>
        /// An IToolTipData editor reports its own size for the origin point; otherwise the column
        /// width is paired with the editor's height.
        /// </summary>
        public Size GetCellSize()
        {
            if (Control is IToolTipData)
            {
                return ((IToolTipData)Control).GetSize(new Point());
            }
            int w = Width;
            int h = Control.Height;
            return new Size(w, h);
        }


    }
}
