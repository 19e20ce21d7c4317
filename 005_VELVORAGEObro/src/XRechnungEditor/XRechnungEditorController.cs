/*
 * Connects the e-invoice editor to loading, saving and exporting, and passes most calls to
 * XRechnungDokumentManager. Save and SaveAndExport report failure by returning false instead of
 * throwing. Save errors are shown with the exception message, export errors with a general
 * message, and an OperationCanceledException from export is swallowed without any message. Export
 * runs only after a successful save and uses the stored document name as the dialog's initial file
 * name.
 */
using VELVORA.Core.Contracts;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data.ERechnung;
using VELVORA.GEObüro.IO.ERechnungen;
using VELVORA.GEObüro.Views;
using VELVORA.GEObüro.XRechnungEditor.IO;
using s2industries.ZUGFeRD;
using System;
using System.Collections.Generic;

namespace VELVORA.GEObüro.XRechnungEditor
{
    public class XRechnungEditorController : IXRechnungEditorController
    {
        /// <summary>
        /// The factory is invoked anew for each error message instead of being held as one
        /// communicator.
        /// </summary>
        private Func<IUserCommunicator> getUserCommunicator;
        private readonly IViewController viewController;
        private readonly ERechnungFileExporter xmlExporter;
        private readonly XRechnungDokumentManager dokumentManager;

        public XRechnungEditorController(IViewController viewController, Func<IUserCommunicator> getUserCommunicator, ERechnungFileExporter XmlExporter, XRechnungDokumentManager dokumentManager)
        {
            this.viewController = viewController;
            this.xmlExporter = XmlExporter;
            this.dokumentManager = dokumentManager;
            this.getUserCommunicator = getUserCommunicator;
        }

        public int GetAuftragIdFrom(int dokumentId)
        {
            return dokumentManager.GetAuftragId(dokumentId);
        }

        public string LoadDokumentFromAblage(int docId)
        {
            return dokumentManager.LoadDokumentFromAblage(docId);
        }

        public InvoiceDescriptor LoadXRechnungDataFrom(string filePath)
        {
            return dokumentManager.LoadInvoiceDescriptor(filePath);
        }

        public ERechnungFileDefinition LoadFileDefinitionFrom(string filePath)
        {
            return dokumentManager.LoadFileDefinitionFrom(filePath);
        }

        public bool SaveAndExport(IEnumerable<IXRechnungFile> begleitendeDokumente, int docId, InvoiceDescriptor invoiceDescriptor, ERechnungFileDefinition eRechnungFileDefinition)
        {
            // The exporter fetches the file from the store by id, so it only runs once Save has
            // returned true.
            if (Save(begleitendeDokumente, docId, invoiceDescriptor, eRechnungFileDefinition))
            {
                var fileName = dokumentManager.GetDokumentNameFor(docId);
                return ExportToXml(docId, fileName);
            }
            return false;
        }

        private bool ExportToXml(int docId, string filePath)
        {
            // Cancelling the save dialog arrives as OperationCanceledException and returns false
            // with no message; any other exception is reported to the user.
            try
            {
                xmlExporter.Export(docId, filePath);
                return true;
            }
            catch (OperationCanceledException)
            { }
            catch (Exception ex)
            {
                getUserCommunicator.Invoke().Error("E-Rechnung exportieren", "Beim Exportieren der E-Rechnung trat ein Fehler auf.", ex);
            }
            return false;
        }

        public bool Save(IEnumerable<IXRechnungFile> begleitendeDokumente, int docId, InvoiceDescriptor invoiceDescriptor, ERechnungFileDefinition eRechnungFileDefinition)
        {
            try
            {
                dokumentManager.UpdateXRechnungDokument(docId, invoiceDescriptor, begleitendeDokumente, eRechnungFileDefinition);
                return true;
            }
            catch (Exception ex)
            {
                // The message text appears in the dialog text as well as being passed as the
                // exception, so, for example, the attachment error from the document manager shows
                // on its own line.
                getUserCommunicator.Invoke().Error("E-Rechnung speichern", $"Beim Speichern der E-Rechnung trat ein Fehler auf.\r\n{ex.Message}", ex);
                return false;
            }
        }
    }
}
