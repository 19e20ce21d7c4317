/*
 * Shows a tooltip for the control under the mouse when that control implements IToolTipData and
 * the pointer rests for about a second. The constructor installs a Win32 mouse hook on the current
 * thread, so each mouse message runs MouseHookProc. MouseHookProc walks from the form down to the
 * deepest control at the cursor, hides the tooltip, and starts or stops a timer. When the timer
 * ticks, the cursor must still be at the point the hook last recorded; only then is the control's
 * text fetched and shown. Dispose removes the hook.
 */
using VELVORA.Core.Contracts;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Components
{
    public class ExtendedToolTip : IDisposable
    {
        private int hHook;
        public const int WH_MOUSE = 7;

        /// <summary>
        /// Holding the hook delegate in a field keeps it reachable for the garbage collector while
        /// native code holds a pointer to it.
        /// </summary>
        HookProc MouseHookProcedure;
        Form form;
        /// <summary>
        /// Last mouse position reported by the hook, in screen coordinates, which waitToAppear_Tick
        /// compares with the cursor.
        /// </summary>
        POINT currPoint;

        System.Windows.Forms.Timer waitToAppear = new System.Windows.Forms.Timer();
        ToolTip toolTip = new ToolTip();

        /// <summary>
        /// Control found under the cursor by the last hook call, or null when that control does not
        /// implement IToolTipData.
        /// </summary>
        IToolTipData toolTipData;

        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern int SetWindowsHookEx(int idHook, HookProc lpfn, nint hInstance, int threadId);
        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern bool UnhookWindowsHookEx(int idHook);
        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern int CallNextHookEx(int idHook, int nCode, nint wParam, nint lParam);
        [DllImport("kernel32.dll")]
        private static extern int GetCurrentThreadId();

        /// <summary>
        /// The hook is installed for the thread that runs this constructor, so only that thread's
        /// mouse messages reach MouseHookProc.
        /// </summary>
        public ExtendedToolTip(Form form)
        {
            this.form = form;

            this.hook(true);

            this.waitToAppear.Interval = 1000;
            this.waitToAppear.Tick += new EventHandler(waitToAppear_Tick);

            // With zero delays the tooltip appears as soon as it is activated, so the waiting is
            // done by waitToAppear alone.
            this.toolTip.AutomaticDelay = 0;
            this.toolTip.InitialDelay = 0;
        }
        public void Dispose()
        {
            this.hook(false);

            GC.SuppressFinalize(this);
        }

        private void hook(bool active)
        {
            if (active && hHook == 0)
            {
                MouseHookProcedure = new HookProc(MouseHookProc);
                // A zero module handle together with a thread id gives a hook local to that
                // thread.
                hHook = SetWindowsHookEx(
                            WH_MOUSE,
                            MouseHookProcedure,
                            (nint)0,
                            GetCurrentThreadId());
            }
            else
            {
                UnhookWindowsHookEx(hHook);
                hHook = 0;
            }
        }

        public int MouseHookProc(int nCode, nint wParam, nint lParam)
        {
            MouseHookStruct MyMouseHookStruct = (MouseHookStruct)Marshal.PtrToStructure(lParam, typeof(MouseHookStruct));
            // Negative codes are passed on untouched, as the hook contract requires.
            if (nCode < 0)
            {
                return CallNextHookEx(hHook, nCode, wParam, lParam);
            }

            this.currPoint = MyMouseHookStruct.pt;
            Control activeControl = form;
            Control currParent = null;

            Point screenPoint = Cursor.Position;
            Point currPoint = screenPoint;
            // Find out who is the current "active" Control within scope of the form
            do
            {
                currParent = activeControl;
                currPoint = currParent.PointToClient(screenPoint);
                // Example with form, panel and textbox: the first pass finds the panel, which has
                // children. The second pass converts the screen point to panel coordinates and
                // finds the textbox, which has no children, so the loop ends there. Over an empty
                // spot of the panel the result is null, and the panel is used instead.
                activeControl = activeControl.GetChildAtPoint(currPoint);
            } while (activeControl != null && activeControl.Parent != activeControl && activeControl.HasChildren);
            // If the current Control is null take the contianer as the "active" Control
            if (activeControl == null)
            {
                activeControl = currParent;
            }

            this.toolTipData = activeControl as IToolTipData;
            // Every mouse message hides a visible tooltip until the pointer rests again.
            this.toolTip.Active = false;
            if (this.toolTipData != null)
            {
                this.waitToAppear.Start();
            }
            else
            {
                this.waitToAppear.Stop();
            }

            // The message is always passed on, so other hooks and the target control still receive
            // it.
            return CallNextHookEx(hHook, nCode, wParam, lParam);
        }

        private void waitToAppear_Tick(object sender, EventArgs e)
        {
            this.waitToAppear.Stop();
            Point currPt = Cursor.Position;
            Point mousePt = new Point(this.currPoint.x, this.currPoint.y);
            // Equal points mean the pointer has not moved since the last hook call, because a move
            // would have run the hook and updated currPoint.
            if (currPt.Equals(mousePt) && this.toolTipData != null)
            {
                if (this.toolTipData is Control ctl)
                {
                    this.toolTip.SetToolTip(ctl, this.toolTipData.GetToolTipText(currPt));
                    this.toolTip.Active = true;
                }
            }
        }


        [StructLayout(LayoutKind.Sequential)]
        public class POINT
        {
            public int x;
            public int y;
        }

        [StructLayout(LayoutKind.Sequential)]
        public class MouseHookStruct
        {
            public POINT pt;
            public int hwnd;
            public int wHitTestCode;
            public int dwExtraInfo;
        }

        public delegate int HookProc(int nCode, nint wParam, nint lParam);
    }
}
