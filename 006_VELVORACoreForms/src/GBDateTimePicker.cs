/*
 * A DevExpress date editor that holds either a DateTime or null, with a week-number calendar and a
 * caret-advancing date mask. It filters EditValue to dates and raises its own ValueChanged,
 * postponing changes made by typed digits until focus leaves. On paste it turns clipboard text
 * into a date, and it reinterprets wheel steps at the start of the mask so that scrolling past a
 * month's edge moves into the neighbouring month. The static MouseWheelActive switch applies to
 * every instance and, when off, passes wheel messages to the parent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

using VELVORA.Core.Contracts;

namespace VELVORA.Core.Forms
{
    /// <summary>
    /// Summary description for GBDateTimePicker.
    /// </summary>
    public class GBDateTimePicker : DateEdit, IToolTipData
    {
        /// <summary>
        /// Set when a typed-digit change was held back; OnLeave raises ValueChanged for it and
        /// OnValueChanged clears it.
        /// </summary>
        private bool changed = false;
        private bool noNullValue = false;

        /// <summary>
        /// Shared by every picker: when false, wheel input is neither recorded nor handled by the
        /// editor.
        /// </summary>
        public static bool MouseWheelActive = true;

        public GBDateTimePicker(string name) : this()
        {
            this.Value = DateTime.Today.AddYears(-1);
            this.Name = name; 
        }

        public event EventHandler ValueChanged;

        static GBDateTimePicker()
        {
            RepositoryItemGBDateTimePicker.RegisterGBDateTimePicker();
        }
        public GBDateTimePicker()
        {
            this.Width = 100;

            // In design mode only the empty value is set; the null-handling and mask settings
            // below are skipped.
            if (System.Windows.Forms.Designer.DesignMode)
            {
                EditValue = null; 
                return;
            }

            Properties.AllowNullInput = DefaultBoolean.True;
            Properties.ShowWeekNumbers = true;
            Properties.ShowToday = true;
            Properties.NullDate = null;
            Properties.NullText = String.Empty;

            this.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.Properties.Mask.MaskType = MaskType.DateTimeAdvancingCaret;
            this.Properties.CalendarView = CalendarView.Default;

            EditValue = null;
        }
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            AddEvents();
        }

        private void AddEvents()
        {
            // The handlers go on the first child control; the text handler only acts when that
            // child is a TextBoxMaskBox.
            if (this.Controls.Count == 0)
                return;

            Control control = this.Controls[0];
            // Removing before adding keeps repeated Enter events from stacking handlers.
            control.MouseWheel -= new MouseEventHandler(GBDateTimePicker_MouseWheel);
            control.TextChanged -= new EventHandler(GBDateTimePicker_TextChanged);

            control.MouseWheel += new MouseEventHandler(GBDateTimePicker_MouseWheel);
            control.TextChanged += new EventHandler(GBDateTimePicker_TextChanged);
        }
        #region Properties (8) 

        public override string EditorTypeName
        {
            get { return "GBDateTimePicker"; }
        }

        [DefaultValue(false)]
        public bool NoNullValue
        {
            get { return this.noNullValue; }
            set
            {
                noNullValue = value;

                if (System.Windows.Forms.Designer.DesignMode)
                    return;

                // With NoNullValue set the editor refuses empty input, and OnKeyUp no longer
                // clears the value on Delete.
                Properties.AllowNullInput = value ? DefaultBoolean.False : DefaultBoolean.True;
            }
        }

        [DefaultValue("")]
        public override string Text
        {
            get
            {
                if (EditValue is DateTime)
                    return ((DateTime)EditValue).ToString(this.CustomFormat);
                else
                    return null;
            }
            set
            {
                // Convert.ToDateTime parses with the current culture and throws FormatException
                // for text it can't read; null or empty text clears the value.
                if (value != null && value != "")
                    EditValue = Convert.ToDateTime(value);
                else
                    EditValue = null;
            }
        }

        [DefaultValue("d")]
        public string CustomFormat
        {
            get
            {
                return this.Properties.DisplayFormat?.FormatString ?? "";
            }
            set
            {
                Properties.EditMask = value;
                Properties.DisplayFormat.FormatString = value;

                // Contains is case-sensitive, so only a 24-hour 'HH' pattern switches on time
                // editing in the drop-down, and nothing here switches it off again.
                if (value.Contains("HH"))
                {
                    this.Properties.VistaEditTime = DefaultBoolean.True;
                }
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(null)]
        public object Value
        {
            get { return EditValue; }
            set
            {
                if (value == null)
                {
                    Text = null;
                    return;
                }

                // Writes the inherited EditValue directly, so the DateTime-only filter of the
                // EditValue declared below doesn't apply here.
                base.EditValue = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new RepositoryItemGBDateTimePicker Properties
        {
            get { return base.Properties as RepositoryItemGBDateTimePicker; }
        }

        [DefaultValue(false)]
        public bool Readonly
        {
            get { return Properties.ReadOnly; }
            set { Properties.ReadOnly = value; }
        }
        [DefaultValue(true)]
        public bool AllowDropDownWhenReadOnly
        {
            get { return Properties.AllowDropDownWhenReadOnly != DefaultBoolean.False; }
            set
            {
                Properties.AllowDropDownWhenReadOnly = value ? DefaultBoolean.True : DefaultBoolean.False;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(null)]
        public new object EditValue
        {
            get { return base.EditValue; }
            set
            {
                // Any non-DateTime value, such as a string or DBNull, is stored as null.
                if (value is DateTime)
                    base.EditValue = value;
                else
                    base.EditValue = null;
            }
        }
        #endregion Properties 
        #region Methods (16) 
        protected override void OnEditorKeyUp(KeyEventArgs e)
        {
            base.OnEditorKeyUp(e);
            // Up and Down are followed by an immediate validation pass.
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                this.OnValidating(new System.ComponentModel.CancelEventArgs());
            }
        }
        public override bool IsNeededKey(KeyEventArgs e)
        {
            return e.KeyCode == Keys.Up || e.KeyCode == Keys.Down;
        }
        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (e.KeyData == Keys.Delete && !NoNullValue)
            {
                this.Text = null;
            }
            base.OnKeyUp(e);
        }
        protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
        {
            if (char.IsDigit(e.KeyChar))
            {
                // A digit typed over a selection longer than four characters drops the selection
                // and moves the caret to position 0.
                if (this.SelectionLength > 4)
                {
                    this.SelectionLength = 0;
                    this.SelectionStart = 0;
                }
                // The edit-value change this digit causes is held back until focus leaves; see
                // OnEditValueChanged.
                ignoreChanged = true;
            }
            base.OnKeyPress(e);
            // Comma and period keypresses are marked handled after the base handler has run.
            e.Handled = e.KeyChar == ',' || e.KeyChar == '.';
        }
        protected override void OnMaskBoxWndProc(ref System.Windows.Forms.Message msg)
        {
            // A paste message is consumed whether or not the clipboard text parses; unparsable
            // text leaves the value untouched.
            if (msg.Msg == Win32API.WMessages.WM_PASTE)
            {
                // Paste
                DateTime pasteDate;

                if (DateTime.TryParse(Clipboard.GetText(), out pasteDate))
                {
                    this.EditValue = pasteDate;
                }
                return;
            }
            base.OnMaskBoxWndProc(ref msg);
        }
        protected override bool OnMaskBoxPreWndProc(ref System.Windows.Forms.Message msg)
        {
            if (msg.Msg == Win32API.WMessages.WM_MOUSEWHEEL && !MouseWheelActive)
            {
                // Send MOUSEWHEEL Message to Parent
                Win32API.APIsUser32.SendMessage(this.Parent.Handle, msg.Msg, msg.WParam, msg.LParam);
                // Zeroing the message after forwarding it stops the mask box from also processing
                // the wheel.
                msg.Msg = 0;
            }
            return base.OnMaskBoxPreWndProc(ref msg);
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Ctrl+V takes the same path as the paste message, and the key is suppressed either
            // way.
            if (e.KeyData == (Keys.V | Keys.Control))
            {
                // Paste
                DateTime pasteDate;

                if (DateTime.TryParse(Clipboard.GetText(), out pasteDate))
                {
                    this.EditValue = pasteDate;
                }

                e.Handled = true;
                e.SuppressKeyPress = true;
                return;
            }
            base.OnKeyDown(e);
        }
        protected override void OnEditValueChanged()
        {
            // ignoreChanged is reset on every change, so only the first change after a digit is
            // deferred; other changes raise ValueChanged at once.
            if (!ignoreChanged)
            {
                OnValueChanged(EventArgs.Empty);
            }
            else
                changed = true;

            ignoreChanged = false;

            base.OnEditValueChanged();
        }
        protected override void OnLeave(EventArgs e)
        {
            if (changed)
            {
                OnValueChanged(EventArgs.Empty);
            }
            base.OnLeave(e);
        }
        protected virtual void OnValueChanged(EventArgs args)
        {
            // Cleared before raising so a deferred change is reported only once.
            changed = false;

            if (ValueChanged != null)
            {
                ValueChanged(this, args);
            }
        }
        #endregion Methods

        private void GBDateTimePicker_TextChanged(object sender, EventArgs e)
        {
            // Runs after a wheel step changed the mask box text; only steps with the caret at
            // position 0 are reinterpreted, and the recorded delta is discarded at the end either
            // way.
            if (wheelaction != 0)
            {
                TextBoxMaskBox maskBox = sender as TextBoxMaskBox;

                if (maskBox != null && maskBox.MaskBoxSelectionStart == 0)
                {
                    DateTime dt;
                    if (DateTime.TryParse(maskBox.MaskBoxText, out dt))
                    {
                        // After an upward step, a resulting day 1 is pushed one month forward, so
                        // text reading the 1st of a month becomes the 1st of the following month.
                        if (wheelaction > 0 && dt.Day == 1)
                        {
                            dt = dt.AddMonths(1);
                        }
                        if (wheelaction < 0 )
                        {
                            // After a downward step, a last-of-month day is replaced by the last
                            // day of the previous month, e.g. a 31st becomes the final day of the
                            // month before it.
                            if (dt.AddDays(1).Day == 1)
                            {
                                dt = new DateTime(dt.Year, dt.Month, 1).AddDays(-1);
                            }
                        }
                        wheelaction = 0;
                        this.EditValue = dt;
                    }
                    else
                    {
                        // Text that doesn't parse falls back to moving the current date one day in
                        // the wheel's direction.
                        int sc = (this.wheelaction > 0 ? 1 : -1);
                        wheelaction = 0;
                        if (this.EditValue is DateTime)
                            this.EditValue = ((DateTime)this.EditValue).AddDays(sc);
                    }
                }
                wheelaction = 0;
            }

        }
        private void GBDateTimePicker_MouseWheel(object sender, MouseEventArgs e)
        {
            if (MouseWheelActive)
            {
                // Only the last delta before the text change counts; its sign decides the
                // direction.
                wheelaction = e.Delta;
            }
        }
        private int wheelaction = 0;

        private bool ignoreChanged = false;

        public string GetToolTipText(Point pt)
        {
            return string.Empty;
        }

        public Size GetSize(Point pt)
        {
            if (pt != Point.Empty)
            {
                return new Size(Width, Height);
            }
            return Size.Empty;
        }
    }
}
