/*
 * Lets the user edit a text file in a multi-line text box and, on confirmation, write it back in
 * the encoding it was read with. The file-name constructor stores the path, puts the bare file
 * name into the title and subscribes the closing handler; the parameterless one only runs the
 * designer setup. OnCreateControl reads the whole file into the box once. When the dialog closes
 * with OK, the closing handler asks the user and then overwrites the file with the box's text.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.Core.Forms;
using System.Diagnostics .CodeAnalysis;

namespace VELVORA.GEObüro.Windows.Forms
{
    /// <summary>
    /// Summary description for FormAbgleich.
    /// </summary>
    [ComVisible(false)]
    [ExcludeFromCodeCoverage]
    public class FormAbgleich : OkCancelFormOld
    {
        private System.ComponentModel.Container components = null;
        private GBMultiLineTextBox txtDatei;
        string _fileName = string.Empty;
        /// <summary>
        /// Holds the fallback until the file is read, then the encoding detected on reading, so
        /// saving keeps the file's original encoding.
        /// </summary>
        System.Text.Encoding _fileEncoding = System.Text.Encoding.Default;
        /// <summary>
        /// Guards OnCreateControl so the file is loaded only once, even if the handle is created
        /// again.
        /// </summary>
        bool isCreateControl;
        public FormAbgleich()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            
        }
        public FormAbgleich(string fileName)
        {
            InitializeComponent();
            _fileName = fileName;
            // The resource title acts as a format string for the bare file name, e.g.
            // "C:\daten\a.txt" gives "a.txt"; with no backslash, LastIndexOf returns -1 and the
            // whole name is used.
            Text = string.Format(Text, fileName.Substring(fileName.LastIndexOf(@"\") + 1));
            Closing += new CancelEventHandler(FormAbgleich_Closing);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }

            }
            base.Dispose( disposing );
        }
		
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAbgleich));
            this.txtDatei = new GBMultiLineTextBox();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            // 
            // txtDatei
            // 
            this.txtDatei.AcceptsReturn = true;
            resources.ApplyResources(this.txtDatei, "txtDatei");
            this.txtDatei.Name = "txtDatei";
            // 
            // FormAbgleich
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.txtDatei);
            this.Name = "FormAbgleich";
            this.Controls.SetChildIndex(this.txtDatei, 0);
            this.Controls.SetChildIndex(this.buttonOk, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (DesignMode) return;
            if (isCreateControl) return;
            isCreateControl = true;
            // The true argument lets the reader detect the encoding from a byte order mark and use
            // the default encoding when there is none.
            using (StreamReader sr = new StreamReader(_fileName, System.Text.Encoding.Default, true))
            {
	            txtDatei.Text = sr.ReadToEnd();
	            // Read after ReadToEnd, because detection only happens once the reader has read
	            // data.
	            _fileEncoding = sr.CurrentEncoding;
            }
        }

        private void FormAbgleich_Closing(object sender, CancelEventArgs e)
        {
            // Only an OK result triggers the question, and No is the default button. Answering No
            // still lets the form close, just without saving.
            if (DialogResult == DialogResult.OK)
                if (MessageBox.Show(this, ml.ml_string(4620, "Datei wirklich überscheiben?"), ml.ml_string(4621, "Frage"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    // save file
                    using (StreamWriter sw = new StreamWriter(_fileName, false, _fileEncoding))
                    {
                        // The writer was opened with append set to false, so the file is replaced
                        // completely rather than extended.
                        sw.Write(txtDatei.Text);
                    }
                }
        }

    }
}
