/*
 * Shows a text file in a multi-line text box and writes the edited text back to the same file. The
 * file is read only when the control is first created, and the encoding found then is reused when
 * the file is written. The text is saved when the form closes with OK and the user confirms the
 * overwrite. Only the constructor that takes a file name sets the file and attaches the closing
 * handler.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.Core.Forms;

namespace VELVORA.GEObüro.Windows.Forms
{
	public class FormAbgleich : OkCancelFormOld
	{
		#region member variables
		private Container components;
		private GBMultiLineTextBox txtDatei;
		private bool isCreateControl;
		private Encoding _fileEncoding = Encoding.Default;
        private string _fileName = string.Empty;
		#endregion

		#region constructors, dispose and code generated regions
		public FormAbgleich()
		{
			InitializeComponent();
		}	
			
		public FormAbgleich(string fileName)
		{
			InitializeComponent();
            _fileName = fileName;
			// The caption from the resources is a format string; {0} becomes the part after the
			// last backslash, so "C:\a\b.txt" shows as "b.txt".
			Text = string.Format(Text, fileName.Substring(fileName.LastIndexOf("\\") + 1));
			this.Closing += new CancelEventHandler(FormAbgleich_Closing);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAbgleich));
            this.txtDatei = new VELVORA.GEObüro.Windows.Forms.Controls.GBMultiLineTextBox();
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
		#region overwritten methods
		protected override void OnCreateControl()
		{
			base.OnCreateControl ();
			if(DesignMode)
				return;
			
			// OnCreateControl can run more than once, and without this guard the file would be
			// read again and replace the user's edits.
			if(isCreateControl)
				return;

			isCreateControl = true;
			
			// The final true lets the reader detect the encoding from a byte order mark, falling
			// back to Encoding.Default when the file has none.
			using(StreamReader sr = new StreamReader(_fileName, Encoding.Default, true))
			{
				txtDatei.Text = sr.ReadToEnd();
				// CurrentEncoding is read only after ReadToEnd, because the byte order mark is
				// examined on the first read.
				_fileEncoding = sr.CurrentEncoding;
			}
		}
		#endregion
		#region event handler
		private void FormAbgleich_Closing(object sender, CancelEventArgs e)
		{
			// Saving needs both OK and a Yes, and No is the default button; if the user declines,
			// the form still closes and the edits are dropped.
			if(DialogResult == DialogResult.OK && MessageBox.Show(this, ml.ml_string(4620, "Datei wirklich überscheiben?"), ml.ml_string(4621, "Frage"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				// Passing false overwrites the file instead of appending to it.
				using(StreamWriter sw = new StreamWriter(_fileName, false, _fileEncoding))
				{
					sw.Write(txtDatei.Text);
				}
			}
		}
		#endregion
	}
}
