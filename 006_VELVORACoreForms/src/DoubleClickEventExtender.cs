/*
 * Turns two Click calls within the system double-click time into one DoubleClick event. After
 * firing, the timestamp is cleared, so a third quick click starts a new pair.
 */
using System;
using System.Windows.Forms;

namespace VELVORA.Core.Forms {
    public class DoubleClickEventExtender {
		private DateTime t = DateTime.MinValue;

        public event EventHandler DoubleClick;

		public void Reset() {
			t = DateTime.MinValue;
        }
        public void Click(Control control, EventArgs e) {
			if (t.AddMilliseconds(SystemInformation.DoubleClickTime) > DateTime.Now && t != DateTime.MinValue) {
				// restliche WM_CLICK und WM_DBLCLICK-Events zwischen doppeltem WM_LBUTTONDOWN löschen
				t = DateTime.MinValue;
				// ursprünglichen WM_DBLCLICK-Event auslösen
				OnDoubleClick(control, e);
				return;
			} else {
				t = DateTime.Now;
			}	
		}

        protected virtual void OnDoubleClick(Object sender, EventArgs e) {
            DoubleClick?.Invoke(sender, e);
        }
    }
}
