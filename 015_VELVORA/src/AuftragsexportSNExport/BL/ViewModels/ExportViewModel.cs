/*
 * Runs the export command. It asks for a save path, starting in a search-path folder and with a
 * file name built from the selected order. It then writes Auftrag to that path and, when a path
 * was given, shows a success message and opens the target folder. SelectedAuftrag has to be set
 * before the command runs because its Id is read directly, and Auftrag supplies the data that is
 * exported. All services are Lazy, so each is created on its first use inside the command.
 */
using VELVORA.AuftragsexportSN.Contracts;
using PortalSNExport.Model.PortalSn;
using VELVORA.AuftragsexportSNExport.BL.Controllers;
using VELVORA.AuftragsexportSNExport.Contracts.Controllers;
using VELVORA.AuftragsexportSNExport.Contracts.ViewModels;
using VELVORA.AuftragsexportSNExport.UI.Services;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using NLog;
using System;

namespace VELVORA.AuftragsexportSNExport.BL.ViewModels
{
    internal class ExportViewModel : IExportViewModel
    {
        private readonly Lazy<SaveFileService> getSaveFilePathsService;
        private readonly Lazy<SuchpfadeService> suchpfadeService;
        private readonly Lazy<IAuftragsexportSNController> exportToPortalSnController;
        private readonly Lazy<IUserCommunicator> communicator;
        private readonly Lazy<ShowDirectoryService> showDirectoryService;

        public string ExportFilePath { get; private set; }
        public IAuftrag? SelectedAuftrag { get; set; }
        public auftragType? Auftrag { get; set; }
        public DefaultCommand ExportCommand { get; }

        public ExportViewModel(
            Lazy<SaveFileService> getSaveFilePaths,
            Lazy<SuchpfadeService> suchpfadeService,
            Lazy<IAuftragsexportSNController> exportToPortalSnController,
            Lazy<IUserCommunicator> communicator,
            Lazy<ShowDirectoryService> showDirectoryService)
        {
            this.getSaveFilePathsService = getSaveFilePaths;
            this.suchpfadeService = suchpfadeService;
            this.exportToPortalSnController = exportToPortalSnController;
            this.communicator = communicator;
            this.showDirectoryService = showDirectoryService;

            ExportCommand = new DefaultCommand(_ =>
            {
                ExportToPortalSn();
            });
        }

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private void ExportToPortalSn()
        {
            logger.Info("ExportToPortalSn");

            // The path is determined first. An empty or whitespace path makes ExecuteAuftragExport
            // return early and skips both notifications below.
            SetExportFilePath(SelectedAuftrag);

            ExecuteAuftragExport();
            // The same check as in ExecuteAuftragExport ties the message and folder display to an
            // export that was actually started. An exception thrown by Export leaves the method
            // before either one runs.
            if (!string.IsNullOrWhiteSpace(ExportFilePath))
            {
                ShowInfoExportFinished();
                ShowDirectoryOfExportFile();
            }
        }

        private void SetExportFilePath(IAuftrag? selectedAuftrag)
        {
            logger.Debug($"{nameof(SetExportFilePath)}: AuftragId={selectedAuftrag?.Id}");

            var initialDirectory = GetSuchPfadInitialDirectory();
            var initialFileName = GetInitialFileName(selectedAuftrag);
            // selectedAuftrag.Id is read without a null check, so a null selection throws here,
            // unlike the null-tolerant logging above.
            ExportFilePath = GetSaveFilePath(initialDirectory, initialFileName, selectedAuftrag.Id);
        }

        private string GetSaveFilePath(string initialDirectory, string initialFileName, int auftragId)
        {
            return getSaveFilePathsService.Value.GetSaveFilePaths(
                initialDirectory,
                initialFileName,
                auftragId);
        }

        private string GetInitialFileName(IAuftrag selectedAuftrag)
        {
            // Calls a static method of ExportToPortalSnCController, not the injected
            // exportToPortalSnController.
            return ExportToPortalSnCController.GetInitialFileName(selectedAuftrag);
        }

        private string GetSuchPfadInitialDirectory()
        {
            // Reads the SelectedAuftrag property rather than the argument passed to
            // SetExportFilePath; both hold the same object during ExportToPortalSn.
            return suchpfadeService.Value.GetInitialDirectory(SelectedAuftrag.Id);
        }

        private void ExecuteAuftragExport()
        {
            // Logging happens before the path check, so attempts without a path are also recorded.
            logger.Info($"Exportiere Auftrag mit Id {SelectedAuftrag?.Id} und Exportpfad ist '{ExportFilePath}'");
            if (string.IsNullOrWhiteSpace(ExportFilePath)) return;

            // Writes Auftrag, the auftragType object, not SelectedAuftrag, which only supplies id
            // and file name.
            exportToPortalSnController.Value.Export(
                Auftrag,
                ExportFilePath);
        }

        private void ShowInfoExportFinished()
        {
            communicator.Value.Info(
                "Export als XML-Datei",
                $"Die Datei \"{ExportFilePath}\" wurde erfolgreich exportiert.");
        }

        private void ShowDirectoryOfExportFile()
        {
            showDirectoryService.Value.ShowDirectory(ExportFilePath);
        }
    }
}
