using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using VELVORA.Core.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms.Controls {
	/// <summary>Ein TabPage, das sich sperren lässt</summary>
	public class GBTabPage : TabPage {
        #region Win32

        [DllImport("user32.dll")]
		private static extern bool EnableWindow(IntPtr hWnd, bool bEnable);

		#endregion


        private bool enable = true;
        /// <summary>Gibt an ob das Tabblatt anwählbar ist oder nicht</summary>
        [DefaultValue(true)]
        public bool Enable
        {
            get { return enable; }
            set {
				// The native call runs only on a real change; reading Handle creates the window
				// handle if it does not exist yet.
				if (enable != value) {
					enable = value;
					EnableWindow(Handle, value);
				}
			}
		}

		public GBTabPage() {
			// Der Hintergrund der ganzen Page ist grau, ohne diese Zeile kommt ein weiß durch.
			if(!DesignMode)
				UseVisualStyleBackColor = true;
		}

		protected override void OnControlAdded(ControlEventArgs e) {
			base.OnControlAdded(e);
			// Only GBControl children are wired to the nearest GBObjekt ancestor; if none exists
			// when the control is added, no handler is attached.
			if(e.Control is GBControl) {
				Control ctrlParent = Parent;
				while(ctrlParent != null && !(ctrlParent is GBObjekt)) ctrlParent = ctrlParent.Parent;
				if(ctrlParent != null)
					((GBControl)e.Control).Selected += ((GBObjekt)ctrlParent).GBObjekt_Selected;
			}
		}
	}
}
