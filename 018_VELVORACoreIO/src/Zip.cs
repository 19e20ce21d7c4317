/*
 * Creates and changes zip archives in two ways. A Zip instance wraps a CDZipNET object: the
 * constructor sets the archive path and default flags, and the Add and Delete methods fill
 * ItemList and then run an action through Perform. Any response other than ZRE_OK becomes an
 * IOException with a looked-up description. Flags set by one call, such as RecurseFlag or
 * DeleteOriginalFlag, stay on the shared library object for the next call. The static methods use
 * System.IO.Compression instead and handle archives with a single entry named by STR_Daten, moved
 * through temporary files or memory.
 */
using System;
using System.IO;
using System.Collections;
using System.Linq;
using VELVORA.Core.Exceptions;
using System.IO.Compression;
using static CDZipNET;

namespace VELVORA.Core.IO
{
    public class Zip : IDisposable
    {
        private readonly CDZipNET zipArchive;

        public string ZipFilePath
        {
            // Returns the value as stored, including the double quotes the setter adds, unlike
            // Unzip.ZipFilePath, which strips them.
            get { return this.zipArchive.ZIPFile; }
            private set { this.zipArchive.ZIPFile = string.Format(@"""{0}""", value); }
        }

        private string[] ItemList
        {
            set
            {
                // value must not be null. An empty array leaves the library's previous ItemList in
                // place, and an array of only null or empty names sets it to null. Example: {
                // "a.txt", "", "b.txt" } becomes "\"a.txt\" \"b.txt\" ".
                if (value.Length > 0)
                {
                    System.Text.StringBuilder itemsStringBuilder = new System.Text.StringBuilder();
                    foreach (string item in value)
                    {
                        itemsStringBuilder.Append(!string.IsNullOrEmpty(item) ? string.Format(@"""{0}"" ", item) : string.Empty);
                    }
                    this.zipArchive.ItemList = itemsStringBuilder.Length > 0 ? itemsStringBuilder.ToString() : null;
                }
            }
        }

        public Zip(string zipFilePath)
        {

            this.zipArchive = new CDZipNET()
            {
                AddCommentFlag = true,
                Comment = "BelmeRia Archive"
            };
            this.ZipFilePath = zipFilePath;
            // These defaults apply to every later action until a method changes them. AddFolder
            // and AddToArchive overwrite RecurseFlag, and AddFolder also turns
            // NoDirectoryNamesFlag off for the rest of the instance's life.
            this.zipArchive.NoDirectoryNamesFlag = true;
            this.zipArchive.GrowExistingFlag = true;
            this.zipArchive.LargeZIPFilesFlag = true;
            this.zipArchive.RecurseFlag = false;
            this.zipArchive.QuietFlag = true;
            this.zipArchive.AllQuiet = true;
            this.zipArchive.MessageCallbackFlag = true;
        }

        public void AddByteArray(byte[] memory, ZipInfo info)
        {
            // The size comes from the ZipInfo's low and high parts, not from memory.Length. The
            // entry is stored under info.FileName.
            this.zipArchive.MemoryBlockSize = info.FileSize;
            this.zipArchive.MemoryBlockSizeH = info.FileSizeH;
            this.zipArchive.MemoryBlock = memory;
            this.ItemList = new string[] { info.FileName };
            Perform(DZACTION.DZ_MEMORY);
        }

        public void AddFolder(string folderPath, bool deleteOriginal = false)
        {
            this.zipArchive.DeleteOriginalFlag = deleteOriginal;
            this.zipArchive.ZipSubOptions = ZIPSUBOPTION.ZSO_CASESENSITIVELIST;
            this.zipArchive.RecurseFlag = true;
            this.zipArchive.NoDirectoryEntriesFlag = false;
            this.zipArchive.NoDirectoryNamesFlag = false;
            // folderPath is joined directly to "*.*", so it needs a trailing separator: "C:\data\"
            // gives "C:\data\*.*" in quotes, while "C:\data" gives "C:\data*.*". The value is
            // assigned to the library directly, bypassing the ItemList property.
            this.zipArchive.ItemList = string.Format(@"""{0}*.*""", folderPath);
            Perform(DZACTION.DZ_ADD);
        }

        public void AddFile(string filePath, bool deleteOriginal = false)
        {
            this.AddToArchive(new string[] { filePath }, deleteOriginal);
        }

        public void DeleteFile(string fileName)
        {
            //prevent the comment of the zip archiv to erase file
            this.zipArchive.AddCommentFlag = false;
            // Passed without the quotes that the ItemList property adds for the add methods.
            this.zipArchive.ItemList = fileName;
            Perform(DZACTION.DZ_DELETE);
            // Restored so that later add calls write the archive comment again.
            this.zipArchive.AddCommentFlag = true;
        }

        public void AddFiles(string[] filePaths, bool deleteOriginal = false)
        {
            this.AddToArchive(filePaths, deleteOriginal);
        }

        private void AddToArchive(string[] filePaths, bool deleteOriginal)
        {
            // Reset on each call because AddFolder leaves RecurseFlag set to true.
            this.zipArchive.RecurseFlag = false;
            this.zipArchive.DeleteOriginalFlag = deleteOriginal;
            this.ItemList = filePaths;
            Perform(DZACTION.DZ_ADD);
        }

        private void Perform(DZACTION action)
        {
            this.zipArchive.ActionDZ = action;
            this.ValidateStatus();
        }

        private void ValidateStatus()
        {
            // Failures surface as a plain IOException, not UnzipException. A code missing from
            // GetErrorMessage formats as an empty description.
            if (this.zipArchive.ErrorCode != ZIPRESPONSE.ZRE_OK)
            {
                throw new IOException(string.Format(
                  MultiLang.ml.ml_string(1042, "Beim Komprimieren von '{0}' trat ein Fehler auf.\nFehler:{1}"),
this.zipArchive.ZIPFile,
this.GetErrorMessage(this.zipArchive.ErrorCode)));
            }
        }

        private string GetErrorMessage(ZIPRESPONSE errorCode)
        {
            // The table, with every ml_string call, is rebuilt on each call, which happens only
            // after an action has failed.
            Hashtable errors = new Hashtable() {
        {
          ZIPRESPONSE.ZRE_ACTIVE,
          MultiLang.ml.ml_string( 927, "Im Moment wird komprimiert. Es kann derzeit nichts weiteres komprimiert werden.")
        },
        {
          ZIPRESPONSE.ZRE_EOF,
          MultiLang.ml.ml_string(928, "Das Ende der ZIP-Datei wurde erreicht. Möglicherweise ist die ZIP-Datei defekt.")
        },
        {
          ZIPRESPONSE.ZRE_READ,
          MultiLang.ml.ml_string(929, "Die Struktur der ZIP-Datei scheint defekt zu sein. Versuchen Sie die Datei zu reparieren.")
        },
        {
          ZIPRESPONSE.ZRE_NOMEMORY,
          MultiLang.ml.ml_string(930, "Es ist kein Speicher mehr verfügbar. Schließen Sie einige Anwendungen und versuchen Sie es erneut.")
        },
        {
          ZIPRESPONSE.ZRE_CANTFIND,
          MultiLang.ml.ml_string(931, "Interner Fehler. Benachrichtigen Sie bitte den Support.")
        },
        {
          ZIPRESPONSE.ZRE_SPLITERROR,
          MultiLang.ml.ml_string(932, "Der Eintrag ist zu groß, um diesen aufteilen zu können.")
        },
        {
          ZIPRESPONSE.ZRE_COMMENT,
          MultiLang.ml.ml_string(933, "Der Kommentar hat das falsche Format oder ist größer als 64kb.")
        },
        {
          ZIPRESPONSE.ZRE_CRCERR,
          MultiLang.ml.ml_string(935, "Die ZIP-Datei ist defekt oder es ist zuwenig Speicher verfügbar. Verrsuchen Sie die Datei zu reparieren.")
        },
        {
          ZIPRESPONSE.ZRE_ABORT,
          MultiLang.ml.ml_string(936, "Der Benutzer oder die Anwendung hat die Aktion abgebrochen.")
        },
        {
          ZIPRESPONSE.ZRE_TEMP,
          MultiLang.ml.ml_string(937, "Fehler beim Anlegen der temporären Datei.")
        },
        {
          ZIPRESPONSE.ZRE_READ_ERROR,
          MultiLang.ml.ml_string(938, "Fehler beim Lesen der Zip-Datei.")
        },
        {
          ZIPRESPONSE.ZRE_FILE_NOTFOUND,
          MultiLang.ml.ml_string(939, "zu zippende Datei nicht gefunden")
        },
        {
          ZIPRESPONSE.ZRE_FILE_EXIST,
          MultiLang.ml.ml_string(940, "Die Zip-Datei existiert nicht.")
        },
        {
          ZIPRESPONSE.ZRE_FILE_ERROR,
          MultiLang.ml.ml_string(941, "Möglicherweise ist kein Speicherplatz auf dem Speichermedium vorhanden. Disk voll. Es konnte nicht geschrieben werden.")
        },

        {
          ZIPRESPONSE.ZRE_CANTMAKE,
          MultiLang.ml.ml_string(942, "Die ZIP-Datei konnte nicht angelegt werden.")
        },
        {
          ZIPRESPONSE.ZRE_PARMERROR,
          MultiLang.ml.ml_string(943, "Die übergebenen Parameter zum komprimieren sind falsch.")
        },
        {
         ZIPRESPONSE.ZRE_COMPLETEERROR,
          MultiLang.ml.ml_string(944, "Die letzte Aktion konnte nicht vollständig beendet werden.")
        },
        {
          ZIPRESPONSE.ZRE_NOFILE,
          MultiLang.ml.ml_string(946, "Die Datei wurde nicht gefunden oder konnte nicht geöffnet werden. Bitte überprüfen Sie die Berechtigung.")
        },
        {
          ZIPRESPONSE.ZRE_HWERROR,
          MultiLang.ml.ml_string(947, "Hardwarefehler.")
        },
        {
          ZIPRESPONSE.ZRE_MVERROR,
          MultiLang.ml.ml_string(948, "Falsche Parameter zum erstellen der Multivolume-ZIP-Dateien.")
        },
        {
          ZIPRESPONSE.ZRE_NOTSUPPORTED,
          MultiLang.ml.ml_string(949, "Falsche Verwendung eine Multi-Volumen ZIP-Datei.")
        }
      };
            // A code absent from the table yields null.
            return errors[errorCode] as string;
        }
        public void Dispose()
        {
            this.zipArchive.Dispose();
        }


        #region static methods
        /// <summary>
        /// Name of the only entry the static methods write and read.
        /// </summary>
        private const string STR_Daten = @"data";
        /// <summary>
        /// Buffer size for the stream copies in DecompressFile and GetDataByStream.
        /// </summary>
        private const int StreamBufferSize = 81920;

        public static string CompressToFile(string filePath, string outputFilePath, string tempFolder = null)
        {
            // Returns null without writing anything when filePath is null or names no existing
            // file.
            if (filePath == null)
                return null;

            if (!File.Exists(filePath))
                return null;

            if (tempFolder == null)
                tempFolder = Path.GetTempPath();

            // The archive is built under a GUID name in tempFolder and moved to outputFilePath
            // only once it is complete. An existing output file is therefore replaced only after
            // compression has succeeded.
            var archiveName = Path.Combine(tempFolder, Guid.NewGuid().ToString());

            // FileShare.ReadWrite lets the input be read while another handle has it open for
            // writing.
            using (var inputStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, System.IO.FileShare.ReadWrite))
            using (var outputStream = new FileStream(archiveName, FileMode.Create, FileAccess.ReadWrite, System.IO.FileShare.None))

            using (var archive = new ZipArchive(outputStream, ZipArchiveMode.Create))
            using (var outputEntryStream = archive.CreateEntry(STR_Daten, CompressionLevel.Optimal).Open())
            {
                inputStream.CopyTo(outputEntryStream);
            }

            // Runs after the using block has disposed the ZipArchive and its stream, which
            // finishes the archive and releases the temporary file for File.Move.
            if (File.Exists(outputFilePath))
                File.Delete(outputFilePath);

            File.Move(archiveName, outputFilePath);

            return outputFilePath;
        }

        public static string DecompressFile(string zipFilePath, string tempFolder, bool overwriteOriginalFile = false)
        {
            if (zipFilePath == null)
                return null;

            // tempFolder must not be null, since Path.Combine throws ArgumentNullException on a
            // null part. The extracted data goes to a new GUID-named file there.
            string outputFilePath = Path.Combine(tempFolder, Guid.NewGuid().ToString());

            using (var outputFile = new FileStream(zipFilePath, FileMode.Open, FileAccess.Read))
            using (var archive = new ZipArchive(outputFile, ZipArchiveMode.Read))
            {
                var fileInArchive = archive.GetEntry(STR_Daten);
                // An archive without the data entry throws a plain Exception instead of returning
                // null.
                if (!IsDatenDateiInZipVorhanden(fileInArchive))
                    throw new Exception("Die Zip-Datei enthält keine Daten.");

                using (var outputEntryStream = fileInArchive.Open())
                using (var inputStream = new FileStream(outputFilePath, FileMode.Create, FileAccess.Write))
                    outputEntryStream.CopyTo(inputStream, StreamBufferSize);
            }

            if (overwriteOriginalFile)
            {
                // The archive is deleted and the extracted file takes its path, so the method then
                // returns zipFilePath itself.
                File.Delete(zipFilePath);
                File.Move(outputFilePath, zipFilePath);
                outputFilePath = zipFilePath;
            }

            return outputFilePath;
        }

        public static byte[] DeCompress(byte[] compressedData, string temporaryPath = null)
        {
            if (compressedData == null)
                return null;

            using (var stream = new MemoryStream(compressedData))
            using (var archive = new ZipArchive(stream, ZipArchiveMode.Read, true))
            {
                var fileInArchive = archive.GetEntry(STR_Daten);
                byte[] decompressedData = null;

                // Returns null when the entry is missing. Streaming is used when no temporaryPath
                // is given or CanDecompressByStream accepts the entry; otherwise the whole archive
                // is extracted to disk. Example: an entry whose InMegaByte() is 250 goes to
                // GetDataByFileExport only when temporaryPath is set.
                if (IsDatenDateiInZipVorhanden(fileInArchive))
                    decompressedData = string.IsNullOrEmpty(temporaryPath) || CanDecompressByStream(fileInArchive) ?
                                                        GetDataByStream(fileInArchive) :
                                                        GetDataByFileExport(temporaryPath, archive);

                return decompressedData;
            }
        }

        private static byte[] GetDataByFileExport(string temporaryPath, ZipArchive archive)
        {
            string exportFilePath = Path.Combine(temporaryPath, Guid.NewGuid().ToString());
            string dataPath = Path.Combine(exportFilePath, STR_Daten);
            // ExtractToDirectory writes every entry into a new GUID-named folder under
            // temporaryPath. Only the data file is read back and deleted.
            archive.ExtractToDirectory(exportFilePath);

            var decompressedData = File.ReadAllBytes(dataPath);
            File.Delete(dataPath);

            return decompressedData;
        }

        private static byte[] GetDataByStream(ZipArchiveEntry fileInArchive)
        {
            using (var stream = fileInArchive.Open())
            using (var outStream = new MemoryStream())
            {
                byte[] buffer = new byte[StreamBufferSize];
                int read;
                // Read returns 0 only at the end of the entry, so the loop copies partial reads as
                // they arrive.
                while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                    outStream.Write(buffer, 0, read);

                return outStream.ToArray();
            }
        }

        private static bool CanDecompressByStream(ZipArchiveEntry zipArchiveEntry)
        {
            // Compares the uncompressed entry Length, converted by InMegaByte, against a limit of
            // 100.
            return zipArchiveEntry.Length.InMegaByte() <= 100f;
        }

        public static long GetDecompressedSize(string zipFileName)
        {
            using (var outputFile = new FileStream(zipFileName, FileMode.Open, FileAccess.Read))
            using (var archive = new ZipArchive(outputFile, ZipArchiveMode.Read, true))
            {
                var fileInArchive = archive.GetEntry(STR_Daten);

                // ZipArchiveEntry.Length is the uncompressed size; a missing entry gives 0.
                return IsDatenDateiInZipVorhanden(fileInArchive) ? fileInArchive.Length : 0;
            }
        }

        private static bool IsDatenDateiInZipVorhanden(ZipArchiveEntry fileInArchive)
        {
            return fileInArchive != null;
        }
        #endregion
    }
}
