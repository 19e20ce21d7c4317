/*
 * Shows hover tooltips for the drop-down list of a combo box of saved filter views. While active,
 * ItemToolTipMessageFilter hooks the application message loop and watches mouse-move messages
 * aimed at the combo box's drop-down list window. When the cursor lies inside that window, it
 * hands a copy of the message, readdressed to the combo box, to the shared tooltip manager.
 * GBComboBoxAnsichten turns the filter on in its constructor, supplies the tooltip text from the
 * selected filter set, and turns the filter off and disposes it when the control is disposed.
 */
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.ML;
using VELVORA.Trafo;
using static VELVORA.GEObüro.Windows.Forms.FormFilter;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class ItemToolTipMessageFilter : IMessageFilter, IDisposable
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }
        [DllImport("user32.dll", SetLastError = false)]
        public static extern int GetWindowRect(IntPtr hwnd, ref RECT rc);

        private bool disposed = false;

        /// <summary>
        /// Held weakly so the registered filter does not keep the combo box alive; once the target
        /// is collected, the filter ignores every message.
        /// </summary>
        private WeakReference comboboxWeakRef;

        private bool activeItemToolTip;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool ActiveItemToolTip
        {
            get { return activeItemToolTip; }
            set
            {
                // Removing before adding keeps the filter registered at most once, and setting
                // false only removes it. In design mode the flag changes but no filter is
                // registered or removed.
                if (activeItemToolTip != value && !Designer.DesignMode)
                {
                    Application.RemoveMessageFilter(this);
                    if (value)
                        Application.AddMessageFilter(this);
                }
                activeItemToolTip = value;
            }
        }

        /// <summary>
        /// Read once from the combo box's private dropDownHandle field by reflection and cached for
        /// later messages.
        /// </summary>
        private IntPtr listHandle = IntPtr.Zero;
        /// <summary>
        /// Last cursor position acted on, so repeated mouse-move messages at the same position are
        /// ignored.
        /// </summary>
        private Point cursorMouseMovePosition = new Point(0, 0);

        public ItemToolTipMessageFilter(ComboBox combobox)
        {
            comboboxWeakRef = new WeakReference(combobox);
        }
        public bool PreFilterMessage(ref Message m)
        {
            // After Dispose the reference is null, so any message still arriving unregisters the
            // filter.
            if (comboboxWeakRef == null)
            {
                Application.RemoveMessageFilter(this);
                return false;
            }
            if (comboboxWeakRef.IsAlive)
            {
                var combobox = (ComboBox)comboboxWeakRef.Target;
                bool messageIsMouseMove = m.Msg == 0x0200;
                bool mouseHaveMoved = cursorMouseMovePosition != Cursor.Position;
                // If there is no tooltip manager, the null-conditional yields null, which does not
                // equal false, so the filter does nothing; this also guards the later direct uses
                // of the manager.
                bool activeItemTooltipIsNotSet = GEObüroMain.ToolTipManager?.ActiveTooltipTimer == false;

                if (messageIsMouseMove && mouseHaveMoved && activeItemTooltipIsNotSet)
                {
                    cursorMouseMovePosition = Cursor.Position;

                    if (listHandle == IntPtr.Zero)
                    {
                        var field = typeof(ComboBox).GetField("dropDownHandle", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                        listHandle = (IntPtr)field.GetValue(combobox);
                    }
                    if (m.HWnd == listHandle && activeItemTooltipIsNotSet)
                    {
                        // GetWindowRect and Cursor.Position both use screen coordinates, so the
                        // cursor is compared to the rectangle directly, with the edges counting as
                        // inside.
                        var rc = new RECT();
                        GetWindowRect(listHandle, ref rc);

                        if (
                            cursorMouseMovePosition.X >= rc.left &&
                            cursorMouseMovePosition.X <= rc.right &&
                            cursorMouseMovePosition.Y >= rc.top &&
                            cursorMouseMovePosition.Y <= rc.bottom
                        )
                        {
                            GEObüroMain.ToolTipManager.CursorMouseMovePosition = new Point(Cursor.Position.X + 1, Cursor.Position.Y);
                            // The copy carries the combo box handle instead of the list's, and the
                            // original message is left unchanged.
                            Message cloneMessage = new Message()
                            {
                                HWnd = combobox.Handle,
                                LParam = m.LParam,
                                Msg = m.Msg,
                                Result = m.Result,
                                WParam = m.WParam
                            };

                            GEObüroMain.ToolTipManager.PreFilterMessage(ref cloneMessage);
                        }
                    }
                }
            }
            // Always false, so every message continues to its window whether or not a tooltip was
            // triggered.
            return false;
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // The bulk of the clean-up code is implemented in Dispose(bool)
        private void Dispose(bool disposing)
        {
            // Only an explicit Dispose unregisters the filter and drops the reference; the
            // finalizer path only marks the instance as disposed.
            if (!disposed)
            {
                if (disposing)
                {
                    Application.RemoveMessageFilter(this);
                    comboboxWeakRef = null;
                }
            }
            disposed = true;
        }

        //  Use C# destructor syntax for finalization code.
        //  This destructor will run only if the Dispose method
        //  does not get called.

        ~ItemToolTipMessageFilter()
        {
            Dispose(false);
        }
    }

    public class GBComboBoxAnsichten : ComboBox, IToolTipData
    {
        private ItemToolTipMessageFilter itemTooltipMessageFilter;
        public GBComboBoxAnsichten()
        {
            // In the designer no filter is created, so itemTooltipMessageFilter stays null, and
            // Dispose checks for that.
            if (Designer.DesignMode)
                return;
            itemTooltipMessageFilter = new ItemToolTipMessageFilter(this);
            itemTooltipMessageFilter.ActiveItemToolTip = true;
        }

        /// <summary>
        /// The point is ignored: the text always describes the selected filter set, as a name line
        /// plus a description line only when the description is non-empty. With nothing selected
        /// the text is empty, and SelectedValue must be a FilterSet or null for the cast.
        /// </summary>
        public string GetToolTipText(Point pt)
        {
            FilterSet set = (FilterSet)this.SelectedValue;
            string result = "";
            if (set != null)
            {
                result = ml.ml_string(1118, "Name") + ": " + set.Name;
                if (set.Description != "")
                {
                    result += "\n" + ml.ml_string(1316, "Beschreibung") + ": " + set.Description;
                }
            }
            return result;
        }

        public Size GetSize(Point pt)
        {
            return new Size(0, 0);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && itemTooltipMessageFilter != null)
            {
                // Deactivating first removes the filter from the message loop before it is
                // disposed.
                itemTooltipMessageFilter.ActiveItemToolTip = false;
                itemTooltipMessageFilter.Dispose();
                itemTooltipMessageFilter = null;
            }
            base.Dispose(disposing);
        }
    }
}
