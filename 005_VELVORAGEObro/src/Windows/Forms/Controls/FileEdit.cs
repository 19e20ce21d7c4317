/*
 * Holds a file path in Text and fills it from a file dialog on picture click or from a dropped
 * file, raising FileSelected after either. Only the dialog updates Directory. Directory is what
 * Settings saves and restores.
 */
using System;
using System.Windows.Forms;
using ml = VELVORA.GEObüro.ML.ml;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class FileEdit : VELVORA.GEObüro.Controls.PictureEdit, VELVORA.Core.Contracts.Settings.ISettings
	{
		public event Action FileSelected;

		public FileEdit() : base(5)
		{
			this.DragEnter += FileEdit_DragEnter;
			this.DragDrop += FileEdit_DragDrop;
			// Drops are switched on after the handlers are attached; with AllowDrop false WinForms
			// never raises DragEnter or DragDrop.
			this.AllowDrop = true;
		}

		protected override void OnPictureClick(object sender, EventArgs e)
		{
			if (ReadOnly == false)
			{
				// OnlyOpen defaults to true, so a save dialog appears only when a caller sets it
				// to false.
				var dialog = OnlyOpen == false ? (FileDialog) new SaveFileDialog() : new OpenFileDialog();
				dialog.InitialDirectory = Directory;
				dialog.FileName = Text;
				// For Extention "pdf" the filter becomes "*.pdf|*.pdf". An empty extension leaves
				// the dialog without a filter or default extension.
				if (Extention != "")
				{
					dialog.AddExtension = true;
					dialog.DefaultExt = Extention;
					dialog.Filter = "*." + Extention + "|*." + Extention;
				}

				if (dialog.ShowDialog() == DialogResult.OK)
				{
					Text = dialog.FileName;
					// The chosen folder becomes the next dialog's start folder and the value
					// persisted through Settings.
					Directory = System.IO.Path.GetDirectoryName(dialog.FileName);
					FileSelected?.Invoke();
				}
			}
		}

		public bool OnlyOpen { get; set; } = true;

		public string Extention { get; set; } = "";

		public string Directory { get; set; } = "";

		private void FileEdit_DragEnter(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
			{
				// Only file drops get an effect; other drags keep the default None and are
				// refused.
				e.Effect = DragDropEffects.All;
			}
		}

		private void FileEdit_DragDrop(object sender, DragEventArgs e)
		{
			var files = (string[]) e.Data.GetData(DataFormats.FileDrop);
			// A drop of several files is rejected with a message. A single file sets Text but
			// leaves Directory unchanged.
			if (files.Length > 1)
			{
				MessageBox.Show(ml.ml_string(2480, "Unterstützt nur einzelne Dateien. Zippen sie zunächst die Auswahl!"));
			}
			else
			{
				Text = files[0];
				FileSelected?.Invoke();
			}
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			if (System.IO.File.Exists(Text))
			{
				System.Diagnostics.Process.Start(Text);
			}

			base.OnDoubleClick(e);
		}

		public object Settings
		{
			get => Directory;
			set
			{
				// Values that are not strings are ignored and Directory is kept.
				if (value is string)
				{
					Directory = value as string;
				}
			}
		}
	}
}
