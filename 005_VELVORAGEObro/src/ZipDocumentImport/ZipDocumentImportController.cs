/*
 * Copies documents held in the Zip store into the SQL Server filestream store. The constructor
 * checks the configuration and throws if filestream is inactive or if none of the store
 * directories exist; missing directories are only reported. Import takes its start date and
 * options from ViewModel, which must be set before the call. For each document id it reads the
 * bytes, writes them to a temp file attached to the document, and writes the file into the
 * database store. It then updates the record's status and optionally deletes the Zip copy.
 * Per-document failures go to the log, which is opened at the end if it has entries.
 */
using VELVORA.Core.Contracts;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.IO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace VELVORA.GEObüro.ZipDocumentImport
{
	public class ZipDocumentImportController
	{
		private readonly IUserCommunicator communicator;
		private readonly ZipAblage dateiAblage;
		private readonly IDokumentenManagementInfo dokumentenManagementInfo;
		private readonly TextFileLogger logger;
		private readonly IDokumentRepository repository;
		/// <summary>
		/// This counter is never reset. Repeated Import calls on the same instance add to the
		/// earlier total.
		/// </summary>
		private int dokCountMoved;

		public ZipDocumentImportViewModel ViewModel { get; set; }

		//
		// Constructor
		//
		public ZipDocumentImportController(IUserCommunicator communicator, IDokumentenManagementInfo dokumentenManagementInfo, IDokumentRepository repository, ZipAblage dateiAblage, TextFileLogger logger)
		{
			this.dokumentenManagementInfo = dokumentenManagementInfo;
			this.communicator = communicator;
			this.repository = repository;
			this.dateiAblage = dateiAblage;
			this.logger = logger;

			ValidateConfiguration(dokumentenManagementInfo);
		}

		/// <summary>
		/// The checks run in order. Inactive filestream throws first, then the case where no store
		/// directory exists at all. If only some directories are missing, the user gets an
		/// information message and construction continues.
		/// </summary>
		private void ValidateConfiguration(IDokumentenManagementInfo dokumentenManagementInfo)
		{
			if (!dokumentenManagementInfo.ActiveFilestream)
			{
				throw new Exception("Die Dokumentenablage auf dem SQL Server ist bisher nicht eingerichtet worden.");
			}
			if (!ExistsDateiAblageVerzeichnisse())
			{
				throw new Exception("Das Verzeichnis der Zip-Ablage existiert nicht.");
			}

			var nonExistentVerzeichnisse = GetNonExistentAblageVerzeichnisse();

			if (nonExistentVerzeichnisse.Count() > 0)
			{
				InfoNonExistentVerzeichnisse(nonExistentVerzeichnisse);
			}
		}
		private void InfoNonExistentVerzeichnisse(IEnumerable<string> nonExistentVerzeichnisse)
		{
			var crlf = Environment.NewLine;
			var nonExistentVerzeichnisseString = string.Join(crlf, nonExistentVerzeichnisse);
			var message = "Folgende Zip-Ablageverzeichnisse existieren nicht:" + crlf + crlf + nonExistentVerzeichnisseString;

			communicator.Info("Zip-Dokumente Import", message);
		}
		private bool ExistsDateiAblageVerzeichnisse()
		{
			// This is true as soon as one path exists. For example, with two configured paths of
			// which one exists, validation passes and the other path is listed in the information
			// message.
			return dateiAblage.GetAblagePfade().Count(pfad => Directory.Exists(pfad)) > 0;
		}
		private IEnumerable<string> GetNonExistentAblageVerzeichnisse()
		{
			return dateiAblage.GetAblagePfade().Where(pfad => !Directory.Exists(pfad));
		}
		/// <summary>
		/// The original exception is wrapped, so the per-document log entry shows this message plus
		/// the inner cause.
		/// </summary>
		private void DeleteDocumentFromZip(Dokument document)
		{
			try
			{
				dateiAblage.DeleteFile(document, false);
			}
			catch (Exception ex)
			{
				throw new Exception("Die Datei konnte nicht gelöscht werden.", ex);
			}
		}
		private int[] GetImportDocumentIds(DateTime von)
		{
			return repository.GetVorgangDokumentIds(AblageMedium.Zip, von, null);
		}
		/// <summary>
		/// If ImportFromDate is null, reading Value throws. The catch turns that into an error
		/// message, like any other failure. The log is opened whether or not the import succeeded.
		/// </summary>
		public void Import()
		{
			try
			{
				ImportFiles(ViewModel.ImportFromDate.Value);
			}
			catch (Exception ex)
			{
				communicator.Error("Zip-Dokumente Import", "Beim Import der Zip-Dokumente ist ein Fehler aufgetreten.\n\n" + ex.Message, ex);
			}

			if (logger.ExistsLog())
			{
				logger.OpenLogFile();
			}
		}
		private void ImportFiles(DateTime von)
		{
			var ids = GetImportDocumentIds(von);

			ViewModel.ProgressStepCount = ids.Length;

			// The log is started before the loop. Each document that fails writes exactly one
			// entry.
			logger.NewLog();

			foreach (var id in ids)
			{
				// The cancel flag is checked per id. Once it is set, the remaining ids are skipped
				// without raising progress, and the summary still reports the count stored so far.
				if (!ViewModel.CancelImportFlag)
				{
					Dokument document = null;
					try
					{
						document = repository.GetDokument(id, false);

						// Deletion happens only after a successful database store. If deletion
						// throws, the document is already in the database but is logged as failed
						// and not counted.
						if (StoreDocumentInDatabase(document))
						{
							if (ViewModel.DeleteSuccessfullyImported)
							{
								DeleteDocumentFromZip(document);
							}
							dokCountMoved++;
						}
					}
					catch (Exception ex)
					{
						// The document is still null here if GetDokument itself failed.
						// WriteExceptionLog handles that with null-conditional access.
						WriteExceptionLog(document, ex);
					}
					finally
					{
						// Progress is raised in finally, so every processed id advances the
						// progress bar, whether it succeeded or failed.
						ViewModel.RaiseProgressing();
					}
				}
			}

			communicator.Info("Zip-Dokumente Import", $"Es wurden {dokCountMoved} Zip-Dokumente erfolgreich in die Filestream importiert.");
		}

		/// <summary>
		/// Returns true when the document was written to the database store. It returns false when
		/// reading failed but the document already has a temp file, or when no bytes came back.
		/// Every other failure throws, with a message naming the step.
		/// </summary>
		private bool StoreDocumentInDatabase(Dokument document)
		{
			byte[] daten = null;
			try
			{
				daten = dateiAblage.GetByteArrayFrom(document);
			}
			catch (Exception ex)
			{
				if (document.TempFile == null && !ExistsFileInDruckpfad(document))
				{
					throw new Exception("Die Datei konnte nicht ausgelesen werden.", ex);
				}
				return false;
			}

			if (daten != null)
			{
				try
				{
					// The temp file must be attached before TryToWriteToFile, which writes from
					// the document. It is disposed only after the database record is updated.
					using (var dokTempFile = CreateDokumentTempFileFrom(daten))
					{
						document.SetTempFile(dokTempFile);

						var file = GetFileFromAblage(document);

						UpdateDokument(document, file);

						return true;
					}
				}
				catch (Exception ex)
				{
					throw new Exception("Das Dokument konnte nicht in die Dokumentablage verschoben werden.", ex);
				}
			}

			return false;
		}

		private void UpdateDokument(Dokument document, string filePath)
		{
			DokumentenManagement.Instance.Update(document.Id, filePath, "Import aus Zip-Ablage", DokumentStatus.ArchiviertZipDatei);
		}

		private string GetFileFromAblage(Dokument document)
		{
			return DokumentenManagement.Instance.DatenbankAblage.TryToWriteToFile(document);
		}

		private DokumentTempFile CreateDokumentTempFileFrom(byte[] daten)
		{
			// GetTempFileName creates an empty file. That file is then overwritten with the
			// document bytes.
			var tmpFilePath = Path.GetTempFileName();

			WriteDataToFile(daten, tmpFilePath);

			return new DokumentTempFile(tmpFilePath, false);
		}

		private void WriteDataToFile(byte[] daten, string tmpFilePath)
		{
			File.WriteAllBytes(tmpFilePath, daten);
		}

		private bool ExistsFileInDruckpfad(Dokument document)
		{
			return false;
		}

		private void WriteExceptionLog(Dokument document, Exception e)
		{
			// The log line joins the outer message, which says which step failed, with the inner
			// exception's message, which gives the cause.
			var innerMsg = e.InnerException != null ? e.InnerException.Message : string.Empty;

			logger.Write($"Zip-Dokumente Import (\"{document?.FileName}\" vom {document?.Erzeugt})", e.Message + " " + innerMsg);
		}
	}
}
