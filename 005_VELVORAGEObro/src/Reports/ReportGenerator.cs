using VELVORA.Core;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.Drucken;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace VELVORA.GEObüro.Reports
{
    /// <summary>
    /// Die Klasse ReportGenerator enthält alle Funktionen für Reports
    /// </summary>
	public class ReportGenerator : IReportGenerator
	{
		private readonly Control control;
		private readonly IReportInfo info;

		public bool Utf8;

		/// <summary>
		/// Wird durch ein Sender Ereignis aufgerufen, um den Reportwriter zu initialisieren. 
        /// Wird zu dejem Zeitpunkt aufgerufen, an dem der Reportwriter schon einige default 
        /// werte gesetzt hat, es aber noch nicht gefüllt wurde (ReportWriter.Init() wurde noch
        /// nicht aufgerufen).
		/// </summary>
		public event ModelEventHandler<ReportWriter> InitializeReportWriter;

		/// <summary>
		/// Wird per Ereignis aufgerufen um vom den Formularen, die den ReportGeneratoren 
        /// benutzen die Formulardaten in den ReportWriter zu schreiben.
		/// </summary>
		public event ModelEventHandler<ReportWriter> WriteContent;

		//---------------------------------------------
		public ReportGenerator(Control control, IReportInfo info)
		//---------------------------------------------
		{
			this.info = info;
			this.control = control;
		}

        // ------------------------------------------------------------
		public void Generate(bool createDruckItem)
		// ------------------------------------------------------------
		{

			// true uses the fixed preview file, so each preview overwrites the previous one; false
			// builds the name from ReportInfo.FileName.
			string path = GetReportFilePath(createDruckItem);

            ReportWriter rp = new ReportWriter(path);
            rp.Utf8 = Utf8;

			// Errors during initialisation are not caught here; only errors while writing lead to
			// the file being deleted.
			InitReport(rp);

			try
			{
				WriteReport(rp);

				rp.Close();
			}
			catch
			{
				// The error is not passed on. The file is closed and deleted, so the File.Exists
				// check below skips both opening and filing.
				rp.Close();

				// Auftrag soll nicht in Druckliste, da Report mit Fehler.
				// Der fehlerhafte Report wird gelöscht.
				File.Delete(path);
			}

			if (File.Exists(path))
			{
				if (createDruckItem)
				{
					// Preview only: the file is opened and no print job is recorded.
					Process.Start(path);
				}
				else
				{
					// The direct cast requires the control to sit on a FormDetail; any other form
					// type throws InvalidCastException.
					FormDetail form = (FormDetail)control.FindForm();
					DruckBezugErmittler bezugErmittler = new DruckBezugErmittler();

					object oAuftrag = bezugErmittler.GetDrucklistenAuftragId(form, rp.Auftrag);
					object oAdresse = bezugErmittler.GetDrucklistenAdresseId(form);

					int? Id = DokumentenManagement.Instance.AddAsPrintJob(path, info.Titel + " - Report erzeugt.", false, DateTime.Now, null);

                    // Without an id from document management, no print order is added and the file
                    // remains in the temp folder.
                    if (Id.HasValue)
					{
						DruckManager.Instance.AddDruckAuftrag(Id, info.Druckart, oAuftrag, oAdresse, null, false, info.SofortLöschen);
					}
				}
            }
		}

		private string GetReportFilePath(bool voransicht)
		{
			if (voransicht == false)
				return GetReportErzeugenFilePath();
			else
				return GetReportVoransichtFilePath();
		}

		private string GetReportErzeugenFilePath()
		{
			string path = GEObüroMain.TempVerzeichnis;
			string fileName = info.FileName + ".htm";

            // Characters that are not valid in a file name are replaced using "_".
            fileName = Core.IO.FileManager.GetValidFileNameFrom(fileName, "_");

            return Path.Combine(path, fileName);
		}

        private string GetReportVoransichtFilePath()
        {
            string path = GEObüroMain.TempVerzeichnis + "voransicht.htm";
            return path;
        }

		private void InitReport(ReportWriter rp)
		{
			// The title is set first and handlers run before Init, so they can change writer
			// settings before any content is written.
			rp.Titel = info.Titel + " " + info.Element + " " + info.Kategorie;
			OnInitializeReportWriter(rp);
			rp.Init();
		}

		private void WriteReport(ReportWriter rp)
		{
			// Input fields come first; WriteContent handlers append after the field table.
			rp.OpenTag("table");
			rp.WritePaar(control);
			rp.CloseTag();

			OnWriteContent(rp);
		}	

		protected virtual void OnInitializeReportWriter(ReportWriter reportWriter)
		{
			InitializeReportWriter?.Invoke(this, new EventArgs<ReportWriter>(reportWriter));
		}

        protected virtual void OnWriteContent(ReportWriter reportWriter)
        {
            WriteContent?.Invoke(this, new EventArgs<ReportWriter>(reportWriter));
        }
    }	
}
