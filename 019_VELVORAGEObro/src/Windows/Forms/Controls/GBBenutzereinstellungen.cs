/*
 * Backs a grid of stored user settings, through a controller and a view model that wraps it.
 * Office-standard settings can be saved from selected rows or deleted after the user confirms. The
 * grid can be filtered to the current user or show all users. Settings can be exported to and
 * imported from files: raw `.settings` blobs, plus line-based `.xml` detail files tied to a
 * settings record by its name. Deleting a settings row through the repository's adapters closes
 * the view that belongs to it. Closing any view removes the current user's main-window settings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.Views;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Benutzereinstellungen;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Forms.Behaviors;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.ViewModels;
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Commands;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Works for the current user, given by `parameter.UserID`, which every lookup, insert and
    /// view-name query below uses.
    /// </summary>
    public class GBBenutzereinstellungenController : DefaultController
    {
        private readonly Lazy<IUserCommunicator> user;
        private readonly IIdSupporting selectBenutzereinstellungen;
        private readonly GBBenutzereinstellungenRepository repositoryBenutzereinstellungen;
        private readonly IGEObüroParameter parameter;
        private readonly IViewService viewService;
        private readonly GBBenutzereinstellungDetailsRepository benutzereinstellungDetailsRepository;

        public GBBenutzereinstellungenController(
            Lazy<IReportGenerator> generator,
            GBBenutzereinstellungenRepository repositoryBenutzereinstellungen,
            GBBenutzereinstellungDetailsRepository benutzereinstellungDetailsRepository,
            DataSetRepository repository,
            Lazy<IUserCommunicator> user,
            IIdSupporting selectBenutzereinstellungen,
            IGEObüroParameter parameter,
            IViewService viewService)
            : base(repository, null)
        {
            this.benutzereinstellungDetailsRepository = benutzereinstellungDetailsRepository;
            this.parameter = parameter;
            this.viewService = viewService;
            this.repositoryBenutzereinstellungen = repositoryBenutzereinstellungen;
            this.selectBenutzereinstellungen = selectBenutzereinstellungen;
            ReportGenerator = generator;
            // Each adapter the repository creates gets a RowUpdating hook, so every row written
            // back through it passes through CloseForms before its SQL statement runs.
            repositoryBenutzereinstellungen.AdapterCreated += (_, e) => e.Adapter.RowUpdating += (__, ee) => CloseForms(ee);
            // Whenever the view service reports a closed view, the current user's main-window
            // settings are deleted, whatever view name is passed.
            this.viewService.ViewClosed += DeleteGEObüroMainSettingsForUser;
            this.user = user;
        }

        public void BüroStandardLöschen(object o)
        {
            // Nothing is deleted unless the user confirms the question.
            if (user.Value.Question("Wirklich löschen", "Sollen wirklich alle Bürostandard-Einstellungen gelöscht werden?"))
            {
                repositoryBenutzereinstellungen.BüroStandardLöschen();
            }
        }

        public void BüroStandardSpeichern(object o)
        {
            // The command parameter must be a sequence of DataRow; the count in both messages is
            // the number of rows passed in.
            var rows = (IEnumerable<DataRow>)o;
            if (user.Value.Question("Übernehmen", $"{rows.Count()} Einstellungen als Bürostandard übernehmen?"))
            {
                // This is asked once, and the one answer is applied to every row saved in the loop
                // below.
                var alleBenutzerÜberschreiben = user.Value.Question("Überschreiben", "Sollen die privaten Einstellungen aller Benutzer überschrieben werden?");
                foreach (var row in rows)
                {
                    repositoryBenutzereinstellungen.BüroStandardSpeichern(row, alleBenutzerÜberschreiben);
                }
                user.Value.Info("Erfolgreich", $"{rows.Count()} Benutzereinstellungen übernommen");
            }
        }

        /// <summary>
        /// Passing true clears the Id, so no user filter applies; passing false restricts the grid
        /// to the current user's settings.
        /// </summary>
        public void SetUserId(bool keinBenutzerFilter) => selectBenutzereinstellungen.Id = keinBenutzerFilter ? (int?)null : parameter.UserID;


        private void DeleteGEObüroMainSettingsForUser(string viewName) =>
            repositoryBenutzereinstellungen.DeleteGEObüroMainSettingsFor(parameter.UserID);

        public void CloseForms(OleDbRowUpdatingEventArgs e)
        {
            // Only deletes trigger view closing; inserts and updates pass through untouched.
            if (SollDieZeileGelöschtWerden(e))
            {
                var viewName = repositoryBenutzereinstellungen.GetViewNameFor(parameter.UserID, e.Row);
                // A null or empty view name means no open view belongs to the row, so nothing is
                // closed.
                if (!string.IsNullOrEmpty(viewName))
                    viewService.CloseView(viewName);
            }
        }

        private bool SollDieZeileGelöschtWerden(OleDbRowUpdatingEventArgs e) => e.StatementType == StatementType.Delete;

        /// <summary>
        /// Picks the importer by file extension, ignoring case, so "A.SETTINGS" is handled as
        /// ".settings". Any other extension, a missing callback, or an exception thrown by a
        /// callback all give false.
        /// </summary>
        bool Import(string filePath, Func<bool> onEinstellungenImport, Func<bool> onDetailImport)
        {
            try
            {
                var extension = Path.GetExtension(filePath).ToLower();
                if (extension == ".settings")
                    return onEinstellungenImport?.Invoke() ?? false;

                if (extension == ".xml")
                    return onDetailImport?.Invoke() ?? false;
            }
            catch (Exception)
            {
                return false;
            }
            return false;
        }

        bool ImportDetail(string filePath)
        {
            BenutzereinstellungenDetail detail;
            try
            {
                // A file that can't be read or parsed counts as not imported instead of stopping
                // the whole batch.
                detail = ReadDetailFromFile(filePath);
            }
            catch (Exception)
            {
                return false;
            }

            var fileName = Path.GetFileNameWithoutExtension(filePath);
            // The file name without its extension is split into the settings name and two detail
            // parts. Only the settings name is used here; the detail's own identifier and name
            // come from the file's contents.
            var (settingsName, identifier, detailName) = BenutzereinstellungenDetailFileName.Parse(fileName);

            // Finds the current user's settings record with that name, or creates an empty one. An
            // existing record is left as it is, so importing a detail never overwrites the
            // settings blob.
            var bEinstellungenId = ProvideBenutzereinstellung(
                settingsName,
                () => repositoryBenutzereinstellungen.Insert(parameter.UserID, settingsName),
                (int id) => { });

            // Inserts or replaces the detail under that settings record.
            benutzereinstellungDetailsRepository.Upsert(bEinstellungenId, detail);
            return true;
        }

        bool ImportBenutzereinstellungen(string filePath)
        {
            // The whole file becomes the settings blob. The name is the file name without its
            // extension, so "Projekte.settings" imports as "Projekte".
            var data = File.ReadAllBytes(filePath);
            var fileName = Path.GetFileNameWithoutExtension(filePath);
            ProvideBenutzereinstellung(
                fileName,
                () => repositoryBenutzereinstellungen.Insert(parameter.UserID, fileName, data),
                (int id) => repositoryBenutzereinstellungen.Update(id, data));

            return true;
        }

        /// <summary>
        /// Looks up the id by current user and name. If there is none, onCreate must insert a
        /// record and return its id. If there is one, onUpdate receives it. For example, if GetId
        /// returns 17, onUpdate(17) runs and 17 is returned.
        /// </summary>
        int ProvideBenutzereinstellung(string name, Func<int> onCreate, Action<int> onUpdate)
        {
            var result = repositoryBenutzereinstellungen.GetId(parameter.UserID, name);

            if (!result.HasValue)
                result = onCreate();
            else
                onUpdate(result.Value);

            return result.Value;
        }

        public void Import()
        {
            // A null result means the dialog was cancelled, and nothing happens.
            var filepaths = user.Value.AskForOpenFiles(null, "Einstellungsdateien (*.settings;*.xml)|*.settings;*.xml", "Dateien auswählen");

            if (filepaths != null)
            {
                var notImportedFiles = new List<string>();
                foreach (var filePath in filepaths)
                {
                    // Each file is handled on its own, and failures are gathered so that one error
                    // message lists them all after the loop.
                    if (!Import(filePath, () => ImportBenutzereinstellungen(filePath), () => ImportDetail(filePath)))
                        notImportedFiles.Add(filePath);
                }

                if (notImportedFiles.Count > 0)
                {
                    var filenames = string.Join(Environment.NewLine, notImportedFiles);
                    user.Value.Error("Benutzereinstellungen importieren", $"Folgende Dateien konnten nicht importiert werden:{Environment.NewLine}{filenames}");
                }
            }
        }

        public void Export(IEnumerable<DataRow> rows)
        {
            // Both a null selection and a cancelled folder dialog end the export without writing
            // anything.
            if (rows == null)
                return;

            var path = user.Value.AskForDirectory("Wählen Sie das Verzeichnis für die Benutzereinstlellungen");
            if (path == null)
                return;

            foreach (var row in rows)
                Export(row, path);
        }

        internal void Export(DataRow row, string path)
        {
            var id = (int)row["ID"];
            var name = (string)row["Name"];
            // The columns ID and Name must hold an int and a string. A #Benutzer value that isn't
            // an int, such as DBNull, becomes -2.
            var benutzerId = (row["#Benutzer"] as int?) ?? -2;

            // Writes the `.settings` blob first, then one file for each detail of the same record.
            WriteEinstellung(path, id, name, benutzerId);
            WriteEinstellungDetails(path, id, name, benutzerId);
        }

        void WriteEinstellungDetails(string path, int id, string name, int benutzerId)
        {
            foreach (var detail in benutzereinstellungDetailsRepository.GetIdentifierDataFor(id))
            {
                // Details without data produce no file.
                if (detail.Data == null)
                    continue;

                var filePath = GetDetailFilePath(path, name, detail);
                WriteDetailToFile(detail, filePath);
            }
        }

        string GetDetailFilePath(string path, string name, BenutzereinstellungenDetail detail)
        {
            // Builds the name from the settings name, the detail identifier and the detail name.
            // This is the counterpart of the Parse call in ImportDetail, which recovers the
            // settings name on re-import.
            var fileName = BenutzereinstellungenDetailFileName.GetFileName(name, detail.Identifier, detail.Name);
            return Path.Combine(path, fileName);
        }

        /// <summary>
        /// The file layout is four header lines (Identifier, Name, Control, DataType) followed by
        /// the data as the rest of the file. ReadDetailFromFile reads it back in the same order.
        /// </summary>
        void WriteDetailToFile(BenutzereinstellungenDetail detail, string filePath)
        {
            using (var writer = File.CreateText(filePath))
            {
                writer.WriteLine(detail.Identifier);
                writer.WriteLine(detail.Name);
                writer.WriteLine(detail.Control);
                writer.WriteLine(detail.DataType);
                writer.Write(detail.Data);
            }
        }

        BenutzereinstellungenDetail ReadDetailFromFile(string filePath)
        {
            var result = new BenutzereinstellungenDetail();
            using (var reader = File.OpenText(filePath))
            {
                result.Identifier = reader.ReadLine();
                result.Name = reader.ReadLine();
                result.Control = reader.ReadLine();
                result.DataType = reader.ReadLine();
                // Data takes everything after the fourth line, so it may itself span many lines.
                result.Data = reader.ReadToEnd();

                // A first line containing '<' is refused with NotSupportedException. An empty file
                // leaves Identifier null, and the exception that follows is caught by ImportDetail
                // in the same way.
                if (result.Identifier.Contains("<"))
                    throw new NotSupportedException($"Format ist nicht korrekt. Die Datei '{filePath}' kann nicht importiert werden");

                return result;
            }
        }

        void WriteEinstellung(string path, int id, string name, int benutzerId)
        {
            // Records without a settings blob produce no `.settings` file.
            var bytes = repositoryBenutzereinstellungen.GetSettingsFor(id);
            if (bytes != null)
            {
                // The settings name goes through FileManager.GetValidFileNameFrom with "_" as the
                // replacement, and File.WriteAllBytes replaces any file already there.
                var fileName = FileManager.GetValidFileNameFrom(name + ".settings", "_");
                File.WriteAllBytes(Path.Combine(path, fileName), bytes);
            }
        }
    }

    /// <summary>
    /// Exposes the controller's actions as commands for the settings grid, and reloads the grid
    /// when the all-users switch changes.
    /// </summary>
    public class GBBenutzereinstellungenViewModel : GridViewModel
    {
        private GBBenutzereinstellungenController controller;
        bool alleBenutzer;
        private Action<string> closeForm;

        public bool AlleBenutzer
        {
            get => alleBenutzer;
            set
            {
                // Setting the same value again neither reloads nor raises PropertyChanged.
                if (alleBenutzer == value) return;
                alleBenutzer = value;
                OnAlleBenutzerChanged();
                OnPropertyChanged();
            }
        }

        public DefaultCommand ExportCommand { get; }

        public DefaultCommand BüroStandardLöschen { get; }

        public DefaultCommand BüroStandardSpeichern { get; }

        public Action<string> CloseForm
        {
            get => closeForm;
            set
            {
                if (Equals(closeForm, value)) return;
                closeForm = value;
                OnPropertyChanged();
            }
        }

        public DefaultCommand ImportCommand { get; }

        public GBBenutzereinstellungenViewModel(
            GBBenutzereinstellungenController controller,
            IMergeService mergeService,
            Lazy<IUserCommunicator> userCommunicator,
            [KeyFilter(Zugriffsrechte.Benutzereinstellungen)] IGBZugriffsrecht zugriffsrecht,
            IWaitController waitController)
            : base(controller, mergeService, userCommunicator, zugriffsrecht, waitController)
        {
            this.controller = controller;
            BüroStandardLöschen = new DefaultCommand(this.controller.BüroStandardLöschen);
            BüroStandardSpeichern = new DefaultCommand(this.controller.BüroStandardSpeichern);
            // The command parameter is cast to the selected DataRows before it is handed to
            // Export.
            ExportCommand = new DefaultCommand(o => this.controller.Export((IEnumerable<DataRow>)o));
            ImportCommand = new DefaultCommand(o => this.controller.Import());

            // On every Loading event, the controller's user filter is set from the current
            // AlleBenutzer value.
            controller.Loading += (_, __) => controller.SetUserId(AlleBenutzer);
        }

        private void OnAlleBenutzerChanged()
        {
            // alleBenutzer is assigned before this runs, so a Loading handler that fires during
            // the load sees the new value.
            Command.Execute(LoadCommand, null);
        }
    }
}
