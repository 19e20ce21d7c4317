/*
 * Maintains the list of files attached to a ZUGFeRD/XRechnung invoice for an editor: it loads the
 * invoice's existing attachments and adds files from the document management system or from disk.
 * It also renames, opens and removes entries. The caller owns the BindingList and passes it into
 * every method, and the controller only changes its contents. LoadBegleitendeDokumenteFrom must
 * run first: it rejects invoices with empty attachments and stores the order id that the document
 * picker needs. Entries taken from document management keep their document id, which is how a new
 * picker selection is compared with the current list, while files from disk are typed
 * ExterneDatei. Loading and AddFileFromDisk pass exceptions to the caller, and the other public
 * actions report them to the user.
 */
using VELVORA.Core;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Services;
using VELVORA.Core.Extensions;
using VELVORA.Core.Reflection;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.Data.ERechnung;
using VELVORA.GEObüro.DokumentAuswahl;
using VELVORA.GEObüro.Views;
using VELVORA.GEObüro.XRechnungEditor.IO;
using s2industries.ZUGFeRD;
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using VELVORA.Core.Collections.Extensions;

namespace VELVORA.GEObüro.XRechnungEditor
{
    public class BegleitendeDokumenteController : IXRechnungBegleitendeDokumenteController<InvoiceDescriptor>
    {
        private readonly IViewController viewController;
        private readonly IServiceCreator<IView> iViewCreator;
        private readonly IDokumentenManagement dokumentenManagement;
        private readonly Func<IUserCommunicator> getUserCommunicator;
        private readonly IProcessService provessService;
        private readonly XRechnungAttachmentRenamer renamer;
        private readonly XRechnungAttachmentUnpacker unpacker;
        private readonly IDokumentAuswahlService dokumentAuswahlService;
        /// <summary>
        /// Produces the paths the user chose in an open-files dialog, and yields an empty array
        /// when the dialog returns null.
        /// </summary>
        private Func<IEnumerable<string>> getFilesFromDiskToAdd;

        /// <summary>
        /// Null until LoadBegleitendeDokumenteFrom runs; SelectBegleitendeDokumenteFromVorgänge
        /// reads it with .Value.
        /// </summary>
        private int? auftragId;

        public BegleitendeDokumenteController(
            IViewController viewController,
            IDokumentAuswahlService dokumentAuswahlService,
            IServiceCreator<IView> iViewCreator,
            IDokumentenManagement dokumentenManagement,
            Func<IUserCommunicator> getUserCommunicator,
            IProcessService provessService,
            XRechnungAttachmentRenamer renamer,
            XRechnungAttachmentUnpacker unpacker)
        {
            this.dokumentAuswahlService = dokumentAuswahlService;
            this.unpacker = unpacker;
            this.renamer = renamer;
            this.getUserCommunicator = getUserCommunicator;
            this.dokumentenManagement = dokumentenManagement;
            this.iViewCreator = iViewCreator;
            this.viewController = viewController;
            this.provessService = provessService;

            // The extension filter matches the extension list passed to the document picker in
            // SelectBegleitendeDokumenteFromVorgänge.
            this.getFilesFromDiskToAdd = () => this.getUserCommunicator().AskForOpenFiles(null, "PDF (*.pdf)|*.pdf|PNG (*.png)|*.png|JPG (*.jpg)|*.jpg|JPEG (*.jpeg)|*.jpeg|CSV (*.csv)|*.csv|XLSX (*.xlsx)|*.xlsx|ODS (*.ods)|*.ods|XML (*.xml)|*.xml", "Dateien auswählen", null, null) ?? Array.Empty<string>();
        }

        /// <summary>
        /// Validates before unpacking, so an invoice with an empty attachment throws and no list is
        /// built.
        /// </summary>
        public BindingList<IXRechnungFile> LoadBegleitendeDokumenteFrom(InvoiceDescriptor xRechnungData, int auftragId)
        {
            ValidateAdditionalDocuments(xRechnungData);
            this.auftragId = auftragId;

            var begleitendeDokumenteFiles = unpacker.GetXRechnungFiles(xRechnungData);

            BindingList<IXRechnungFile> result = new BindingList<IXRechnungFile>();
            result.AddRange(begleitendeDokumenteFiles);
            return result;
        }

        private void ValidateAdditionalDocuments(InvoiceDescriptor xRechnungData)
        {
            // An attachment that fails the check stops loading. A document typed as BT-17 or BT-18
            // is exempt even when it has no data, because it only carries a reference number.
            if (xRechnungData.GetAdditionalReferencedDocuments().FirstOrDefault(d => IsAngehangenesDokumentOhneDaten(d)) != null)
            {
                throw new Exception($"Die zu bearbeitende E-Rechnung ist nicht bearbeitbar. In der E-Rechnung befinden sich Dateien ohne Inhalt.");
            }
        }

        /// <summary>
        /// True only for a real attachment, meaning a type code other than the two reference-number
        /// codes, whose binary object is null or zero bytes long.
        /// </summary>
        public static bool IsAngehangenesDokumentOhneDaten(AdditionalReferencedDocument d)
        {
            return IsAngehangenesDokument(d) && !ExistDaten(d);
        }

        public static bool IsAngehangenesDokument(AdditionalReferencedDocument d)
        {
            return !IsGeschäftsnummerBT18(d) && !IsVergabenummerBT17(d);
        }

        private static bool ExistDaten(AdditionalReferencedDocument d)
        {
            return d.AttachmentBinaryObject != null && d.AttachmentBinaryObject.Length > 0;
        }

        public static bool IsGeschäftsnummerBT18(AdditionalReferencedDocument d)
        {
            return d.TypeCode == AdditionalReferencedDocumentTypeCode.InvoiceDataSheet;
        }

        public static bool IsVergabenummerBT17(AdditionalReferencedDocument d)
        {
            return d.TypeCode == AdditionalReferencedDocumentTypeCode.PriceSalesCatalogueResponse;
        }

        /// <summary>
        /// Opens the picker with the document ids that are already attached marked as selected. The
        /// picker's result is then applied as a difference: ids that are no longer selected are
        /// removed and newly selected ids are added. A cancel raises OperationCanceledException and
        /// is ignored silently. Any other failure, including a missing order id, is shown as an
        /// error.
        /// </summary>
        public void SelectBegleitendeDokumenteFromVorgänge(BindingList<IXRechnungFile> begleitendeDokumente)
        {
            try
            {
                // Only entries from document management are counted, and each of them is expected
                // to carry a DokumentId.
                var selectedDokumentIds = GetDokumentIdsFrom(begleitendeDokumente);

                var endungen = new string[] { ".pdf", ".png", ".jpg", ".jpeg", ".csv", ".xlsx", ".ods", ".xml" };
                var items = dokumentAuswahlService.Show(this.auftragId.Value, selectedDokumentIds.ToArray(), endungen);

                // When the picker returns null, the list stays unchanged.
                if (items != null)
                {
                    SetBegleitendeDokumenteFromDokumentAuswahl(items, selectedDokumentIds, begleitendeDokumente);
                }
            }
            catch (System.OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                getUserCommunicator().Error("Dokument zu E-Rechnung hinzufügen", $"Beim Hinzufügen eines Dokuments zur E-Rechnung kam es zu einem Fehler.", ex);
            }
        }

        private IEnumerable<int> GetDokumentIdsFrom(BindingList<IXRechnungFile> begleitendeDokumente)
        {
            return begleitendeDokumente.Cast<IXRechnungFile>().Where(dokument => dokument.Typ == XRechnungFileType.DokumentenmanagementSystem)
                            .Select(dokument => dokument.DokumentId.Value);
        }

        private void SetBegleitendeDokumenteFromDokumentAuswahl(IList<IDokumentAuswahlItem> items, IEnumerable<int> previouslySelectedDokumentIds, BindingList<IXRechnungFile> begleitendeDokumente)
        {
            // Removal runs before adding. The lazily evaluated previously selected ids then no
            // longer include the removed entries, and those entries are not selected, so they are
            // never added again.
            RemoveDokumente(previouslySelectedDokumentIds, items, begleitendeDokumente);
            AddDokumente(previouslySelectedDokumentIds, items, begleitendeDokumente);
        }

        private void RemoveDokumente(IEnumerable<int> previouslySelectedDokumentIds, IList<IDokumentAuswahlItem> items, BindingList<IXRechnungFile> begleitendeDokumente)
        {
            var dokumentIdsToRemove = GetDokumentIdsToRemove(items, previouslySelectedDokumentIds);
            RemoveDokumente(dokumentIdsToRemove, begleitendeDokumente);
        }

        private void AddDokumente(IEnumerable<int> previouslySelectedDokumentIds, IList<IDokumentAuswahlItem> items, BindingList<IXRechnungFile> begleitendeDokumente)
        {
            var dokumentIdsToAdd = GetDokumentIdToAdd(items, previouslySelectedDokumentIds);
            AddBegleitendeDokumente(dokumentIdsToAdd, begleitendeDokumente);
        }

        private int[] GetDokumentIdsToRemove(IEnumerable<IDokumentAuswahlItem> items, IEnumerable<int> previouslySelectedDokumentIds)
        {
            // The result is materialized with ToArray because it is computed by enumerating the
            // list that the removal loop changes afterwards.
            return previouslySelectedDokumentIds.Where(dokumentId => !IsDokumentSelected(dokumentId, items)).ToArray();
        }

        private bool IsDokumentSelected(int dokumentId, IEnumerable<IDokumentAuswahlItem> items)
        {
            return items.Any(anhang => anhang.Selected && anhang.DokumentId == dokumentId);
        }

        private IEnumerable<int> GetDokumentIdToAdd(IEnumerable<IDokumentAuswahlItem> items, IEnumerable<int> previouslySelectedDokumentIds)
        {
            // Example: the list holds ids 3 and 5, and the picker returns 5 and 7 as selected. Id
            // 7 is added here, id 3 is removed, and id 5 is left untouched.
            return items.Cast<IDokumentAuswahlItem>()
                                    .Where(anhang => anhang.Selected && !previouslySelectedDokumentIds.Contains(anhang.DokumentId))
                                    .Select(anhang => anhang.DokumentId);
        }

        private void AddBegleitendeDokumente(IEnumerable<int> dokumentIdsToAdd, BindingList<IXRechnungFile> begleitendeDokumente)
        {
            foreach (var dokumentIdToAdd in dokumentIdsToAdd)
            {
                // Fetches the stored document's file path and renames that file to the file name
                // recorded in document management. The path returned by the renamer becomes the
                // entry's path.
                var file = GetDokumentKopieForXRechnung(dokumentIdToAdd);
                AddBegleitendesDokument(begleitendeDokumente, file, XRechnungFileType.DokumentenmanagementSystem, dokumentIdToAdd);
            }
        }

        private void AddBegleitendesDokument(BindingList<IXRechnungFile> begleitendeDokumente, string filePath, XRechnungFileType typ, int? dokumentId = null)
        {
            var xRechnungFile = CreateBegleitendesDokument(filePath, typ, dokumentId);

            begleitendeDokumente.Add(xRechnungFile);
        }

        private XRechnungFile CreateBegleitendesDokument(string filePath, XRechnungFileType typ, int? dokumentId = null)
        {
            // Name and Pfad come from the FileInfo, so Pfad is always the full path. A missing
            // file throws, and the entry is not added.
            FileInfo fileInfo = new FileInfo(filePath);

            if (fileInfo.Exists)
            {
                return new XRechnungFile()
                {
                    Name = fileInfo.Name,
                    Pfad = fileInfo.FullName,
                    Typ = typ,
                    DokumentId = dokumentId
                };
            }
            else
            {
                throw new Exception("Die Datei konnte nicht gefunden werden.");
            }
        }

        private string GetDokumentKopieForXRechnung(int dokumentId)
        {
            string pathDokument = GetDokumentForXRechnung(dokumentId);

            string dateiName = GetDateiName(dokumentId);

            pathDokument = renamer.RenameFile(pathDokument, dateiName);

            return pathDokument;
        }

        private string GetDateiName(int dokumentId)
        {
            return dokumentenManagement.DokumentRepository.GetDateiname(dokumentId);
        }

        private string GetDokumentForXRechnung(int dokumentId)
        {
            return dokumentenManagement.GetDokumentFilePath(dokumentId, false, false, "Datei wird für E-Rechnung abgerufen.");
        }

        /// <summary>
        /// First cannot fail here because every id to remove was read from this same list.
        /// </summary>
        private void RemoveDokumente(int[] dokumentIdsToRemove, BindingList<IXRechnungFile> begleitendeDokumente)
        {
            foreach (var idToRemove in dokumentIdsToRemove)
            {
                var dokument = begleitendeDokumente.First(a => a.DokumentId == idToRemove);
                begleitendeDokumente.Remove(dokument);
            }
        }

        public void RenameFile(IXRechnungFile file, BindingList<IXRechnungFile> begleitendeDokumente)
        {
            try
            {
                renamer.RenameFile(file);
                int itemIndex = begleitendeDokumente.IndexOf(file);
                // ResetItem raises a change notification for the renamed entry, so bound views
                // show the new name.
                begleitendeDokumente.ResetItem(itemIndex);
            }
            catch (Exception ex)
            {
                getUserCommunicator().Error("Datei umbenennen", $"Das Umbenennen der Datei schlug fehl. Bitte überprüfen Sie, ob der gewünschte Dateiname zulässig ist.", ex);
            }
        }

        public void OpenFile(IXRechnungFile file)
        {
            try
            {
                provessService.Start(file.Pfad, null, null);
            }
            catch (Exception ex)
            {
                getUserCommunicator().Error("Datei öffnen", $"Beim Öffnen der Datei '{file.Name}' trat ein Fehler auf.", ex);
            }
        }

        public void RemoveFile(IXRechnungFile file, BindingList<IXRechnungFile> begleitendeDokumente)
        {
            try
            {
                // Removing a file that is not in the list does nothing.
                if (begleitendeDokumente.Contains(file))
                {
                    begleitendeDokumente.Remove(file);
                }
            }
            catch (Exception ex)
            {
                getUserCommunicator().Error("Datei entfernen", $"Beim Entfernen der Datei '{file.Name}' trat ein Fehler auf.", ex);
            }
        }

        public void UserAddFileFromDisk(BindingList<IXRechnungFile> begleitendeDokumente)
        {
            try
            {
                // A cancelled dialog gives an empty sequence, so nothing is added. When one file
                // fails, the files added before it stay in the list.
                var filesToAdd = getFilesFromDiskToAdd();

                AddBegleitendeDokumente(filesToAdd, begleitendeDokumente);
            }
            catch (Exception ex)
            {
                getUserCommunicator().Error("Datei hinzufügen", "Beim Hinzufügen von Dateien trat ein Fehler auf.", ex);
            }
        }

        private void AddBegleitendeDokumente(IEnumerable<string> filesToAdd, BindingList<IXRechnungFile> begleitendeDokumente)
        {
            foreach (var fileToAdd in filesToAdd)
            {
                AddBegleitendesDokument(begleitendeDokumente, fileToAdd, XRechnungFileType.ExterneDatei);
            }
        }

        /// <summary>
        /// Unlike UserAddFileFromDisk, this skips missing files and paths already in the list, and
        /// it passes exceptions to the caller.
        /// </summary>
        public void AddFileFromDisk(string[] filePaths, BindingList<IXRechnungFile> begleitendeDokumente)
        {
            var filePathsNotAlreadyInBegleitendeDokumente = GetFilePathsNotInBegleitendeDokumente(filePaths, begleitendeDokumente);

            foreach (var filePath in filePathsNotAlreadyInBegleitendeDokumente)
            {
                AddBegleitendesDokument(begleitendeDokumente, filePath, XRechnungFileType.ExterneDatei);
            }
        }

        private string[] GetFilePathsNotInBegleitendeDokumente(string[] filePaths, BindingList<IXRechnungFile> begleitendeDokumente)
        {
            // The comparison ignores case, so C:\A.pdf and c:\a.pdf count as the same file. Null
            // or empty paths are skipped.
            return filePaths.Cast<string>().Where(filePath => !string.IsNullOrEmpty(filePath) && File.Exists(filePath)
                                                           && !begleitendeDokumente.Any(a => a.Pfad.Equals(filePath, StringComparison.OrdinalIgnoreCase)))
                                                      .ToArray();
        }
    }
}
