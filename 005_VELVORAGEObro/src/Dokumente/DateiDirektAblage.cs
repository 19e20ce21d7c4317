/*
 * Files documents directly in a folder tree under the configured DateiDirektPfad and uses
 * DatenbankAblage only for the document record, never for storing data. Each file is named after
 * its document id plus the stored extension. It is placed in a subfolder named after the stored
 * creation date as two-digit year, underscore and two-digit month. Inserting creates the record
 * first to get the id, then copies or moves the source file to that path. Removal and deletion
 * clear the read-only attribute before deleting.
 */
using System;
using System.IO;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Dokumente
{
    public class DateiDirektAblage : IDokumentAblage
    {
        private DatenbankAblage datenbankAblage;
        private readonly IDokumentenManagementInfo info;
        private readonly IUserCommunicator userCommunicator;

        public DateiDirektAblage(DatenbankAblage datenbankAblage, IDokumentenManagementInfo info, IUserCommunicator userCommunicator)
        {
            this.info = info;
            this.userCommunicator = userCommunicator;
            this.datenbankAblage = datenbankAblage;
            // This changes the shared DatenbankAblage instance, so every later insert through it
            // runs with DatenSpeicherung set to false.
            this.datenbankAblage.DatenSpeicherung = false;
        }

        private string WriteToAblageFolder(DateTime erzeugt, string filePath, int docId)
        {
            var pfad = GetFilePathFor(erzeugt, docId);            
            // The comparison ignores case, so copying a file onto itself under different casing is
            // skipped. An existing target has its attributes reset so that a read-only file can
            // still be overwritten.
            if (filePath.ToLower() != pfad.ToLower())
            {
                if (File.Exists(pfad))
                {
                    File.SetAttributes(pfad, FileAttributes.Normal);
                }
                File.Copy(filePath, pfad, true);
            }
            return pfad;
        }

        public void InsertDokumentContent(int docID, string filePath, string bemerkung = null, DokumentStatus dokumentStatus = DokumentStatus.Gesperrt)
        {
            // Reads the creation date before the content is written to the database.
            var erzeugt = datenbankAblage.DokumentRepository.GetErzeugt(docID);            
            datenbankAblage.InsertDokumentContent(docID, filePath, bemerkung, dokumentStatus);
            WriteToAblageFolder(erzeugt, filePath, docID);
        }

        /// <summary>
        /// The target path is built from the creation date and extension stored in the repository
        /// for the id, through CreateFilePathFor, which also creates the folder.
        /// </summary>
        public string GetFilePathFor(DateTime erzeugt, int docId)
        {
            var extension = GetFileExtension(docId);
            return CreateFilePathFor(docId, extension);
        }

        private string GetFileExtension(int docId)
        {
            return datenbankAblage.DokumentRepository.GetExtension(docId);
        }

        public int? Insert(string filePath, string name, string typ, bool deleteAfterArchive, string bemerkung, Action<int?> onAfterDokumentIdCreated)
        {
            return Insert(filePath, name, typ, deleteAfterArchive, DateTime.Now, bemerkung, onAfterDokumentIdCreated);
        }

        /// <summary>
        /// Returns null after showing an error when no base folder is configured. No record is
        /// created in that case.
        /// </summary>
        public int? Insert(string filePath, string name, string typ, bool deleteAfterArchive, DateTime erzeugt, string bemerkung, Action<int?> onAfterDokumentIdCreated)
        {
            if (string.IsNullOrWhiteSpace(info.DateiDirektPfad))
            {
                userCommunicator.Error("Datei erstellen", "Es ist kein Datei-Verzeichnis definiert.");
                return null;
            }

            var insertCertainty=datenbankAblage.Insert(filePath, name, typ, false, erzeugt, bemerkung, onAfterDokumentIdCreated);
            var pfad = GetFilePathFor(erzeugt, insertCertainty.Value);
            // When deleteAfterArchive is set the source is moved, otherwise it is copied.
            // File.Copy without overwrite fails if the target already exists.
            if (filePath != pfad)
            {
                if (deleteAfterArchive)
                {
                    File.Move(filePath, pfad);
                }
                else
                {
                    File.Copy(filePath, pfad);
                }
            }
            return insertCertainty;
        }

        public string TryToWriteToFile(Dokument dokument)
        {
            return TryWriteFileToPath(dokument.FileName, dokument.Erzeugt.Value);
        }

        /// <summary>
        /// Only checks that the month folder exists and returns the combined path. It does not
        /// check whether the file itself exists.
        /// </summary>
        private string TryWriteFileToPath(string fileName, DateTime erzeugt)
        {
            string folderPath = GetFolderPath(erzeugt);
            if (Directory.Exists(folderPath))
            {
                return Path.Combine(folderPath, fileName);
            }
            return null;
    }

        /// <summary>
        /// True only when the file is actually present in its month folder.
        /// </summary>
        public bool ExistsFileInFirstAblage(Dokument dokument)
        {
            return !string.IsNullOrEmpty(GetPathFor(dokument));
        }

        private string GetPathFor(Dokument dokument)
        {
            string fileIn1stAblage = System.IO.Path.Combine(GetFolderPath(dokument.Erzeugt.Value), dokument.FileName);
            if (File.Exists(fileIn1stAblage))
            {
                return fileIn1stAblage;
            }
            return null;
        }

        private string GetFolderPath(DateTime erzeugt)
        {
            return System.IO.Path.Combine(info.DateiDirektPfad, GetFolderName(erzeugt));
        }

        private string GetFolderName(DateTime erzeugt)
        {
            return FormatDokumentDate(erzeugt);
        }

        /// <summary>
        /// Drops the first two digits of the year and pads a single-digit month with a zero, e.g.
        /// year 1999 and month 4 give "99_04". DateTime.MinValue gives an empty string, so such
        /// files land directly in the base folder.
        /// </summary>
        private static string FormatDokumentDate(DateTime erzeugt)
        {
            if(erzeugt!=DateTime.MinValue)
            {
                var date = erzeugt;
                var year = date.Year.ToString().Remove(0, 2);
                string month;
                if (date.Month < 10) 
                {
                    month = "0" + date.Month;
                }
                else
                {
                    month = date.Month.ToString();
                }

                return year + "_" + month;
            }
            return string.Empty; 
        }

        /// <summary>
        /// Does nothing here; this store keeps no metadata outside the database.
        /// </summary>
        public void UpdateDokumentInfos(int docId)
        {
        }

        public void Remove(Dokument dokument, string filePath)
        {
            DeleteFile(dokument);
        }

        private void DeleteFile(Dokument dokument)
        {
            string pfadToDelete = GetPathFor(dokument);
            DeleteFile(pfadToDelete);
        }

        private void DeleteFile(string filePath)
        {
            if (File.Exists(filePath))
            {
                File.SetAttributes(filePath, FileAttributes.Normal);
                File.Delete(filePath);
            }
        }

        /// <summary>
        /// Throws when no base folder is configured. The extension is appended unchanged, so docId
        /// 42 with ".pdf" gives "42.pdf" inside the month folder, which is created if missing.
        /// </summary>
        public string CreateFilePathFor(int docId, string extension)
        {
            if (string.IsNullOrWhiteSpace(info.DateiDirektPfad))
            {
                throw new Exception("Es ist kein Datei-Verzeichnis definiert.");
            }

            var erzeugt = datenbankAblage.DokumentRepository.GetErzeugt(docId);
            var folder = GetFolderPath(erzeugt);
            Directory.CreateDirectory(folder);
            return System.IO.Path.Combine(folder, docId.ToString() + extension);
        }

        /// <summary>
        /// Builds the path the same way as for storing, so the month folder is created even when
        /// only deleting. A missing file is ignored.
        /// </summary>
        public void Delete(int docId)
        {
            var extension = GetFileExtension(docId);
            var filePath = CreateFilePathFor(docId, extension);
            DeleteFile(filePath);
        }
    }
}
