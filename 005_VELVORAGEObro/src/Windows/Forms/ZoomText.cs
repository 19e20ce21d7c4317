/*
 * Modal window for viewing and editing a text box's value in a larger editor. ZoomStart is a
 * context-menu handler: it finds the text box the menu was opened on, copies its text into the
 * zoom form, shows the form, and afterwards copies the selection back. Text reaches the source box
 * only through OK, so Cancel leaves the text untouched, while the selection is copied back either
 * way. The source box is kept in referenz for OnVisibleChanged and the OK handler.
 */
using VELVORA.Core.Forms;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Control = System.Windows.Forms.Control;
using GBButton = VELVORA.Core.Forms.Controls.GBButton;
using GBMultiLineTextBox = VELVORA.GEObüro.Windows.Forms.Controls.GBMultiLineTextBox;
using GBPanel = VELVORA.Core.Forms.GBPanel;

namespace VELVORA.GEObüro.Windows.Forms
{
    /// <summary>
    /// Projekt: GEObüro
    /// Klasse: ZoomText Formular zur Anzeige langer Texte
    /// </summary>
    public class ZoomText : VELVORA.Core.Forms.ModalForm
    {
        private System.Windows.Forms.TextBox referenz;
        private GBMultiLineTextBox textBox1;
        private VELVORA.Core.Forms.GBPanel panel1;
        protected GBButton buttonCancel;
        protected GBButton buttonOk;
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.Container components;

        public ZoomText()
        {
            // Erforderlich f??r die Windows Form-Designerunterst??tzung
            InitializeComponent();
        }

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                {
                    components.Dispose();
                }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode f??r die Designerunterst??tzung. Der Inhalt der
        /// Methode darf nicht mit dem Code-Editor ge??ndert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZoomText));
            this.textBox1 = new Controls.GBMultiLineTextBox();
            this.panel1 = new Core.Forms.GBPanel();
            this.buttonCancel = new Core.Forms.Controls.GBButton();
            this.buttonOk = new Core.Forms.Controls.GBButton();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.AcceptsReturn = true;
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.Name = "textBox1";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Controls.Add(this.buttonOk);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // ZoomText
            // 
            this.AcceptButton = this.buttonOk;
            this.CancelButton = this.buttonCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.panel1);
            this.Name = "ZoomText";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        protected override bool ProcessKeyPreview(ref Message m)
        {
            // A previewed message with this message code and character value clicks OK in code.
            // Result is set to 1, but the message is still passed on to the base.
            if (m.Msg == 0x102 && m.WParam == (IntPtr)10)
            {
                buttonOk.PerformClick();
                m.Result = (IntPtr)1;
            }
            return base.ProcessKeyPreview(ref m);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                // Puts the caret where it was in the source box, with nothing selected. referenz
                // must be set before the form becomes visible, as ZoomStart does.
                textBox1.SelectionStart = referenz.SelectionStart;
                textBox1.SelectionLength = 0;
            }
        }

        public static void ZoomStart(object sender, EventArgs e)
        {
            // Works only when the sender is a MenuItem placed directly in a ContextMenu that was
            // opened on a TextBox; any other arrangement fails these casts.
            System.Windows.Forms.TextBox textbox = (System.Windows.Forms.TextBox)((ContextMenu)((MenuItem)sender).Parent).SourceControl;

            ZoomText zoomView = new ZoomText();
            zoomView.StartPosition = FormStartPosition.CenterParent;
            // A string Tag serves as the caption; otherwise the control's Name is used.
            if (textbox.Tag is string)
            {
                zoomView.Text = (string)textbox.Tag;
            }
            else
            {
                zoomView.Text = textbox.Name;
            }
            // Capitalises the first letter, so "bemerkung" becomes "Bemerkung". Captions of one
            // character or none are left unchanged.
            if (zoomView.Text.Length > 1)
            {
                zoomView.Text = zoomView.Text.Substring(0, 1).ToUpper() + zoomView.Text.Substring(1);
            }
            zoomView.referenz = textbox;
            zoomView.textBox1.Text = textbox.Text;
            // Blocks until the dialog closes, so the lines below see the zoom box's final
            // selection.
            zoomView.ShowDialog(textbox.FindForm());
            // The selection is copied back whether the dialog ended with OK or Cancel.
            zoomView.referenz.SelectionStart = zoomView.textBox1.SelectionStart;
            zoomView.referenz.SelectionLength = zoomView.textBox1.SelectionLength;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // This is the only path by which the edited text reaches the source box.
            referenz.Text = (string)textBox1.Text;
        }
    }
}
