/*
 * Coordinates documents across storage targets. The static Instance resolves itself from a lazily
 * built Autofac container, and the constructor defers resolving each named target until first use.
 * Opening runs from OpenDokument through GetDokumentFileAblage, which checks permissions,
 * materialises the file, sets its read-only attribute and marks it InArbeit, to OpenFile, which
 * checks monitoring, starts a program and registers the file for monitoring. Removing an entry
 * from a print list archives or deletes the document inside one repository transaction. Deletion
 * recurses through linked documents before clearing both file and database storage.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Security.AccessControl;
using Autofac;
using VELVORA.Core;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Services;
using VELVORA.Core.Extensions;
using VELVORA.Core.IO;
using VELVORA.GEObüro.AutoFacModules;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Dokumente
{
    /// <summary>
    /// Kümmert sich um alle Tätigkeiten rund um das Dokumenten-Management
    /// wie z.B. das Überführen von Vorläufigen in die Ablage,
    ///         die Kommandozeile zum Drucken vorbereiten und vieles mehr.
    /// </summary>
    public class DokumentenManagement : IDokumentenManagement
    {
        public const string WarningForImport = "Schließen Sie diesen Hinweis erst, wenn Sie die Bearbeitung des Dokuments abgeschlossen haben\r\num die Änderung in die Datenbank zu übertragen.\r\nMöchten Sie nur lesend auf dieses Dokument zugeifen, können Sie diesen Dialog jetzt schließen.\r\nEine Bearbeitung des Dokuments wird dann nicht übernommen!";

        /// <summary>
        /// Holds every injected storage target. GetDokumentFileAblage tries them in this array
        /// order, skipping the DatenbankAblage.
        /// </summary>
        private readonly IDokumentAblage[] ablagen;
        private readonly IUserCommunicator userCommunicator;
        /// <summary>
        /// These static fields are shared by all instances; setting Instance to null disposes the
        /// container and drops all three.
        /// </summary>
        private static IDokumentenManagement instance;
        private static IContainer ioC;
        private static ContainerBuilder containerBuilder;

        /// <summary>
        /// The Lazy wrappers resolve the targets from the captured context only on first access, so
        /// construction does not resolve any of them.
        /// </summary>
        private Lazy<IDokumentAblage> dokumentAblage;

        private Lazy<IDokumentAblage> druckAblage;
        private Lazy<IDokumentAblage> datenbankAblage;
        private Lazy<IDokumentAblage> dateiAblage;

        /// <summary>
        /// Set while OpenDokument runs. A call that arrives while the flag is set returns false
        /// without doing anything.
        /// </summary>
        private bool isOpening;
        private readonly IServiceCreator<IProcessService> processService;

        public IDokumentenManagementInfo Info { get; }
        public IDokumentRepository DokumentRepository { get; }

        public static IDokumentenManagement Instance
        {
            get
            {
                // The first read resolves the instance from the container, building the container
                // if needed.
                if (instance == null)
                    instance = IoC.Resolve<IDokumentenManagement>();

                return instance;
            }
            set
            {
                instance = value;

                // Setting null disposes the container and discards the builder, so the next read
                // rebuilds both through Register. Setting a non-null value leaves the container
                // untouched.
                if (instance == null)
                {
                    ioC?.Dispose();
                    ioC = null;
                    containerBuilder = null;
                }
            }
        }

        private static IContainer IoC
        {
            get
            {
                // The container is built once. Registrations added to ContainerBuilder afterwards
                // take effect only after Instance is set to null.
                if (ioC == null)
                    ioC = ContainerBuilder.Build();

                return ioC;
            }
        }

        public static ContainerBuilder ContainerBuilder
        {
            get
            {
                // The builder is public so that callers can add registrations before the first
                // Instance read triggers Build.
                if (containerBuilder == null)
                    containerBuilder = CreateContainerBuilder();

                return containerBuilder;
            }
        }

        private static ContainerBuilder CreateContainerBuilder()
        {
            var builder = new ContainerBuilder();

            Register(builder);

            return builder;
        }

        /// <summary>
        /// This is public so that the same registrations can also be applied to an external
        /// builder.
        /// </summary>
        public static void Register(ContainerBuilder builder)
        {
            builder.RegisterModule(new DataBaseModule());
            builder.RegisterModule(new ServiceModule());
            builder.RegisterModule(new DataExportModule(true));
            builder.RegisterModule(new DokumentenModule());
            builder.RegisterGeneric(typeof(ServiceCreator<>)).As(typeof(IServiceCreator<>)).InstancePerLifetimeScope();
        }

        public IDokumentAblage DokumentAblage => dokumentAblage.Value;

        public IDokumentAblage DruckAblage => druckAblage.Value;

        public IDokumentAblage DatenbankAblage => datenbankAblage.Value;

        public IDokumentAblage DateiAblage => dateiAblage.Value;

        public DokumentenManagement(IDokumentRepository dokumentRepository, IUserCommunicator userCommunicator, IDokumentAblage[] ablagen, IDokumentenManagementInfo parameter, IComponentContext context, IServiceCreator<IProcessService> processService)
        {
            this.processService = processService;
            Info = parameter;
            this.ablagen = ablagen;
            DokumentRepository = dokumentRepository;
            this.userCommunicator = userCommunicator;

            // The first two targets are resolved by registration name, and the last two by
            // concrete type.
            dokumentAblage = new Lazy<IDokumentAblage>(() => context.ResolveNamed<IDokumentAblage>("DokumentAblageZiel"));

            druckAblage = new Lazy<IDokumentAblage>(() => context.ResolveNamed<IDokumentAblage>("DokumentDruckZiel"));
            datenbankAblage = new Lazy<IDokumentAblage>(() => context.Resolve<DatenbankAblage>());
            dateiAblage = new Lazy<IDokumentAblage>(() => context.Resolve<DateiDirektAblage>());
        }

        public bool IsOpenAllowed(int docId)
        {
            // The first failing check shows its own error and returns false. The Vorgang check
            // applies only when the document belongs to a Vorgang.
            if (DokumentRepository.ExistVorgangFor(docId) && !DokumentRepository.HasUserVorgangsBerechtigung(docId))
            {
                userCommunicator.Error(ml.ml_string(2063, "Berechtigungsproblem"), ml.ml_string(4271, "Keine Berechtigung zum Öffnen oder Bearbeiten eines Dokuments, das einem Vorgang dieser Vorgangsart zugeordnet ist!"));
                return false;
            }
            if (Info.KeineGeldbeträge && DokumentRepository.IsRechnungsDokument(docId))
            {
                userCommunicator.Error(ml.ml_string(2063, "Berechtigungsproblem"), ml.ml_string(2297, "Keine Berechtigung zum Öffnen oder Bearbeiten eines Dokuments, das Rechnungsvorgängen zugewiesen ist!"));
                return false;
            }

            return true;
        }

        private bool ExistVorgängeFor(int docID)
        {
            return DokumentRepository.GetVorgangsCountFor(docID) > 0;
        }

        private string GetProgrammpfadFor(int? docId)
        {
            // A null ID yields no program path, which makes OpenByProcess fall back to opening by
            // file extension.
            if (!docId.HasValue) return null;
            int vorgangsartId = DokumentRepository.GetVorgangsartFrom(docId.Value);
            return DokumentRepository.GetProgrammpfadFor(vorgangsartId);
        }

        public void RemoveFromDrucklisteAndSendToAblage(int drucklisteID, int docID, int? druckartID = null)
        {
            // This check runs before the transaction starts and throws to the caller instead of
            // showing a message.
            if (DokumentRepository.IsMonitored(docID))
                throw new InvalidOperationException($"Die Datei mit der ID {docID} wird derzeit bearbeitet. Bitte beenden Sie die Bearbeitung der Datei und versuchen Sie es erneut.");
            try
            {
                DokumentRepository.BeginTransaction();

                DokumentRepository.DeleteDrucklistenEintrag(drucklistenEintragId: drucklisteID);

                // The document moves on only when no print-list entry references it any more. For
                // example, a document listed twice keeps one entry after this removal and stays
                // untouched.
                var anz = DokumentRepository.GetDokumentAnzahlInDrucklisteBy(docID);
                if (anz == 0)
                {
                    DokumentToAblage(docID, "Aus Druckliste entfernt.");
                    if (druckartID != null)
                        DokumentRepository.SetDruckartFor(docID, druckartID.Value);
                }
                DokumentRepository.Commit();
            }
            catch (Exception ex)
            {
                // Any failure rolls back the entry deletion together with the archive or delete
                // step. The error is shown but not rethrown, so callers see a normal return.
                DokumentRepository.Rollback();

                userCommunicator.Error(ml.ml_string(1676, "Dokumentablage"), ex.Message);
            }
        }

        private IDokumentAblage GetDruckAblageBy(int docId)
        {
            var existDataInDatabase = DokumentRepository.ExistFileData(docId);

            return GetDruckAblageWhere(existDataInDatabase);
        }

        /// <summary>
        /// With a null flag the configured print target is returned. True returns DatenbankAblage.
        /// False returns DateiAblage when the configured print target is a DatenbankAblage, and the
        /// configured target otherwise.
        /// </summary>
        private IDokumentAblage GetDruckAblageWhere(bool? existDataInDatabase)
        {
            var druckAblage = DruckAblage;

            if (existDataInDatabase.HasValue)
            {
                if (existDataInDatabase.Value)
                    return DatenbankAblage;

                if (druckAblage is DatenbankAblage && !existDataInDatabase.Value)
                    return DateiAblage;
            }

            return druckAblage;
        }

        private void DokumentToAblage(int docID, string bemerkung = null)
        {
            // Unlicensed documents are unlinked from their Vorgang here and then reach the final
            // else branch, so they are deleted.
            if (!Info.IsLizensiert)
            {
                DokumentRepository.DeleteDokumentFromVorgang(docID);
            }

            if (Info.IsLizensiert && ExistVorgängeFor(docID))
            {
                if (Info.DrucklisteDelete == DrucklisteLöschen.Signaturprotokollierung)
                {
                    // GetDokumentFileAblage reports its own errors and returns a failure tuple
                    // instead of throwing. It also marks the document InArbeit before the status
                    // is set to Archiv below.
                    var (filePath, dokumentAblage, _) = GetDokumentFileAblage(docID, writeable: false, bemerkung: "Druckliste: Vorbereitung des Archivierens");

                    DokumentAblage.InsertDokumentContent(docID, filePath, bemerkung);

                    // The final false passes writeToFileStream as false, so the archive status
                    // update does not write to the file stream.
                    DokumentRepository.UpdateDokument(docID, DokumentStatus.Archiv, bemerkung, filePath, false);

                    // The runtime types are compared, so the source target is removed only when it
                    // is a different kind of storage from the archive target.
                    if (DokumentAblage.GetType() != dokumentAblage.GetType())
                    {
                        var dokument = DokumentRepository.GetDokument(docID, false);
                        dokumentAblage.Remove(dokument, filePath);
                    }
                }
                else
                    DokumentRepository.UpdateDokumentInfo(docID, DokumentStatus.Archiv, bemerkung);
            }
            else
                Delete(docID);
        }
        
        public bool IsWriteable(int docId)
        {
            // A document counts as writeable only while a print entry exists for it.
            return DokumentRepository.ExistDruckeintragFor(docId);
        }

        public string GetDokumentFilePath(int elemId, bool writeable = true, bool useInfo = false, string bemerkung = null)
        {
            return GetDokumentFileAblage(elemId, writeable, useInfo, bemerkung).filePath;
        }

        public (string filePath, IDokumentAblage dokumentAblage, int? infoId) GetDokumentFileAblage(int elemId, bool writeable = true, bool useInfo = false, string bemerkung = null)
        {
            // An ID of -1 returns a null path, while the other failure paths return an empty
            // string.
            if (elemId == -1) return (filePath: null, dokumentAblage: null, null);
            // This is the failure result: an empty path, no storage target and no info ID.
            var retVal = (fileName: string.Empty, dokumentAblage: (IDokumentAblage) null, infoId: (int?)null);
            try
            {
                if (!IsOpenAllowed(elemId))
                    return (fileName: string.Empty, dokumentAblage: (IDokumentAblage)null, infoId: null);

                var id = elemId;

                var document = DokumentRepository.GetDokument(id, useInfo);

                // Later repository calls use the loaded document's Id rather than elemId, so they
                // target the record GetDokument returned.
                id = document.Id;

                // gibt es für das Dokument eine temporäre Datei, weil es noch nicht importiert wurde?
                var tempDocExists = document.TempFile != null;

                string fileName = null;
                IDokumentAblage dokumentAblage = null;

                if (tempDocExists)
                {
                    // Zielform er Daten-Ablage holen
                    dokumentAblage = IoC.ResolveKeyed<IDokumentAblage>(AblageMedium.Datenbank);

                    // Ziel auffordern, auf beliebige Form die Daten vom TempFile zu importieren!
                    try
                    {
                        fileName = dokumentAblage.TryToWriteToFile(document);
                    }
                    catch
                    {
                        // Any failure to move the temp file returns the failure result without
                        // showing a message.
                        return retVal;
                    }
                }
                else
                {
                    // immer probieren in den lokalen das Dokument abzulegen
                    foreach (var ablage in ablagen)
                        if (!(ablage is DatenbankAblage))
                        {
                            fileName = ablage.TryToWriteToFile(document);
                            if (fileName != null && File.Exists(fileName))
                            {
                                dokumentAblage = ablage;
                                break;
                            }

                            // The path is reset so that a target whose file does not exist is
                            // never reported as the result.
                            fileName = null;
                        }
                }
                if (dokumentAblage == null || fileName == null || !File.Exists(fileName))
                {
                    var infoTxt = document != null ? $"'{document.Name + document.Endung}'" : string.Empty;

                    userCommunicator.Error(document.FileName, ml.ml_string(2299, $"Die Datei {infoTxt} konnte nicht gefunden werden!"));
                    return retVal;
                }

                // A requested writeable open, or an info-based open served by DateiDirektAblage,
                // is writable only if a print entry exists. For example, writeable true without a
                // print entry opens read-only. Writeable false with useInfo false always stays
                // read-only.
                if (writeable || (useInfo && dokumentAblage is DateiDirektAblage))
                {
                    writeable = IsWriteable(id);
                }

                var fileAttributes = writeable ? FileAttributes.Normal : FileAttributes.ReadOnly;

                File.SetAttributes(fileName, fileAttributes);

                // writeToFileStream is true only when the directory target is not configured, the
                // document had a temp file, and the file is writable.
                var dateDirektOhneDatensicherung = IsDateiDirektAblageAktiv() || document.TempFile == null;

                DokumentRepository.UpdateDokument(id, DokumentStatus.InArbeit, bemerkung, filePath: fileName, writeToFileStream: !dateDirektOhneDatensicherung && writeable);
                
                return (fileName: fileName, dokumentAblage: dokumentAblage, document.InfoId);
            }
            catch (OperationCanceledException)
            {
            }
            catch (OutOfMemoryException ex)
            {
                userCommunicator.Error($"Dokument-ID: {elemId}", $"Die Datei (ID={elemId}) war zu groß um abgerufen zu werden.", ex);
            }
            catch (Exception exc)
            {
                userCommunicator.Error($"Dokument-ID: {elemId}", $"Die Datei (ID={elemId}) konnte nicht geöffnet werden.", exc);
            }

            return retVal;
        }

        private bool IsDateiDirektAblageAktiv()
        {
            return Info.DokumentAblageZiel == AblageMedium.Directory;
        }

        private bool IsDateiDirektAblage(string fileName)
        {
            // This is a case-insensitive substring test. For example, "D:\Ablage\x.pdf" matches a
            // DateiDirektPfad of "d:\ablage".
            return fileName.ToLower().Contains(Info.DateiDirektPfad.ToLower());
        }

        private bool IsReadOnlyFile(string fileName)
        {
            return (File.GetAttributes(fileName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
        }

        public bool OpenDokument(int docId, bool useInfo = false, bool forceLizenz = true)
        {
            if (!isOpening)
            {
                isOpening = true;
                try
                {
                    // Opening via info requests read-only access, although GetDokumentFileAblage
                    // may still grant write access.
                    string filePath = GetDokumentFilePath(docId, !useInfo, useInfo);
                    if (!string.IsNullOrEmpty(filePath))
                    {
                        if (File.Exists(filePath))
                        {
                            // && binds tighter than ||. Either the installation is licensed, or
                            // the document is writeable and forceLizenz is false. For example, an
                            // unlicensed install with the default forceLizenz shows the error.
                            if (Info.IsLizensiert || IsWriteable(docId) && !forceLizenz)
                            {
                                OpenFile(docId, filePath);
                            }
                            else
                            {
                                userCommunicator.Error(ml.ml_string(2210, "Fehler"), ml.ml_string(2304, "Die Dokumentablage ist nicht lizensiert!"));
                            }
                        }
                        else
                        {
                            userCommunicator.Warning(filePath, ml.ml_string(2305, "Die angegebene Datei existiert nicht!"));
                        }
                    }

                    // The result is false on every path.
                    return false;
                }
                catch (IOException ex)
                {
                    // Only IOException is caught here. The finally block resets isOpening for any
                    // exception.
                    userCommunicator.Error(ml.ml_string(1018, "Dokument"), ml.ml_string(2302, "Die Datei konnte nicht geöffnet werden, da kein Programm mit dieser Dateiendung verknüpft ist."), ex);
                }
                finally
                {
                    isOpening = false;
                }
            }
            return false;
        }

        public void OpenFile(int? docId, string fileName)
        {
            try
            {
                // A null ID is looked up as -1.
                bool istInUse = DokumentRepository.IsMonitored(docId ?? -1);

                if (!istInUse || ShouldOpenMonitoredReadOnly(docId.Value))
                {
                    // A monitored file is opened only after the user agrees. It is then set
                    // read-only and is not registered again.
                    if (istInUse)
                    {
                        FileInfo fileInfo = new FileInfo(fileName);
                        fileInfo.IsReadOnly = true;
                    }
                    OpenByProcess(docId, fileName);

                    // Registration is skipped for files in the direct-storage path and for files
                    // opened read-only, so only writable working copies are monitored.
                    if (docId != null && !istInUse && !IsDateiDirektAblage(fileName) && !IsReadOnlyFile(fileName))
                    {
                        DokumentRepository.AddToMonitor(docId.Value, fileName);
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception exc)
            {
                userCommunicator.Error("Dokument", exc.Message, exc);
            }
        }

        private void OpenByProcess(int? docId, string fileName)
        {
            // Opening falls back to the file extension when there is no program path, or when
            // validation or start failed after its error was shown. For example, a configured
            // program missing on disk shows an error and then opens the file by extension.
            if (TryStartProgrammWithProgrammpfad(docId, fileName)) return;

            StartProcessByExtension(docId, fileName);
        }

        private void StartProcessByExtension(int? docId, string fileName)
        {
            string ext = Path.GetExtension(fileName).ToLower();
            // The lowercased extension, such as ".pdf", selects a named service, and the default
            // service is used when none exists.
            var processService = this.processService.CreateByName(ext) ?? this.processService.Create();

            processService.Start(fileName, null, docId);
        }

        private bool TryStartProgrammWithProgrammpfad(int? docId, string fileName)
        {
            string programmpfad = GetProgrammpfadFor(docId);

            bool hasStarted = false;
            try
            {
                ValidateProgrammpfad(programmpfad);
                hasStarted = StartProgrammWithProgrammpfad(fileName, programmpfad);
            }
            catch (Exception ex)
            {
                // The exception is reported and swallowed, so the caller receives false.
                ShowStartProgrammError(ex);
            }

                return hasStarted;
        }

        private void ShowStartProgrammError(Exception ex)
        {
            userCommunicator.Error("Datei mit Programm ausführen", ex);
        }

        private bool StartProgrammWithProgrammpfad(string fileName, string programmpfad)
        {
            if (string.IsNullOrEmpty(programmpfad)) return false;

            var processService = this.processService.Create();

            // Quoting keeps a path with spaces as one argument.
            string parameterAktenSource = "\"" + fileName + "\"";
            processService.Start(programmpfad, parameterAktenSource);

            return true;
        }

        private void ValidateProgrammpfad(string programmpfad)
        {
            // An empty path passes validation here, and StartProgrammWithProgrammpfad then returns
            // false.
            if (string.IsNullOrEmpty(programmpfad)) return;

            bool programmFile = File.Exists(programmpfad);
            if ((false == programmFile))
            {
                throw new Exception("Das Programm \"" + programmpfad + "\" konnte zum Starten nicht gefunden werden.\r\nBitte überprüfen Sie die Einstellung der Vorgangsart oder die Freigabe des Programms.");
            }
        }

        private bool ShouldOpenMonitoredReadOnly(int docId)
        {
            var dateiname = DokumentRepository.GetDateiname(docId);
            string benutzerName = DokumentRepository.GetBenutzerNameMonitoring(docId);
            // Answering yes means the document is opened read-only.
            return userCommunicator.Question("Dokument",
                $"Das Dokument '{dateiname}' wird derzeit von Benutzer '{benutzerName}' bearbeitet.\r\nMöchten Sie das Dokument schreibgeschützt öffnen?");
        }

        public int CopyToPrintJob(int docId)
        {
            var newDocID = DokumentRepository.CopyDokument(docId);

            // With the default writeable flag this also marks the original document InArbeit
            // before its content is written into the copy.
            string filePath = GetDokumentFilePath(docId);

            Update(newDocID, filePath, null, DokumentStatus.Druckauftrag);

            return newDocID;
        }

        public int? AddAsPrintJob(string fileName, string bemerkung, bool deleteAfterArchive = false, DateTime? datum = null, Action<int?> onAfterDokumentIdCreated = null)
        {
            return AddToAblage(DruckAblage, fileName, deleteAfterArchive, datum, bemerkung, onAfterDokumentIdCreated);
        }

        public void Update(int docId, string filePath, string bemerkung = null, DokumentStatus dokumentStatus = DokumentStatus.Druckauftrag)
        {
            // Ablage status goes to the document target. Any other status goes to the print target
            // chosen by whether file data already exists in the database.
            var dokumentAblage = dokumentStatus == DokumentStatus.Ablage ? DokumentAblage : GetDruckAblageBy(docId);

            dokumentAblage.InsertDokumentContent(docId, filePath, bemerkung, dokumentStatus);
        }

        private int? AddToAblage(IDokumentAblage ablage, string fileName, bool deleteAfterArchive = false, DateTime? datum = null, string bemerkung = null, Action<int?> onAfterDokumentIdCreated = null)
        {
            if (datum == null)
                datum = DateTime.Now;

            FileInfo fi = new FileInfo(fileName);
            // Only the last extension is stripped. For example, "Bericht.final.pdf" gives the name
            // "Bericht.final" and the type ".pdf".
            string name = fi.Name.Substring(0, fi.Name.Length - fi.Extension.Length);
            // A missing file returns null without inserting anything.
            if (!fi.Exists) return null;
            return ablage.Insert(fileName, name, fi.Extension, deleteAfterArchive, bemerkung, onAfterDokumentIdCreated);
        }

        public int? AddToAblage(string fileName, bool deleteAfterArchive = false, DateTime? datum = null, Action<int?> onAfterDokumentIdCreated = null)
        {
            return AddToAblage(DokumentAblage, fileName, deleteAfterArchive, datum, "Datei in GEObüro archiviert.", onAfterDokumentIdCreated);
        }

        public static bool IsFileAccessible(string filename)
        {
            return FileEx.IsFileWritable(filename);
        }

        public void UpdateDokumentInfos(int docId)
        {
            DokumentAblage.UpdateDokumentInfos(docId);
        }

        public bool ShouldWaitForEditEnd()
        {
            // Waiting for the edit to end is needed unless the print target is DateiDirektAblage.
            return !(DruckAblage is DateiDirektAblage);
        }

        public void Delete(int docId)
        {
            DeleteDokument(docId);
        }

        private void DeleteDokument(int docId)
        {
            // Linked documents are deleted depth first before their parent.
            foreach (var childDocId in DokumentRepository.GetLinkedDokumentFrom(docId))
                DeleteDokument(childDocId);

            // Both targets are cleared whichever one actually holds the content.
            DateiAblage.Delete(docId);
            DatenbankAblage.Delete(docId);
        }
    }
}
