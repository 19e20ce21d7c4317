/*
 * Stores document files in monthly zip archives named after their creation date, while a
 * DatenbankAblage records the documents and supplies their ids and target paths. Inserting renames
 * the file to the document id plus extension and adds it to its month's archive in the first
 * configured directory. Reading searches the configured directories for an archive whose entries
 * contain the document's file name. DokumentTempFile wraps a file path and deletes that file when
 * disposed, unless it was created as permanent.
 */
using System;
using System.IO;
using System.Linq;
using VELVORA.Core.Contracts;
using VELVORA.Core.IO;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Dokumente
{
    public class DokumentTempFile : IDokumentTempFile
    {
        /// <summary>
        /// When true, Dispose and the finalizer leave the file on disk; an explicit DeleteFile call
        /// still removes it.
        /// </summary>
        private bool permanent;
        private bool disposed;

        public string FilePath { get; private set; }

        public DokumentTempFile(string filePath, bool permanent = false)
        {
            FilePath = filePath;

            this.permanent = permanent;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Both Dispose() and the finalizer end here; the disposed flag makes any later call return
        /// at once, so this path deletes the file at most once.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (permanent == false)
            {
                DeleteFile();
            }

            disposed = true;
        }

        ~DokumentTempFile()
        {
            Dispose(false);
        }

        public void DeleteFile()
        {
            if (ExistsFile() == false)
            {
                return;
            }

            File.Delete(FilePath);

            // Clearing the path makes ExistsFile false afterwards, so later DeleteFile calls
            // return early and GetDaten returns null.
            FilePath = null;
        }

        private bool ExistsFile()
        {
            var exists = FilePath != null && File.Exists(FilePath);

            return exists;
        }

        /// <summary>
        /// Returns null instead of throwing when there is no path or the file no longer exists.
        /// </summary>
        public byte[] GetDaten()
        {
            if (ExistsFile() == false)
            {
                return null;
            }

            return File.ReadAllBytes(FilePath);
        }
    }

    public class ZipAblage : IDokumentAblage
    {
        #region IDokumentAblage Member

        private DatenbankAblage datenbankAblage;
        private readonly IDokumentenManagementInfo info;
        private readonly IUserCommunicator userCommunicator;

        public ZipAblage(DatenbankAblage datenbankAblage, IDokumentenManagementInfo info, IUserCommunicator userCommunicator)
        {
            this.info = info;
            this.userCommunicator = userCommunicator;
            this.datenbankAblage = datenbankAblage;
            // Switches off DatenSpeicherung on the DatenbankAblage that was passed in.
            this.datenbankAblage.DatenSpeicherung = false;
        }

        public string[] GetAblagePfade()
        {
            // AblagePfad lists the directories separated by semicolons; index 0 is the one new
            // archives are written to.
            return info.AblagePfad.Split(";".ToCharArray());
        }

        private void AblageInZipFile(DateTime erzeugt, string filePath)
        {
            var ablagePfade = GetAblagePfade();

            if (ablagePfade.Length == 0)
                throw new Exception(ml.ml_string(2269, "Es ist kein Ablage-Verzeichnis definiert."));

            var zip = new Zip(Path.Combine(ablagePfade[0], GetZipFileName(erzeugt)));

            zip.AddFile(filePath, false);
        }

        public void InsertDokumentContent(int docID, string filePath, string bemerkung = null, DokumentStatus dokumentStatus = DokumentStatus.Aktiv)
        {
            // The month archive comes from the creation date stored for docID, not from the
            // current date.
            var erzeugt = datenbankAblage.DokumentRepository.GetErzeugt(docID);
            var ext = Path.GetExtension(filePath);
            // deleteAfterArchive is passed as true here, so the source file is moved, not copied,
            // to its id-based name before zipping.
            var newFilePath = GetFilePathToZip(filePath, ext, true, docID);

            AblageInZipFile(erzeugt, newFilePath);
            datenbankAblage.InsertDokumentContent(docID, newFilePath, bemerkung, dokumentStatus);
        }

        public string CreateFilePathFor(int docId, string endung)
        {
            return datenbankAblage.CreateFilePathFor(docId, endung);
        }

        public int? Insert(string filePath, string name, string typ, bool deleteAfterArchive, string bemerkung, Action<int?> onAfterDokumentIdCreated)
        {
            return Insert(filePath, name, typ, deleteAfterArchive, DateTime.Now, bemerkung, onAfterDokumentIdCreated);
        }

        public int? Insert(string filePath, string name, string typ, bool deleteAfterArchive, DateTime erzeugt, string bemerkung, Action<int?> onAfterDokumentIdCreated)
        {
            string[] ablagePfade = info.AblagePfad.Split(";".ToCharArray());

            if (ablagePfade.Length == 0)
            {
                userCommunicator.Error(ml.ml_string(2270, "Monatszip-Dateien erstellen"), ml.ml_string(2269, "Es ist kein Ablage-Verzeichnis definiert."));
                return null;
            }

            // The caller's deleteAfterArchive is not passed on; DatenbankAblage always gets false,
            // and the flag only decides below whether the file is moved or copied.
            var docID = datenbankAblage.Insert(filePath, name, typ, false, erzeugt, bemerkung, onAfterDokumentIdCreated);

            var zip = new Zip(Path.Combine(ablagePfade[0], GetZipFileName(erzeugt)));

            var newFilePath = GetFilePathToZip(filePath, typ, deleteAfterArchive, docID);

            // An IOException from the zip is reported to the user but does not undo the database
            // insert; the document id is still returned.
            try
            {
                zip.AddFile(newFilePath, true);
            }
            catch (IOException x)
            {
                userCommunicator.Error(ml.ml_string(4579, "ZIP-Fehler"), x.Message);
            }


            return docID;
        }

        /// <summary>
        /// Builds the name from the id and typ, which serves as the extension: docId 42 and ".pdf"
        /// give "42.pdf" in the source file's directory. A file that already has this name is left
        /// in place. Otherwise it is moved or copied, and File.Copy throws when the target already
        /// exists.
        /// </summary>
        private string GetFilePathToZip(string filePath, string typ, bool deleteAfterArchive, int? docId)
        {
            var fileDirectory = Path.GetDirectoryName(filePath);
            var fileName = $"{docId}{typ}";
            var newFilePath = Path.Combine(fileDirectory, fileName);

            if (filePath != newFilePath)
            {
                if (deleteAfterArchive == true)
                {
                    File.Move(filePath, newFilePath);
                }
                else
                {
                    File.Copy(filePath, newFilePath);
                }
            }
            return newFilePath;
        }

        /// <summary>
        /// Gets the target path from DatenbankAblage and extracts into it with error messages
        /// switched off, so a failed extraction is not reported.
        /// </summary>
        public string TryToWriteToFile(Dokument dokument)
        {
            var filePath = datenbankAblage.GetFilePathFor(dokument);

            TryWriteFileToPath(dokument.FileName, dokument.Erzeugt.Value, filePath, false);

            return filePath;
        }

        /// <summary>
        /// Every configured directory whose month archive exists is tried in order. Each extraction
        /// goes to TempPfad first and is then moved to toFilePath, unless that is already the
        /// extracted path.
        /// </summary>
        private void TryWriteFileToPath(string fileName, DateTime erzeugt, string toFilePath, bool messageError)
        {
            var ablagePfade = GetAblagePfade();
            var zipFileName = GetZipFileName(erzeugt);

            foreach (var ablageVerzeichnis in ablagePfade)
            {
                var zipFilePath = Path.Combine(ablageVerzeichnis, zipFileName);

                if (File.Exists(zipFilePath))
                {
                    using (var zip = new Unzip(zipFilePath))
                    {
                        try
                        {
                            zip.ExtractTo(info.TempPfad, fileName);

                            var downloadFilePath = Path.Combine(info.TempPfad, fileName);

                            if (downloadFilePath != toFilePath)
                                File.Move(downloadFilePath, toFilePath);
                        }
                        catch (UnzipException x)
                        {
                            // A missing entry is never reported; other unzip errors are shown only
                            // when messageError is true.
                            if (messageError == true && x.ErrorCode != CDUnZipNET.UNZIPRESPONSE.UZ_FILE_NOT_FOUND)
                                userCommunicator.Info(fileName, x.Message);
                        }
                    }
                }
            }
        }

        public bool ExistsFileInFirstAblage(Dokument dokument)
        {
            var zipFilePath = GetZipFilePathFor(dokument, true);

            var exists = !string.IsNullOrEmpty(zipFilePath);

            return exists;
        }

        /// <summary>
        /// A later directory overwrites an earlier match, so without firstDirectoryOnly the last
        /// directory whose archive holds the file wins. With it, only index 0 is checked. Returns
        /// null when nothing matches.
        /// </summary>
        private string GetZipFilePathFor(Dokument dokument, bool firstDirectoryOnly = false)
        {
            var zipFileName = GetZipFileName(dokument.Erzeugt.Value);
            var ablagePfade = GetAblagePfade();
            string zipFilePath = null;

            for (var i = 0; i < ablagePfade.Length; i++)
            {
                if (ExistsFileInAblageverzeichnis(dokument, ablagePfade[i]))
                {
                    zipFilePath = Path.Combine(ablagePfade[i], zipFileName);
                }

                if (firstDirectoryOnly == true && i == 0)
                {
                    break;
                }
            }

            return zipFilePath;
        }

        private bool ExistsFileInAblageverzeichnis(Dokument dokument, string ablageverzeichnis)
        {
            var zipFileName = GetZipFileName(dokument.Erzeugt.Value);
            var zipFilePath = Path.Combine(ablageverzeichnis, zipFileName);

            bool fileExists;

            if (File.Exists(zipFilePath))
            {
                // Entry names are compared exactly with FileName.
                using (var zip = new Unzip(zipFilePath))
                    fileExists = zip.Files.Count(fileName => fileName == dokument.FileName) > 0;
            }
            else
                return false;

            return fileExists;
        }

        /// <summary>
        /// Throws instead of returning null when no configured directory holds the file.
        /// </summary>
        public byte[] GetByteArrayFrom(Dokument dokument)
        {
            var zipFilePath = GetZipFilePathFor(dokument);
            byte[] bytes;

            if (!string.IsNullOrEmpty(zipFilePath))
            {
                using (var zip = new Unzip(zipFilePath))
                    bytes = zip.ToByteArray(dokument.FileName);
            }
            else
            {
                throw new Exception($"Das Dokument {dokument.FileName} konnte in keinem Zip-Archiv gefunden werden.");
            }

            return bytes;
        }

        public void DeleteFile(Dokument dokument, bool firstDirectoryOnly = false)
        {
            var zipFilePath = GetZipFilePathFor(dokument, firstDirectoryOnly);

            // File.Exists returns false for a null path, so a document found in no archive is
            // skipped without any message.
            if (File.Exists(zipFilePath))
            {
                using (var zip = new Zip(zipFilePath))
                {
                    zip.DeleteFile(dokument.FileName);
                }
            }
        }

        /// <summary>
        /// Example: a date in month 3 of year 2024 gives "24_03.zip".
        /// </summary>
        public static string GetZipFileName(DateTime erzeugt)
        {
            return FormatDokumentDate(erzeugt) + ".zip";
        }

        private static string FormatDokumentDate(DateTime erzeugt)
        {
            // DateTime.MinValue yields no date part at all.
            if (erzeugt != DateTime.MinValue)
            {
                var date = erzeugt;
                // Removes the first two characters of the year, which for four-digit years leaves
                // the last two digits.
                string year = date.Year.ToString().Remove(0, 2);
                string month;

                // Single-digit months get a leading zero, so the month part always has two digits.
                if (date.Month < 10)
                    month = "0" + date.Month.ToString();
                else
                    month = date.Month.ToString();

                return year + "_" + month;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Does nothing for this store.
        /// </summary>
        public void UpdateDokumentInfos(int docId)
        {
        }

        /// <summary>
        /// Remove and Delete are not supported here and always throw NotSupportedException.
        /// </summary>
        public void Remove(Dokument dokument, string filePath)
        {
            throw new NotSupportedException();
        }

        public void Delete(int docId)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
