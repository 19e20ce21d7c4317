/*
 * Typed text boxes that read and write values as objects. Reading strips PostText and parses
 * according to Typ; on failure it selects the text, beeps and returns null. Writing formats by the
 * value's runtime type and appends PostText. The (typ, maxlength) constructors fix Typ and set
 * MaxLength and a default Format. Key handling filters characters for non-string types and
 * forwards mouse-wheel messages to the parent, and leaving a modified box writes the parsed value
 * back so it is shown reformatted.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using System.ComponentModel;
using System.Drawing.Design;
using VELVORA.Core.Forms.Win32API;
using VELVORA.Core.Contracts.Settings;

namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// Text box whose Text is a typed value chosen by Typ: it parses and formats currency,
    /// integers, floating numbers and "VELVORA.Time" values, using Format and PostText.
    /// </summary>
    public class GBTextBox : PromptedTextBox
    {
        /// <summary>
        /// A null Format gives the default ToString output of each type.
        /// </summary>
        private string format = null;
        private bool multiline = false;

        [DefaultValue(null)]
        public string Format
        {
            get { return this.format; }
            set
            {
                this.format = value;
            }
        }

        [Description("Text der dem eigentlichen Text angehangen werden soll")]
        [DefaultValue(null)]
        public string PostText { get; set; }

        protected override void OnTextChanged(EventArgs e)
        {
            // Single-line boxes turn pasted or assigned line breaks into spaces; the private
            // multiline flag is set only by the long-text constructor path.
            if (!this.multiline)
                base.Text = base.Text.Replace(Environment.NewLine, " ");
                
            base.OnTextChanged(e);
        }

        /// <summary>
        /// Hides the string Text with an object. Empty text, text that is only PostText, and text
        /// that fails to parse all read as null.
        /// </summary>
        [DefaultValue("")]
        public new object Text
        {
            get
            {
                string text = base.Text;
                if (text.Length > 0)
                {
                    // PostText is compared without its leading spaces and the rest is trimmed at
                    // the end. Example: with PostText " kg", "12 kg" becomes "12".
                    if (PostText != null && text.EndsWith(PostText.TrimStart()))
                        text = text.Substring(0, text.Length - PostText.TrimStart().Length).TrimEnd();
                    if (text.Length > 0)
                    {
                        try
                        {
                            switch (this._typ)
                            {
                                case "System.Decimal":
                                    // NumberStyles.Currency accepts the culture's currency symbol,
                                    // grouping and parentheses.
                                    return decimal.Parse(text, NumberStyles.Currency);
                                case "System.Int32":
                                    return int.Parse(text, NumberStyles.Integer);
                                case "System.Int64":
                                    return long.Parse(text, NumberStyles.Integer);
                                case "System.Single":
                                case "System.Double":
                                    // A Format containing p or P marks percent display: the % sign
                                    // is removed and the result scaled by 0.01. Example: "15 %"
                                    // reads as 0.15.
                                    float multiply = 1;
                                    if (Format.IndexOf("p", StringComparison.OrdinalIgnoreCase) >= 0)
                                    {
                                        multiply = 0.01f;
                                        text = text.Replace("%", "");
                                    }
                                    return this._typ.EndsWith("Single") ?
                                        (object)(float.Parse(text, NumberStyles.Number) * multiply) :
                                        (object)(double.Parse(text, NumberStyles.Number) * multiply);
                                case "VELVORA.Time":
                                    // Time text is read as hours with the fraction as minutes. The
                                    // time separator becomes the decimal separator, and the
                                    // letters a, p and m become spaces. Example with ":" as time
                                    // separator and "." as decimal separator: "2:30 pm" parses to
                                    // 2.30, and the p marker gives 14.30.
                                    text = text.ToLower();
                                    bool spm = text.IndexOf('a') > 0;
                                    bool nm = text.IndexOf('p') > 0;
                                    text = text.Replace(CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator, CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                                    text = text.Replace('a', ' ');
                                    text = text.Replace('p', ' ');
                                    text = text.Replace('m', ' ');
                                    float result = float.Parse(text, System.Globalization.NumberStyles.Number);
                                    // Values above 24, or with a fractional part above 0.591, are
                                    // thrown into the catch below.
                                    if (result > 24 || (result % 1) > 0.591) throw new Exception();
                                    if (result < 12 && nm) result += 12;
                                    // An a marker on 12 or later subtracts 12. Example: "12.15 am"
                                    // becomes 0.15.
                                    if (result >= 12 && spm) result -= 12;
                                    // Example: "24" passes the range check and is clamped to
                                    // 23.59.
                                    if (result > 23.59f) result = 23.59f;
                                    return result;
                                default:
                                    return text;
                            }
                        }
                        catch
                        {
                            // Any parse failure refocuses the box, selects the whole text and
                            // beeps, then falls through to return null. OnLeave relies on that
                            // null to leave the wrong text in place.
                            this.Focus();
                            this.SelectionStart = 0;
                            this.SelectionLength = text.Length;
                            Win32.Beep();
                        }
                    }
                }
                return null;
            }
            set
            {
                string text = null;
                if (value != null)
                {
                    // Formatting follows the runtime type of the value, not Typ, so a value of
                    // another type is still shown.
                    switch (value.GetType().ToString())
                    {
                        case "System.Decimal":
                            text = ((decimal)value).ToString(Format);
                            break;
                        case "System.Int32":
                            text = ((int)value).ToString(Format);
                            break;
                        case "System.Int64":
                            text = ((long)value).ToString(Format);
                            break;
                        case "System.Single":
                            float fvalue = (float)value;
                            // In a GBTimeTextBox a float is split into hours and minutes by its
                            // helpers and shown as a culture short time.
                            if (this is GBTimeTextBox)
                            {
                                DateTime dt = DateTime.MinValue;
                                dt = dt.AddHours(GBTimeTextBox.ConvertFloat2Stunden(fvalue));
                                dt = dt.AddMinutes(GBTimeTextBox.ConvertFloat2Minuten(fvalue));
                                text = dt.ToShortTimeString();
                            }
                            else
                                text = ((float)value).ToString(Format);
                            break;
                        case "System.Double":
                            if (value is float)
                                value = (double)((float)value);
                            text = ((double)value).ToString(Format);
                            break;
                        case "System.DateTime":
                            // For a Time box a DateTime is shown as a short time; otherwise the
                            // full default DateTime string is used.
                            if (this._typ == "VELVORA.Time")
                            {
                                DateTime dt = (DateTime)value;
                                text = dt.ToShortTimeString(); // schneidet Seconds ab
                            }
                            else
                                text = ((DateTime)value).ToString();
                            break;
                        default:
                            text = value.ToString();
                            break;
                    }
                }
                else
                {
                    text = "";
                }
                // PostText is appended even to empty text, which the getter then reads back as
                // null.
                if (PostText != null)
                    text += PostText;
                base.Text = text;
            }
        }

        /// <summary>
        /// Stays "System.String" unless a (typ, maxlength) constructor runs outside design mode.
        /// </summary>
        private string _typ = "System.String";

        public GBTextBox(string name)
            : this()
        {
            this.Name = name;
        }

        public GBTextBox()
        {
            if (!Designer.DesignMode)
            {
                this.AcceptsTab = true;
                this.WordWrap = false;
            }
        }

        public string Typ
        {
            get { return this._typ; }
        }

        public GBTextBox(string name, string typ, int maxlength)
            : this(typ, maxlength)
        {
            this.Name = name;
        }

        public GBTextBox(string typ, int maxlength)
            : this()
        {
            if (!Designer.DesignMode)
            {
                // The assignment inside the switch sets Typ only outside design mode, so designer
                // instances stay string boxes.
                switch (this._typ = typ)
                {
                    case "System.String":
                    case "VELVORA.Time":
                        if (maxlength >= 0 && !Designer.DesignMode)
                            this.MaxLength = maxlength;
                        // More than 256 characters makes a three-row multiline editor with a
                        // vertical scrollbar and word wrap, and sets the private flag so
                        // OnTextChanged keeps line breaks.
                        if (maxlength > 256)
                        {
                            //Fullsize (3 rows)
                            this.Height *= 3;
                            this.ScrollBars = ScrollBars.Vertical;
                            this.WordWrap = true;
                            this.Multiline = true;
                            this.multiline = true;
                        }
                        break;
                    // Decimal boxes always get 25 characters and the currency format, whatever
                    // maxlength was passed.
                    case "System.Decimal":
                        if (!Designer.DesignMode)
                        {
                            this.MaxLength = 25;
                            this.Format = "C";
                        }
                        break;
                    case "System.Single":
                    case "System.Double":
                        if (!Designer.DesignMode)
                        {
                            this.MaxLength = 20;
                            this.Format = "N2";
                        }
                        break;
                    case "System.Int32":
                        if (!Designer.DesignMode)
                            this.MaxLength = 10;
                        break;
                    case "System.Int64":
                        if (!Designer.DesignMode)
                            this.MaxLength = 19;
                        break;
                    default:
                        break;
                }
            }
        }

        protected override void WndProc(ref Message m)
        {
            // Mausrad an das Parent weiterreichen
            if (m.Msg == WMessages.WM_MOUSEWHEEL)
            {
                // The wheel message goes to the parent instead of scrolling this box, so a
                // surrounding scrollable container keeps moving.
                APIsUser32.SendMessage(this.Parent.Handle, m.Msg, m.WParam, m.LParam);
            }
            else
                base.WndProc(ref m);
        }

        protected override void OnLeave(EventArgs e)
        {
            // A modified value is parsed and written back, which reformats it, for example into
            // the culture's currency form. The write is skipped only when parsing gave null and
            // the text is neither blank nor just PostText.
            if (this.Modified)
            {
                object value = this.Text;
                if (value != null || base.Text.Trim().Length == 0 ||
                    (PostText != null && base.Text.Trim() == PostText.Trim()))
                    this.Text = value;
            }
            base.OnLeave(e);
        }

        /// <summary>
        /// Wird von Richtungstasten enable gesetzt
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.F2:
                case Keys.A | Keys.Control:
                    return true;
                case Keys.End:
                case Keys.Home:
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                    // Arrow, Home and End keys go back to a parent DataGrid when the whole text is
                    // selected, so the grid can move between cells. Tab is always left for focus
                    // navigation.
                    if (this.Parent is DataGrid &&
                        this.SelectionLength == this.TextLength)
                        return false;
                    break;
                case Keys.Tab:
                    return false;
            }

            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// Wird von A (str&A konfliktieren) und Escape enable gesetzt
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape is consumed only when there is something to undo; otherwise it reaches the
            // form as usual.
            if (keyData == Keys.Escape && this.Modified)
            {
                this.Undo();
                this.Modified = false;
                return true;
            }
            if (keyData == (Keys.A | Keys.Control))
            {
                this.SelectAll();
                return true;
            }
            if (keyData == Keys.F2)
            {
                // F2 drops any selection and puts the caret at the start.
                this.Select(0, 0);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// . und , enable gesetzt
        /// </summary>
        protected override bool ProcessKeyMessage(ref Message m)
        {
            // For non-string boxes, three specific character codes in character messages are
            // replaced before processing by the first character of the culture's decimal
            // separator. Whichever of them is typed therefore arrives as the local separator.
            if (m.Msg == 0x102 && this._typ != "System.String")
            {
                if (m.WParam == (IntPtr)46 ||
                    m.WParam == (IntPtr)44 ||
                    m.WParam == (IntPtr)58)
                    m.WParam = (IntPtr)(int)CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];
            }
            return base.ProcessKeyMessage(ref m);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (this._typ == "VELVORA.Time")
            {
                char c = e.KeyChar;
                // VELVORA.Time.Parse is fuzzy, interpretiert auch dot als :
                if (!Char.IsControl(c) && !Char.IsDigit(c) &&
                    " apm.,:".IndexOf(Char.ToLower(c)) < 0)
                {
                    e.Handled = true;
                }
            }
            else if (this._typ != "System.String")
            {
                char c = e.KeyChar;
                // Other non-string boxes accept control characters, digits, signs, comma and
                // period; any other key is swallowed.
                if (!Char.IsControl(c) && !Char.IsDigit(c) &&
                    "+-,.".IndexOf(c) < 0)
                {
                    e.Handled = true;
                }
            }
            base.OnKeyPress(e);
        }

        protected override void OnReadOnlyChanged(EventArgs e)
        {
            // Read-only boxes get a light control background so they look different from editable
            // ones.
            if (!Designer.DesignMode)
                this.BackColor = this.ReadOnly ?
                    SystemColors.ControlLight :
                    SystemColors.Window;
            base.OnReadOnlyChanged(e);
        }
    }

    /// <summary>
    /// Decimal box whose Value property reads and writes the number directly; Format defaults to
    /// "C" from the base constructor.
    /// </summary>
    public class GBCurrencyTextBox : GBTextBox
    {

        public GBCurrencyTextBox()
            : base("System.Decimal", 0)
        {
        }
        public GBCurrencyTextBox(string name)
            : base(name, "System.Decimal", 0)
        {
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public decimal Value
        {
            // Casting to Control calls the string Text, so the value is formatted with Format and
            // PostText is not appended.
            set { ((Control)this).Text = value.ToString(this.Format); }
            get
            {
                TextBox txt = this;
                // An empty box reads as 0 rather than null. PostText is removed wherever it
                // occurs, and a parse failure throws instead of beeping as the Text getter does.
                if (txt.Text.Length == 0)
                    return 0;
                string zahl = txt.Text;
                if (!String.IsNullOrEmpty(PostText))
                    zahl = zahl.Replace(PostText, "");
                return Decimal.Parse(zahl, NumberStyles.Currency);
            }
        }
    }
}
