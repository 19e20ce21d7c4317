using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Windows.Forms
{
	/// <summary>
	/// Counterpart of GBdbImport: writes the GEObüro tables to GEObüro.xml in a chosen folder and
	/// copies the zip files of the document archive beside it, the layout GBdbImport reads.
	/// </summary>
	public class GBdbExport : ModalForm
	{
		private const string ExportDatei = "GEObüro.xml";

		private readonly TextBox textBoxVerzeichnis;
		private readonly TextBox status;
		private readonly Button startExport;

		/// <summary>
		/// From the menu (fromModule false) the dialog opens only for users with the "DB Export"
		/// right. Returns true once an export has finished.
		/// </summary>
		public static bool DoIt(bool fromModule)
		{
			if (!fromModule && !GEObüroMain.HasAufrufenRecht("DB Export"))
				return false;

			using (var form = new GBdbExport())
			{
				form.StartPosition = FormStartPosition.CenterParent;
				form.ShowDialog(GEObüroMain.gbform);
				return form.DialogResult == DialogResult.OK;
			}
		}

		public GBdbExport()
		{
			Text = "Datenbankexport";
			ClientSize = new Size(680, 420);

			textBoxVerzeichnis = new TextBox
			{
				Location = new Point(8, 8),
				Width = ClientSize.Width - 110,
				Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
				Text = GEObüroMain.GBEinstellungen.Basispfad
			};
			var buttonVerzeichnis = new Button
			{
				Text = "...",
				Location = new Point(ClientSize.Width - 96, 7),
				Width = 88,
				Anchor = AnchorStyles.Top | AnchorStyles.Right
			};
			buttonVerzeichnis.Click += (sender, e) => VerzeichnisWählen();
			status = new TextBox
			{
				Location = new Point(8, 38),
				Size = new Size(ClientSize.Width - 16, ClientSize.Height - 84),
				Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
				Multiline = true,
				ReadOnly = true,
				ScrollBars = ScrollBars.Vertical
			};
			startExport = new Button
			{
				Text = "Export starten",
				Location = new Point(8, ClientSize.Height - 38),
				Width = 148,
				Anchor = AnchorStyles.Bottom | AnchorStyles.Left
			};
			startExport.Click += (sender, e) => StartExport();

			Controls.AddRange(new Control[] { textBoxVerzeichnis, buttonVerzeichnis, status, startExport });
		}

		private void VerzeichnisWählen()
		{
			using (var dialog = new FolderBrowserDialog { Description = "Exportverzeichnis auswählen", SelectedPath = textBoxVerzeichnis.Text })
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
					textBoxVerzeichnis.Text = dialog.SelectedPath;
			}
		}

		private void StartExport()
		{
			status.Text = string.Empty;
			startExport.Enabled = false;
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				var verzeichnis = textBoxVerzeichnis.Text;
				Directory.CreateDirectory(verzeichnis);
				Export(Path.Combine(verzeichnis, ExportDatei));
				ExportDokumente(verzeichnis);
				WriteStatus("\nDatenbankexport erfolgreich abgeschlossen !");
				DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				WriteStatus(string.Format("\nAbbruch: {0}", ex.Message));
			}
			startExport.Enabled = true;
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Every user table whose name starts with "GB" goes into one DataSet, with its schema, so
		/// that the import reads the column types back.
		/// </summary>
		private void Export(string datei)
		{
			using (var dataSet = new DataSet("GEObüro"))
			{
				foreach (var tabelle in GetTabellen())
				{
					var table = new DataTable(tabelle);
					using (var adapter = GBDB.Instance.CreateDataAdapter("select * from [" + tabelle.Replace("]", "]]") + "]"))
					{
						adapter.Fill(table);
					}
					dataSet.Tables.Add(table);
					WriteStatus(string.Format("{0}: {1} Zeilen werden exportiert", tabelle, table.Rows.Count));
				}
				dataSet.WriteXml(datei, XmlWriteMode.WriteSchema);
			}
		}

		private static string[] GetTabellen()
		{
			var tabellen = new DataTable();
			using (var adapter = GBDB.Instance.CreateDataAdapter("select name from sysobjects where xtype = 'U' and name like 'GB%' order by name"))
			{
				adapter.Fill(tabellen);
			}
			return tabellen.Rows.Cast<DataRow>().Select(r => (string)r[0]).ToArray();
		}

		/// <summary>
		/// The archive of the document store (zip files in the Ablage folder) is copied as it is.
		/// </summary>
		private void ExportDokumente(string verzeichnis)
		{
			var ablage = GEObüroMain.GBEinstellungen.Ablage;
			if (string.IsNullOrEmpty(ablage) || !Directory.Exists(ablage))
				return;

			WriteStatus("\nExportiere Dokumentenarchiv");
			foreach (var zip in Directory.GetFiles(ablage, "*.zip"))
			{
				File.Copy(zip, Path.Combine(verzeichnis, Path.GetFileName(zip)), true);
				WriteStatus(Path.GetFileName(zip));
			}
		}

		private void WriteStatus(string s)
		{
			status.AppendText(s.Replace("\n", "\r\n") + "\r\n");
			Application.DoEvents();
			Cursor.Current = Cursors.WaitCursor;
		}
	}
}
