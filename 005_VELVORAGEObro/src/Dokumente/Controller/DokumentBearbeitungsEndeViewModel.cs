/*
 * Holds the state of the end-of-editing dialog: document id, path, display name and a completion
 * callback. It exposes three commands that pass their parameter on to the controller. A parameter
 * is either null, which means the single document in DocId and FilePath, or an array of monitor
 * items. The accept and open commands are enabled only while every referenced file exists on disk.
 * Property setters raise PropertyChanged only when the value actually changes.
 */
using VELVORA.Core.Commands;
using VELVORA.GEObüro.Dokumente.Data;
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;

namespace VELVORA.GEObüro.Dokumente.Controller
{
    /// <summary>
    /// ViewModel for <see cref="Ui.DokumentBearbeitungsEnde"/>
    /// </summary>
    public class DokumentBearbeitungsEndeViewModel : IDokumentBearbeitungsEndeViewModel, INotifyPropertyChanged
    {
        #region Fields

        private int docId;
        private string filePath;

        #endregion

        #region Events

        /// <inheritdoc />
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Document ID
        /// </summary>
        public int DocId
        {
            get => docId;
            set
            {
                if (docId == value)
                {
                    return;
                }

                docId = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Path to document
        /// </summary>
        public string FilePath
        {
            get => filePath;
            set
            {
                // The comparison is ordinal, so a path that differs only in letter case counts as
                // a change and raises the event.
                if (string.Equals(filePath, value, StringComparison.Ordinal))
                {
                    return;
                }

                filePath = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Command for confirmation
        /// </summary>
        public DefaultCommand AcceptChangesCommand { get; private set; }

        /// <summary>
        /// Command for abort
        /// </summary>
        public DefaultCommand CancelChangesCommand { get; private set; }

        /// <summary>
        /// Command for opening document
        /// </summary>
        public DefaultCommand OpenDocumentCommand { get; private set; }

        private string docName;

        /// <summary>
        /// Document name
        /// </summary>
        public string DocName
        {
            get => docName;
            set
            {
                if (string.Equals(docName, value, StringComparison.Ordinal))
                {
                    return;
                }

                docName = value;
                OnPropertyChanged();
            }
        }

        private Action finish;

        /// <inheritdoc />
        public Action Finish
        {
            get => finish;
            set
            {
                // Delegates compare equal when they have the same target and invocation list, so
                // assigning an equivalent callback does not raise the event.
                if (Equals(finish, value))
                {
                    return;
                }

                finish = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Creates new <see cref="DokumentBearbeitungsEndeViewModel"/>
        /// </summary>
        /// <param name="controller"></param>
        public DokumentBearbeitungsEndeViewModel(IDokumentBearbeitungsEndeController controller)
        {
            AcceptChangesCommand = new DefaultCommand(
                o =>
                {
                    // The as cast turns any parameter that is not an array into null, which makes
                    // the controller fall back to DocId and FilePath.
                    IDokumentMonitorItem[] items = o as IDokumentMonitorItem[];

                    controller.AcceptChanges(items);
                },
                o =>
                {
                    // The can-execute check uses a direct cast instead, so a parameter that is
                    // neither null nor an IDokumentMonitorItem[] throws InvalidCastException here.
                    IDokumentMonitorItem[] items = (IDokumentMonitorItem[])o;

                    return FilesExist(items);
                });

            // Cancel passes no can-execute predicate, and the controller's cancel path never
            // touches the file itself.
            CancelChangesCommand = new DefaultCommand(
                o =>
                {
                    IDokumentMonitorItem[] items = o as IDokumentMonitorItem[];

                    controller.CancelChanges(items);
                }
            );

            OpenDocumentCommand = new DefaultCommand(
                o =>
                {
                    IDokumentMonitorItem[] items = o as IDokumentMonitorItem[];
                    controller.Open(items);
                },
                o =>
                {
                    IDokumentMonitorItem[] items = (IDokumentMonitorItem[])o;

                    return FilesExist(items);
                });
        }

        /// <summary>
        /// For null, only the dialog's own FilePath is checked. For an array, the loop stops at the
        /// first missing file, and an empty array yields true. Example: items pointing to an
        /// existing file and then a deleted one return false at the second item.
        /// </summary>
        private bool FilesExist(IDokumentMonitorItem[] items)
        {
            if (items == null)
            {
                return File.Exists(FilePath);
            }

            foreach (var item in items)
            {
                if (!File.Exists(item.Dateipfad))
                {
                    return false;
                }
            }

            return true;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Raises <see cref="PropertyChanged"/>
        /// </summary>
        /// <param name="propertyName"></param>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // CallerMemberName fills propertyName with the calling setter's property name, for
            // example "FilePath", so the setters call this without arguments.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
