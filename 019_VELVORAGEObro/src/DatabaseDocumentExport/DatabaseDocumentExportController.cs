/*
 * Moves documents from SQL Server filestream storage into the zip storage, up to a chosen date.
 * The constructor checks that filestream is active and that the first storage folder exists, then
 * creates the commands. ExportCommand can only run once ArchiveToDate is set. Each document is
 * first marked as exported, then written to a temp file and inserted into the zip storage, and
 * finally removed from the filestream. Errors on one document are logged and the loop moves on.
 * Progress events wrap the loop, and AbortCommand stops it between documents.
 */
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Dokumente;
using System;
using System.IO;

namespace VELVORA.GEObüro.DatabaseDocumentExport
{
	public class DatabaseDocumentExportController : IProgressInfo
	{
		private readonly ZipAblage zipAblage;
		private readonly DatenbankAblage datenbankAblage;
		private readonly IDokumentenManagementInfo info;
		private readonly TextFileLogger logger;
		private readonly IDokumentRepository repository;
		private readonly IUserCommunicator userCommunicator;

		/// <summary>
		/// Stays null until a date is chosen; CanExport depends on it.
		/// </summary>
		private DateTime? archiveToDate = null;

		/// <summary>
		/// Set by AbortCommand and checked only before each document, so the current document
		/// always finishes. It is reset at the start of each run.
		/// </summary>
		private bool cancelExportFlag = false;
		/// <summary>
		/// Once the user agrees to overwrite, it stays true for the rest of the run, so the
		/// question is not asked again.
		/// </summary>
		private bool overwriteZipFiles = false;

		public event EventHandler BeginProgress;
		public event EventHandler EndProgress;
		public event EventHandler Progressing;

		public DefaultCommand AbortCommand { get; private set; }
		public string ActionName => "Filestream-Dokumente werden ausgelagert";
		public DateTime? ArchiveToDate
		{
			get => archiveToDate;
			set
			{
				archiveToDate = value;
				// Notifies the command so the UI re-evaluates CanExport after the date changes.
				ExportCommand.RaiseCanExecuteChanged();
			}
		}
		public DefaultCommand ExportCommand { get; private set; }
		public int ProgressStepCount { get; private set; }

		public DatabaseDocumentExportController(IUserCommunicator userCommunicator,
			IDokumentenManagementInfo info,
			DatenbankAblage datenbankAblage,
			ZipAblage dateiAblage,
			IDokumentRepository repository,
			TextFileLogger logger)
		{
			this.info = info;
			this.userCommunicator = userCommunicator;
			this.datenbankAblage = datenbankAblage;
			this.zipAblage = dateiAblage;
			this.repository = repository;
			this.logger = logger;

			// Runs before the commands are created; invalid configuration makes the constructor
			// throw.
			ValidateConfiguration();

			ExportCommand = new DefaultCommand(o => { Export(); }, o => { return CanExport(); });
			AbortCommand = new DefaultCommand(o => { cancelExportFlag = true; });
		}

		private void ValidateConfiguration()
		{
			if (!info.ActiveFilestream)
				throw new Exception($@"Die Dokumentenablage auf dem SQL Server ist bisher nicht eingerichtet worden.");

			var ablagePfad = GetAblagePfad(info);
			if (!Directory.Exists(ablagePfad))
				throw new Exception($@"Das Verzeichnis der Zip-Ablage existiert nicht.");
		}

		private bool CanExport()
		{
			return ArchiveToDate != null;
		}

		private void Export()
		{
			try
			{
				ExportFiles(ArchiveToDate.Value);
			}
			catch (Exception e)
			{
				userCommunicator.Error("Filestream-Dokumente Export", "Beim Export der Filestream-Dokumente ist ein Fehler aufgetreten.\n\n" + e.Message, e);
			}

			// The log is opened even after a failed run, as long as entries were written.
			if (logger.ExistsLog())
				logger.OpenLogFile();
		}

		private void ExportFiles(DateTime toDate)
		{
			int cnt = 0;
			cancelExportFlag = false;
			overwriteZipFiles = false;
			var dokument = default(Dokument);
			// The upper bound passed is one day after toDate.
			var ids = repository.GetVorgangDokumentIds(AblageMedium.Database, null, toDate.AddDays(1));
			// Set before BeginProgress so listeners know the total when they start.
			ProgressStepCount = ids.Length;
			OnEvent(BeginProgress);
			logger.NewLog();

			foreach (var id in ids)
			{
				if (cancelExportFlag)
					break;

				try
				{
					dokument = repository.GetDokument(id, false);

					// Documents without data are skipped and not counted, but the finally block
					// still raises Progressing for them.
					if (dokument.Daten == null)
						continue;

					// Order matters: mark as exported, copy into the zip storage, then delete from
					// the filestream. If the copy throws, the delete is not reached and the data
					// stays in the filestream.
					repository.UpdateDokument(id, DokumentStatus.Exportiert, "Dokumentenexport", dokument.Daten, true);
					ExportToDateiablage(dokument);
					repository.DeleteDokumentFromFileStream(id, dokument.Daten, "Dokument wurde exportiert.");
					cnt++;
				}
				catch (Exception ex)
				{
					WriteExceptionLog(dokument, ex);
				}
				finally
				{
					OnEvent(Progressing);
				}
			}

			// Reports the number of completed documents, including when the run was aborted.
			userCommunicator.Info("Filestream-Dokumente Export", $@"Es wurden {cnt} Filestream-Dokumente erfolgreich in die Zip-Ablage exportiert.");
			OnEvent(EndProgress);
		}

		private void ExportToDateiablage(Dokument document)
		{
			var exportFolder = Path.Combine(info.TempPfad, "Export");
			// Documents are staged in an "Export" subfolder of the temp path; the staged file is
			// deleted after each document, so a later one with the same name can be moved there.
			Directory.CreateDirectory(exportFolder);

			var exportFile = Path.Combine(exportFolder, document.FileName);

			// The database storage writes the document to a temp file, and the staged copy then
			// takes document.FileName.
			var temporaryFile = datenbankAblage.TryToWriteToFile(document);

			if (!File.Exists(temporaryFile))
				throw new Exception($@"Die Datei '{temporaryFile}' wurde nicht aus der Datenbankablage exportiert.");

			File.Move(temporaryFile, exportFile);

			try
			{
				if (!File.Exists(exportFile))
					throw new Exception($@"Die Datei '{exportFile}' konnte nicht in das Temp-Verzeichnis geschrieben werden.");

				// Only the first storage is checked. If the user declines to overwrite, the insert
				// is still attempted.
				if (zipAblage.ExistsFileInFirstAblage(document))
				{
					if (ShouldOverwrite(document))
						zipAblage.DeleteFile(document, true);
				}

				zipAblage.InsertDokumentContent(document.Id, exportFile, "Auslagerung aus der Datenbank.", DokumentStatus.Geladen);
			}
			finally
			{
				// The staged file is removed whether or not the insert succeeded.
				File.Delete(exportFile);
			}
		}

		private string GetAblagePfad(IDokumentenManagementInfo info)
		{
			// AblagePfad holds a semicolon-separated list, and only the first entry is used: "X;Y"
			// gives "X".
			return info.AblagePfad.Split(";".ToCharArray())[0];
		}

		private bool ShouldOverwrite(Dokument document)
		{
			// The || short-circuits, so once the flag is true Question is not called again; an
			// answer of no is asked again at the next conflict.
			overwriteZipFiles |= overwriteZipFiles || userCommunicator.Question("Filestream-Dokumente Export", $"In der Zip-Ablage ist das zu exportierende Dokument \"{document.FileName}\" bereits vorhanden.\nSoll diese Datei und folgende, bereits vorhandene Dateien in der Zip-Ablage überschrieben werden?", true);

			return overwriteZipFiles;
		}

		private void WriteExceptionLog(Dokument document, Exception e)
		{
			// document is null when GetDokument fails on the first id, so the entry is logged with
			// an empty name.
			var documentName = document != null ? document.FileName : string.Empty;
			var innerMessage = e.InnerException != null ? e.InnerException.Message : string.Empty;

			logger.Write($"Filestream-Dokumente Export ({documentName})", $@"{e.Message} {innerMessage}");
		}

		protected virtual void OnEvent(EventHandler handler)
		{
			// Raising an event with no subscribers does nothing.
			handler?.Invoke(this, EventArgs.Empty);
		}
	}
}
