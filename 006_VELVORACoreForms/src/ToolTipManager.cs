/*
 * Shows a floating tooltip when the mouse rests over a text box, button, combo box, button edit or
 * IToolTipData control. As an application-wide message filter, it reacts to each mouse move by
 * hiding any tooltip, recording the cursor position and window handle, and restarting a one-second
 * timer. When the timer fires with the cursor unmoved and the control's form focused, ShowToolTip
 * measures the text and shows it only if it would not fit the control. Each construction replaces
 * the static Instance, and Shutdown removes the filter when the main form is disposed.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using VELVORA.Core.Forms.Editors;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors;
using VELVORA.Core.Contracts;

namespace VELVORA.Core.Forms {
    public class ToolTipManager : IMessageFilter {
        public static ToolTipManager Instance { get; set; }
        /// <summary>
        /// Stays true while the tick handler runs, so mouse moves during it don't restart the
        /// delay.
        /// </summary>
        public bool ActiveTooltipTimer { get; set; }
        [DefaultValue(true)]
        public bool ActiveTooltip {
            get { return activeTooltip; }
            set {
                activeTooltip = value;
                if (!activeTooltip)
                    HideToolTip();
            }
        }
        public Timer ToolTipTimer { get; private set; } = new Timer();
        public ExtendedToolTip ToolTip { get; private set; } = new ExtendedToolTip();
        public ToolTipManager(Form mainForm) {
            // In design mode nothing is attached, but Instance is still set.
            if (!System.Windows.Forms.Designer.DesignMode) {
                Application.AddMessageFilter(this);
                ToolTipTimer.Interval = 1000;
                ToolTipTimer.Tick += new EventHandler(waitToAppear_Tick);
                this.mainForm = mainForm;
                mainForm.Deactivate += (_, __) => HideToolTip();
                mainForm.Disposed += (_, __) => Shutdown();
            }
            Instance = this;
        }
        private bool activeTooltip = true;
        private Form mainForm;
        public Point CursorMouseMovePosition;
        public IntPtr ControlMouseMoveHndl;
        public void HideToolTip() {
            ToolTip.Hide();
            ToolTipTimer.Stop();
        }
        private void waitToAppear_Tick(object sender, EventArgs e) {
            ActiveTooltipTimer = true;
            ToolTipTimer.Stop();
            // The tooltip shows only if the cursor is still at the recorded point and the form of
            // the window that got the last move holds focus.
            if (CursorMouseMovePosition == Cursor.Position && (Control.FromChildHandle(ControlMouseMoveHndl)?.FindForm()?.ContainsFocus ?? false))
                ShowToolTip(CursorMouseMovePosition, Control.FromChildHandle(ControlMouseMoveHndl));
            ActiveTooltipTimer = false;
        }
        public bool PreFilterMessage(ref System.Windows.Forms.Message m) {
            // Only a move to a new cursor position counts, so repeated messages at one point don't
            // reset the delay.
            if (activeTooltip && m.Msg == 512 /* WM_MOUSEMOVE */ && CursorMouseMovePosition != Cursor.Position && !ActiveTooltipTimer) {
                CursorMouseMovePosition = Cursor.Position;
                HideToolTip();
                // Windows that aren't .NET controls start no timer.
                if (Control.FromChildHandle(m.HWnd) != null) {
                    ControlMouseMoveHndl = m.HWnd;
                    ToolTipTimer.Start();
                }
            } else if (m.Msg == 516 /* WM_RBUTTONDOWN */)
                HideToolTip();
            return false;
        }
        public void ShowToolTip(Point position, Control control) {
            if (control is GridControl || control is EditorWrapperControl)
                return;
            // A panel inside a combo box is treated as the combo box itself.
            if (control is Panel || control is PanelControl)
                if (control.Parent is ComboBox)
                    control = control.Parent;
            if (control != null)
                if (control is TextBox || control is Button || control is ComboBox || control is IToolTipData || control is ButtonEdit) {
                    string toolTipText = "";
                    Size size = control.Size;
                    toolTipText = control.Text;
                    if (toolTipText != null)
                        toolTipText = toolTipText.Replace("&", "");
                    // A control or its direct parent implementing IToolTipData supplies text and
                    // size for the cursor point; if that throws, the exception message is shown
                    // instead.
                    IToolTipData toolTipData = control as IToolTipData ?? control.Parent as IToolTipData;
                    if (toolTipData != null) {
                        try {
                            toolTipText = toolTipData.GetToolTipText(position);
                            size = toolTipData.GetSize(position);
                        } catch (Exception ex) {
                            toolTipText = ex.Message;
                        }
                    }
                    if (toolTipText?.Length > 0) {
                        toolTipText = wrapText(toolTipText);
                        SizeF sizeF;
                        using (Graphics graphics = Graphics.FromHwnd(control.Handle))
                            sizeF = graphics.MeasureString(toolTipText, ToolTip.Font);
                        // The tooltip appears only when the measured text overflows the reference
                        // size, e.g. 120 px of text in an 80 px wide box.
                        if (sizeF.Width > size.Width || sizeF.Height > size.Height) {
                            ToolTip.Size = new Size((int)sizeF.Width + 4, (int)sizeF.Height + 4);
                            if (Cursor.Current != (Cursor)null) {
                                // The tooltip is placed below the cursor and pulled back inside
                                // the main form's screen, e.g. a right edge of 1920 and a width of
                                // 300 put X at 1620 at most.
                                position.Y += Cursor.Current.Size.Height;
                                Rectangle bounds = Screen.GetBounds(mainForm);
                                if (position.X + ToolTip.Size.Width > bounds.X + bounds.Width)
                                    position.X = bounds.X + bounds.Width - ToolTip.Size.Width;
                                if (position.Y + ToolTip.Size.Height > bounds.Y + bounds.Height)
                                    position.Y = bounds.Y + bounds.Height - ToolTip.Size.Height;
                                ToolTip.Location = position;
                                ToolTip.Text = toolTipText;
                                ToolTip.ShowFloating();
                            }
                        }
                    }
                    // Removing the handler first keeps at most one LostFocus handler per control.
                    control.LostFocus -= new EventHandler(Control_LostFocus);
                    control.LostFocus += new EventHandler(Control_LostFocus);
                }
        }
        private void Control_LostFocus(object sender, EventArgs e) {
            ((Control)sender).LostFocus -= new EventHandler(Control_LostFocus);
            HideToolTip();
        }
        /// <summary>
        /// Cuts each line into pieces of at most 50 characters: a 120-character line gives two
        /// 50-character lines and one of 20.
        /// </summary>
        private string wrapText(string text) {
            int maxLineLength = 50;
            StringWriter stringWriter = new StringWriter();
            StringReader stringReader = new StringReader(text);
            string line;
            while ((line = stringReader.ReadLine()) != null)
                if (line.Length < maxLineLength)
                    stringWriter.WriteLine(line);
                else {
                    int lineCount = line.Length / maxLineLength;
                    for (int index = 0; index < lineCount; ++index)
                        stringWriter.WriteLine(line.Substring(index * maxLineLength, maxLineLength));
                    if (lineCount * maxLineLength < line.Length)
                        stringWriter.WriteLine(line.Substring(lineCount * maxLineLength));
                }
            StringBuilder stringBuilder = stringWriter.GetStringBuilder();
            // Trims the final two characters, the line ending left by the last WriteLine.
            if (stringBuilder.Length > 0)
                stringBuilder.Length -= 2;
            return stringWriter.ToString();
        }
        public void Shutdown() {
            ToolTipTimer.Stop();
            ToolTipTimer.Tick -= new EventHandler(waitToAppear_Tick);
            Application.RemoveMessageFilter(this);
        }
    }
}
