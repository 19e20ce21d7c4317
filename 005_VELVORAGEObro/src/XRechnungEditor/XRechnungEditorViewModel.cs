/*
 * Holds the state of the e-invoice editor screen for data binding. Setting CurrentDocId to a new
 * value loads the document through the editor controller: first the invoice data and file
 * definition, then the accompanying files for the document's Auftrag, which refill
 * BegleitendeDokumente. The attachment commands hand that same list to the accompanying-documents
 * controller. Save and SaveAndExport pass the list, id, invoice data and definition to the editor
 * controller, and Exported is raised only when saving and exporting both succeed.
 */
using VELVORA.Core.Collections.Extensions;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Commands;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data.ERechnung;
using VELVORA.GEObüro.IO.ERechnungen;
using s2industries.ZUGFeRD;
using System;
using System.ComponentModel;

namespace VELVORA.GEObüro.XRechnungEditor
{
    public class XRechnungEditorViewModel : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }

        #endregion

        /// <summary>
        /// The field starts at -1, so assigning any real id triggers loading.
        /// </summary>
        private int currentDocId = -1;
        public int CurrentDocId
        {
            get => currentDocId;
            set
            {
                // Assigning the same id again returns without reloading the data or the list.
                if (currentDocId == value)
                    return;

                // The field is set before loading because the loaders read CurrentDocId. If
                // loading throws, the new id stays set and no PropertyChanged is raised.
                currentDocId = value;
                OnCurrentDocIdChanged();

                RaisePropertyChanged(new PropertyChangedEventArgs(nameof(CurrentDocId)));
            }
        }

        private void OnCurrentDocIdChanged()
        {
            // The invoice data has to load first, because LoadBegleitendeDokumente passes
            // XRechnungData to the accompanying-documents controller.
            LoadXrechnungsData();
            LoadBegleitendeDokumente(CurrentDocId);
        }

        private ERechnungFileDefinition eRechnungFileDefinition;
        public ERechnungFileDefinition ERechnungFileDefinition
        {
            get => eRechnungFileDefinition;
            private set
            {
                if (Equals(eRechnungFileDefinition, value))
                    return;

                eRechnungFileDefinition = value;
                RaisePropertyChanged(new PropertyChangedEventArgs(nameof(ERechnungFileDefinition)));
            }
        }


        private InvoiceDescriptor xRechnungData;
        public InvoiceDescriptor XRechnungData
        {
            get => xRechnungData;
            private set
            {
                if (Equals(xRechnungData, value))
                    return;

                xRechnungData = value;
                
                RaisePropertyChanged(new PropertyChangedEventArgs(nameof(XRechnungData)));
            }
        }

        /// <summary>
        /// One list instance lives as long as the view model. It is cleared and refilled on load,
        /// handed to the attachment commands, and sent with every save, so bindings never need a
        /// new reference.
        /// </summary>
        public BindingList<IXRechnungFile> BegleitendeDokumente { get; } = new BindingList<IXRechnungFile>();

        private IDefaultCommand openFileCommand;
        public IDefaultCommand OpenFileCommand
        {
            get => openFileCommand;
            private set
            {
                if (Equals(openFileCommand, value))
                    return;

                openFileCommand = value;
                
                RaisePropertyChanged(new PropertyChangedEventArgs(nameof(OpenFileCommand)));
            }
        }

        private IDefaultCommand removeFileCommand;
        public IDefaultCommand RemoveFileCommand
        {
            get => removeFileCommand;
            private set
            {
                if (Equals(removeFileCommand, value))
                    return;

                removeFileCommand = value;
                
                RaisePropertyChanged(new PropertyChangedEventArgs(nameof(RemoveFileCommand)));
            }
        }

        private IDefaultCommand addFileDokumentCommand;
        public IDefaultCommand AddFileDokumentCommand
        {
            get => addFileDokumentCommand;
            private set
            {
                if (Equals(addFileDokumentCommand, value))
                    return;

                addFileDokumentCommand = value;
                
                RaisePropertyChanged(new PropertyChangedEventArgs(nameof(AddFileDokumentCommand)));
            }
        }

        private IDefaultCommand addFileFromDiskCommand;
        public IDefaultCommand AddFileFromDiskCommand
        {
            get => addFileFromDiskCommand;
            private set
            {
                if (Equals(addFileFromDiskCommand, value))
                    return;

                addFileFromDiskCommand = value;
                
                RaisePropertyChanged(new PropertyChangedEventArgs(nameof(AddFileFromDiskCommand)));
            }
        }

        private IDefaultCommand renameFileCommand;
        public IDefaultCommand RenameFileCommand
        {
            get => renameFileCommand;
            private set
            {
                if (Equals(renameFileCommand, value))
                    return;

                renameFileCommand = value;
                
                RaisePropertyChanged(new PropertyChangedEventArgs(nameof(RenameFileCommand)));
            }
        }

        private IDefaultCommand saveCommand;
        public IDefaultCommand SaveCommand
        {
            get => saveCommand;
            private set
            {
                if (Equals(saveCommand, value))
                    return;

                saveCommand = value;
                
                RaisePropertyChanged(new PropertyChangedEventArgs(nameof(SaveCommand)));
            }
        }
        
        private IDefaultCommand saveAndExportCommand;
        public IDefaultCommand SaveAndExportCommand
        {
            get => saveAndExportCommand;
            private set
            {
                if (Equals(saveAndExportCommand, value))
                    return;

                saveAndExportCommand = value;
                
                RaisePropertyChanged(new PropertyChangedEventArgs(nameof(SaveAndExportCommand)));
            }
        }

        private readonly IXRechnungEditorController controller;
        private readonly IXRechnungBegleitendeDokumenteController<InvoiceDescriptor> begleitendeDokumenteController;

        /// <summary>
        /// Raised only from ExportAndClose, after a successful save and export.
        /// </summary>
        public event EventHandler Exported;

        public XRechnungEditorViewModel(IXRechnungEditorController controller, IXRechnungBegleitendeDokumenteController<InvoiceDescriptor> begleitendeDokumenteController)
        {
            this.begleitendeDokumenteController = begleitendeDokumenteController;
            this.controller = controller;

            SaveCommand = new DefaultCommand(
                _ => Save());

            SaveAndExportCommand = new DefaultCommand(
                _ => ExportAndClose());

            // Open and rename can only execute with a file given. RemoveFileCommand is created
            // without a can-execute check.
            OpenFileCommand = new DefaultCommand<IXRechnungFile>(
                begleitendeDokumenteController.OpenFile,
                o => o != null);

            RemoveFileCommand = new DefaultCommand<IXRechnungFile>(
                file => begleitendeDokumenteController.RemoveFile(file, BegleitendeDokumente));

            AddFileFromDiskCommand = new DefaultCommand(
                _ => begleitendeDokumenteController.UserAddFileFromDisk(BegleitendeDokumente));

            AddFileDokumentCommand = new DefaultCommand(
                _ => begleitendeDokumenteController.SelectBegleitendeDokumenteFromVorgänge(BegleitendeDokumente));

            RenameFileCommand = new DefaultCommand<IXRechnungFile>(
                file => begleitendeDokumenteController.RenameFile(file, BegleitendeDokumente),
                o => o != null);

        }

        /// <summary>
        /// The list is cleared only after the controller has returned its result, so a failing load
        /// leaves the old entries in place.
        /// </summary>
        private void LoadBegleitendeDokumente(int docId)
        {
            // A missing Auftrag gives -1, which is passed on unchanged.
            int auftragId = controller.GetAuftragIdFrom(docId);
            var result = begleitendeDokumenteController.LoadBegleitendeDokumenteFrom(XRechnungData, auftragId);
            BegleitendeDokumente.Clear();
            BegleitendeDokumente.AddRange(result);
        }

        private void LoadXrechnungsData()
        {
            // The path from the store is parsed twice, once for the invoice data and once for its
            // file definition. An empty path throws OperationCanceledException from the document
            // manager, and it is not caught here.
            var xrechnungData = controller.LoadDokumentFromAblage(CurrentDocId);
            XRechnungData = controller.LoadXRechnungDataFrom(xrechnungData);
            ERechnungFileDefinition = controller.LoadFileDefinitionFrom(xrechnungData);
        }

        private void Save()
        {
            // The result is not used, because the controller has already shown any error to the
            // user.
            controller.Save(BegleitendeDokumente, CurrentDocId, XRechnungData, ERechnungFileDefinition);
        }

        private void ExportAndClose()
        {
            // A cancelled save dialog or any error returns false, and then no event is raised.
            if (controller.SaveAndExport(BegleitendeDokumente, CurrentDocId, XRechnungData, ERechnungFileDefinition))
            {
                Exported?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
