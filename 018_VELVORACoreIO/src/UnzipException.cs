/*
 * Carries a CDUnZipNET response code together with a message that joins the caller's text and a
 * description looked up for that code. The descriptions live in one static Hashtable, filled on
 * first use and shared by all instances. The constructor reads that table while building the base
 * IOException message.
 */
using System;
using System.Collections;
using System.IO;

namespace VELVORA.Core.IO
{
    /// <summary>
    /// Derives from IOException, so catch blocks for IOException also catch these unpacking
    /// failures.
    /// </summary>
    public class UnzipException : IOException
    {
        /// <summary>
        /// Starts null and is filled once by ErrorMessages. Later reads reuse the same table and
        /// the texts fetched at that time.
        /// </summary>
        private static Hashtable errorCodes;

        /// <summary>
        /// Holds the response code given to the constructor; the message text alone does not expose
        /// it as a value.
        /// </summary>
        public CDUnZipNET.UNZIPRESPONSE ErrorCode
        {
            get;
            private set;
        }


        private static Hashtable ErrorMessages
        {
            get
            {

                // Built only while the field is still null. The ml_string calls run once, when the
                // first exception is created, and their results are reused afterwards.
                if (errorCodes == null)
                {
                    errorCodes = new Hashtable();
                    // Hashtable.Add throws on a repeated key, so each response code may appear
                    // only once in this list.
                    errorCodes.Add(CDUnZipNET.UNZIPRESPONSE.UZRE_EOF, MultiLang.ml.ml_string(928,
                          "Das Ende der ZIP-Datei wurde erreicht. Möglicherweise ist die ZIP-Datei defekt."));
                    errorCodes.Add(CDUnZipNET.UNZIPRESPONSE.UZRE_ERRORZIPFILE, MultiLang.ml.ml_string(951,
                          "Die Struktur der ZIP-Datei ist fehlerhaft."));
                    errorCodes.Add(CDUnZipNET.UNZIPRESPONSE.UZRE_NOMEMORY, MultiLang.ml.ml_string(952,
                         "Kein Speicher mehr verfügbar. OUT OF MEMORY.Schließen Sie einige Anwendungen."));
                    errorCodes.Add(CDUnZipNET.UNZIPRESPONSE.UZRE_READCRCERR, MultiLang.ml.ml_string(952,
                         "Kein Speicher mehr verfügbar. OUT OF MEMORY.Schließen Sie einige Anwendungen."));
                    errorCodes.Add(CDUnZipNET.UNZIPRESPONSE.UZRE_OPENZIPFILE, MultiLang.ml.ml_string(953,
                         "ZIP-Datei konnte nicht gefunden werden."));
                    errorCodes.Add(CDUnZipNET.UNZIPRESPONSE.UZRE_NOENTRY, MultiLang.ml.ml_string(954,
                        "Die angegebene Datei/en konnten in der ZIP-Datei nicht gefunden werden."));
                    errorCodes.Add(CDUnZipNET.UNZIPRESPONSE.UZRE_SAMEDRIVE, MultiLang.ml.ml_string(955,
                        "Das Pfad-Ziel zum Entpacken der Datei ist auf dem gleichen Medium."));
                    errorCodes.Add(CDUnZipNET.UNZIPRESPONSE.UZRE_NOINDEX, MultiLang.ml.ml_string(957,
                        "Der Index, der entpackt werden soll, ist nicht vorhanden."));
                    errorCodes.Add(CDUnZipNET.UNZIPRESPONSE.UZRE_WRITE, MultiLang.ml.ml_string(958,
                        "Es ist ein Fehler beim Erstellen der zu entpackenden Datei/en aufgetreten."));
                    errorCodes.Add(CDUnZipNET.UNZIPRESPONSE.UZRE_CREATE, MultiLang.ml.ml_string(959,
                        "Beim Öffnen des ZIP-Archivs ist ein Fehler aufgetreten."));
                    errorCodes.Add(CDUnZipNET.UNZIPRESPONSE.UZRE_CRCERR, MultiLang.ml.ml_string(960,
                        "BAD CRC. Die Prüfsumme stimmt nicht mit der entpackten Datei überein."));
                    errorCodes.Add(CDUnZipNET.UNZIPRESPONSE.UZRE_ERRORUSER, MultiLang.ml.ml_string(961,
                        "Die Anwendung hat das Entpacken unterbrochen und beendet."));
                    errorCodes.Add(CDUnZipNET.UNZIPRESPONSE.UZRE_ENCRYPTED1, MultiLang.ml.ml_string(962,
                        "Die verschlüsselte Datei konnte nicht entpackt werden. Möglicherweise stimmt das Passwort nicht."));
                    errorCodes.Add(CDUnZipNET.UNZIPRESPONSE.UZRE_UNKNOWNMETHOD, MultiLang.ml.ml_string(963,
                        "Die Komprimierungsmethode der Archiv-Datei ist nicht bekannt (kein ZIP)."));
                    errorCodes.Add(CDUnZipNET.UNZIPRESPONSE.UZRE_ENCRYPTED2, MultiLang.ml.ml_string(964,
                        "Das Passwort für die verschlüsselte Datei ist nicht vorhanden oder falsch."));
                    errorCodes.Add(CDUnZipNET.UNZIPRESPONSE.UZRE_BUSY, MultiLang.ml.ml_string(965,
                        "Derzeit ist ein Entpackungsvorgang in Bearbeitung. Somit ist kein weiteres Entpacken möglich."));
                    errorCodes.Add(CDUnZipNET.UNZIPRESPONSE.UZRE_VOLUMELABEL, MultiLang.ml.ml_string(966,
                        "Es kann kein VolumnLabel entpackt werden."));
                    errorCodes.Add(CDUnZipNET.UNZIPRESPONSE.UZRE_BADCOMMAND, MultiLang.ml.ml_string(968,
                        "Die Kommandostruktur ist fehlerhaft."));
                    errorCodes.Add(CDUnZipNET.UNZIPRESPONSE.UZRE_ABORT, MultiLang.ml.ml_string(969,
                        "Die Operation wurde abgebrochen."));
                    errorCodes.Add(CDUnZipNET.UNZIPRESPONSE.UZRE_SKIP, MultiLang.ml.ml_string(970,
                        "Eine odere mehrere der zu entpackenden Dateien wurden übersprungen."));
                    errorCodes.Add(CDUnZipNET.UNZIPRESPONSE.UZRE_DISKFULL, MultiLang.ml.ml_string(971,
                        "DISK FULL. Das angegebene Medium ist voll. Es können keine Dateien dorthin entpackt werden."));

                }
                // Codes not listed here have no entry, and the constructor then gets null from the
                // indexer.
                return errorCodes;
            }
        }

        /// <summary>
        /// Message layout: caller text, then the ml_string(1038) text, then the code's description.
        /// For an unlisted code, ErrorMessages[error] is null, ?.ToString() stays null and the
        /// concatenation adds nothing, so the message ends after the 1038 text.
        /// </summary>
        public UnzipException(string message, CDUnZipNET.UNZIPRESPONSE error)
         : base(message + MultiLang.ml.ml_string(1038, "\nFehler:") + ErrorMessages[error]?.ToString())
        {
            // Set after the base constructor, which has already built the message from the same
            // code.
            this.ErrorCode = error;
        }
    }
}
