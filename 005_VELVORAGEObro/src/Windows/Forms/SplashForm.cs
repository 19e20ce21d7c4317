/*
 * A borderless splash window that shows an embedded PNG above a progress bar, which startup code
 * advances step by step. On Load it sizes the form to the image plus the bar. Reinit resets the
 * bar for a new number of steps, and NextStep advances it by one and lets the window repaint while
 * the caller keeps the UI thread busy.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms
{
	public class SplashForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		private PictureBox pictureBox;
		private DevExpress.XtraEditors.ProgressBarControl progressBarControl;
		private GBLabel gbLabel1;

		public SplashForm()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
		}

		private void SplashForm_Load(object sender, EventArgs e)
		{
			using (var s = typeof(GEObüro.Forms.SplashScreen).Assembly.GetManifestResourceStream("VELVORA.GEObüro.Forms.Splashscreen.png"))
			{
				Image image;
				// The image is copied into a new Bitmap because an image from Image.FromStream
				// needs its stream to stay open, and this stream is disposed at the end of the
				// using block.
				using (Image loaded = Image.FromStream(s))
					image = new Bitmap(loaded);
				pictureBox.Image = image;
				// The form is as tall as the image plus the progress bar, and as wide as the
				// image.
				this.Height = image.Height + progressBarControl.Height;
				this.Width = image.Width;
			}
			gbLabel1.Visible = false;
		}

		/// <summary>
		/// This is 20, as set in the designer, until Reinit changes it.
		/// </summary>
		public int ProgressMaximum => progressBarControl.Properties.Maximum;

	    public int ProgressPosition
		{
			get => progressBarControl.Position;
	        set => progressBarControl.Position=value;
	    }

		/// <summary>
		/// For example, Reinit(5) followed by five NextStep calls fills the bar, since the designer
		/// sets Step to 1.
		/// </summary>
		public void Reinit(int steps)
		{
			progressBarControl.Position = 0;
			progressBarControl.Properties.Maximum = steps;
		}

		public void NextStep()
		{
			this.BringToFront();
			progressBarControl.PerformStep();
			// Processes pending window messages, including paint, so the bar is redrawn during
			// long startup work.
			System.Windows.Forms.Application.DoEvents();
		}

		/// <summary>
		/// Die benutzten Ressourcen bereinigen.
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

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashForm));
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.progressBarControl = new DevExpress.XtraEditors.ProgressBarControl();
			this.gbLabel1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.progressBarControl.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox
			// 
			resources.ApplyResources(this.pictureBox, "pictureBox");
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.TabStop = false;
			// 
			// progressBarControl
			// 
			resources.ApplyResources(this.progressBarControl, "progressBarControl");
			this.progressBarControl.Name = "progressBarControl";
			this.progressBarControl.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
			this.progressBarControl.Properties.EndColor = System.Drawing.Color.Green;
			this.progressBarControl.Properties.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Style3D;
			this.progressBarControl.Properties.Maximum = 20;
			this.progressBarControl.Properties.ProgressViewStyle = DevExpress.XtraEditors.Controls.ProgressViewStyle.Solid;
			this.progressBarControl.Properties.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.progressBarControl.Properties.Step = 1;
			// 
			// gbLabel1
			// 
			this.gbLabel1.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("gbLabel1.Appearance.BackColor")));
			this.gbLabel1.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("gbLabel1.Appearance.Font")));
			this.gbLabel1.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("gbLabel1.Appearance.ForeColor")));
			resources.ApplyResources(this.gbLabel1, "gbLabel1");
			this.gbLabel1.Name = "gbLabel1";
			// 
			// SplashForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ControlBox = false;
			this.Controls.Add(this.gbLabel1);
			this.Controls.Add(this.pictureBox);
			this.Controls.Add(this.progressBarControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "SplashForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.SplashForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.progressBarControl.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
