/*
 * Backs the user-settings grid: it copies selected settings rows into the office standard or
 * deletes it, imports and exports settings as files, and closes views whose settings rows are
 * deleted. A whole setting is a byte blob written to a '.settings' file. Each detail goes to its
 * own text file with four header lines followed by the data, and import reverses both. Deletions
 * are caught in the OleDb RowUpdating event of every adapter the repository creates, so CloseForms
 * runs during a save, row by row, before each delete command executes.
 */
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.Views;
using VELVORA.Core.Data;
using VELVORA.Core.IO;
using VELVORA.GEObüro.Benutzereinstellungen;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Dienstreisen.Dienstplan;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBBenutzereinstellungenController : DefaultController
    {
        private readonly Lazy<IUserCommunicator> user;
        private readonly IIdSupporting selectBenutzereinstellungen;
        private readonly GBBenutzereinstellungenRepository repositoryBenutzereinstellungen;
        private readonly IGEObüroParameter parameter;
        private readonly IViewService viewService;
        private readonly GBBenutzereinstellungDetailsRepository benutzereinstellungDetailsRepository;
        private bool closeView;


        public GBBenutzereinstellungenController(Lazy<IReportGenerator> generator, 
            GBBenutzereinstellungenRepository repositoryBenutzereinstellungen,
            GBBenutzereinstellungDetailsRepository benutzereinstellungDetailsRepository,
            DataSetRepository repository,
            Lazy<IUserCommunicator> user, 
            IIdSupporting selectBenutzereinstellungen,
            IGEObüroParameter parameter,
            IViewService viewService)
            :base(repository)
        {

            this.benutzereinstellungDetailsRepository = benutzereinstellungDetailsRepository;
            this.parameter = parameter;
            this.viewService = viewService;
            this.repositoryBenutzereinstellungen = repositoryBenutzereinstellungen;
            this.selectBenutzereinstellungen = selectBenutzereinstellungen;
            ReportGenerator = generator;
            repositoryBenutzereinstellungen.AdapterCreated += (_,e)=>
            {
                e.Adapter.RowUpdating += (__,ee)=>CloseForms(ee);

            };
            repositoryBenutzereinstellungen.Saved += (_,__)=>
            {
            };
            // When the main view is closed through the view service, the current user's
            // GEObüroMain row is deleted.
            this.viewService.ViewClosed += DeleteGEObüroMainSettingsForUser;
            this.user = user;
        }

        public void BüroStandardLöschen(object o)
        {
            // Only rows owned by BürostandardId are removed, and only after the user confirms.
            if (user.Value.Question("Wirklich löschen", "Sollen wirklich alle Bürostandard-Einstellungen gelöscht werden?"))
            {
                repositoryBenutzereinstellungen.BüroStandardLöschen();
            }
        }
        public void BüroStandardSpeichern(object o)
        {
            // The command parameter must be the selected rows. Count() enumerates them once for
            // the question and again for the success message.
            var rows=(IEnumerable<DataRow>)o;
            if (user.Value.Question("Übernehmen", $"{rows.Count()} Einstellungen als Bürostandard übernehmen?"))
            {
                // Yes removes every other owner's row of the same name before the copy. No removes
                // only rows of that name with a negative owner.
                var overwrite = user.Value.Question("Überschreiben", "Sollen die privaten Einstellungen aller Benutzer überschrieben werden?");

                foreach (var dr in rows)
                {
                    repositoryBenutzereinstellungen.BüroStandardSpeichern(dr, overwrite);
                }
                user.Value.Info("Erfolgreich", $"{rows.Count()} Benutzereinstellungen übernommen");
            }
        }

        public void SetUserId(bool keinBenutzerFilter)
        {
            // A null Id removes the user filter so rows of every user load; otherwise only the
            // current user's rows load.
            selectBenutzereinstellungen.Id = keinBenutzerFilter ? null : parameter.UserID;
        }
        private void DeleteGEObüroMainSettingsForUser(string viewName)
        {
            // The view name argument is not used; any closed main view removes the current user's
            // row named GEObüroMain.
            repositoryBenutzereinstellungen.DeleteGEObüroMainSettingsFor(parameter.UserID);
        }
        /// <summary>
        /// Changing the value raises PropertyChanged; assigning the same value does nothing. It is set
        /// while a save deletes rows, so it must not save again.
        /// </summary>
        public bool CloseView
        {
            get => closeView;
            set
            {
                if (closeView==value)
                    return;
                closeView = value;
                OnPropertyChanged(nameof(CloseView));
            }
        }

        public void CloseForms(OleDbRowUpdatingEventArgs e)
        {
            if (SollDieZeileGelöschtWerden(e))
            {
                // A name comes back only for rows that belonged to the current user, so deleting
                // another user's row closes no view here.
                var viewName = repositoryBenutzereinstellungen.GetViewNameFor(parameter.UserID, e.Row);
                if (!string.IsNullOrEmpty(viewName))
                {
                    // A null result means the name is the main view, whose closing is deferred, or
                    // that no main form exists. CloseView then turns true and raises
                    // PropertyChanged.
                    if (viewService.CloseView(viewName) is null)
                        CloseView = true;
                }
            }
        }

        private bool SollDieZeileGelöschtWerden(OleDbRowUpdatingEventArgs e)
        {
            return e.StatementType == StatementType.Delete;
        }


        private bool Import(string filePath, Func<bool> onEinstellungenImport, Func<bool> onDetailImport)
        {
            try
            {
                // Extension matching ignores case, so '.XML' counts as a detail file. Any other
                // extension, a null callback or an exception gives false.
                var extension = Path.GetExtension(filePath).ToLower();
                if (extension == ".settings")
                    return onEinstellungenImport?.Invoke() ?? false;
                if (extension == ".xml")
                    return onDetailImport?.Invoke() ?? false;
            }
            catch (Exception)
            {

            }
            return false;
        }
        private bool ImportDetail(string filePath)
        {
            try
            {
                var detail = ReadDetailFromFile(filePath);
                var fileName = Path.GetFileNameWithoutExtension(filePath);
                // The first value returned by BenutzereinstellungenDetailFileName.Parse serves as
                // the settings name; the detail's own fields come from the file's header lines.
                var (einstellungName, identifier,name) = BenutzereinstellungenDetailFileName.Parse(fileName);
                // An existing settings row of that name is reused unchanged. If the current user
                // has none, a row with null data is inserted to own the detail.
                var benutzereinstellungID = ProvideBenutzereinstellung(einstellungName,
                    () =>
                    {
                        return repositoryBenutzereinstellungen.Insert(parameter.UserID, einstellungName, null);
                    },
                    id => { });
                benutzereinstellungDetailsRepository.Upsert(benutzereinstellungID,detail);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private bool ImportBenutzereinstellungen(string filePath)
        {
            // There is no try block here, so a read or database error escapes to Import, which
            // reports the file as failed.
            var data = File.ReadAllBytes(filePath);
            var fileName = Path.GetFileNameWithoutExtension(filePath);
            // The file name without extension becomes the settings name: 'Kunden.settings' is
            // stored as 'Kunden' for the current user, replacing that row's data if it exists.
            ProvideBenutzereinstellung(fileName, () =>
            {
                return repositoryBenutzereinstellungen.Insert(parameter.UserID, fileName, data);
            }, id =>
            {
                repositoryBenutzereinstellungen.Update(id, data);
            });
            return true;
        }
        private int ProvideBenutzereinstellung(string name, Func<int> onCreate,Action<int> onUpdate)
        {
            // Looks up the row by current user and name. onCreate must return the new row's id,
            // and onUpdate receives the existing id.
            var id = repositoryBenutzereinstellungen.GetId(parameter.UserID, name);
            if (id == null)
                id = onCreate();
            else
                onUpdate(id.Value);
            return id.Value;
        }

        public void Import()
        {
            // A null result ends the import without a message.
            var settings = user.Value.AskForOpenFiles(null,"Einstellungsdateien (*.settings;*.xml)|*.settings;*.xml", "Dateien auswählen");
            if (settings!=null)
            {
                // Each file is imported on its own. Failures are collected and reported together
                // in one error, while files that succeeded stay imported.
                List<string> fehlgeschlagen = new List<string>();
                foreach (var filePath in settings)
                {
                    var erfolgreich = Import(filePath,
                        onEinstellungenImport: () =>
                        {
                            return ImportBenutzereinstellungen(filePath);
                        },
                        onDetailImport: () => ImportDetail(filePath));
                    if (!erfolgreich)
                        fehlgeschlagen.Add(filePath);
                }
                if (fehlgeschlagen.Count > 0)
                {
                    var dateien=string.Join(Environment.NewLine, fehlgeschlagen);
                    user.Value.Error("Benutzereinstellungen importieren", $"Folgende Dateien konnten nicht importiert werden:" +Environment.NewLine + dateien);
                }
            }
        }

        public void Export(IEnumerable<DataRow> rows)
        {
            // Null rows, or a null directory from the dialog, export nothing.
            if (rows == null)
                return;

            var path = user.Value.AskForDirectory("Wählen Sie das Verzeichnis für die Benutzereinstlellungen");
            if(path==null)
                return;

            foreach (DataRow dr in rows)
            {
                Export(dr, path);
            }
        }

        internal void Export(DataRow row, string path)
        {
            int id = (int)row["ID"];
            string name = (string)row["Name"];
            // A DBNull or non-int owner becomes -2.
            int benutzerId = row["#Benutzer"] as int? ?? -2;
            WriteEinstellung(path, id, name, benutzerId);
            WriteEinstellungDetails(path, id, name, benutzerId);
        }
        private void WriteEinstellungDetails(string path, int id, string name, int benutzerId)
        {
            var details=benutzereinstellungDetailsRepository.GetIdentifierDataFor(id);
            foreach( var detail in details)
            {
                // Details without data produce no file.
                if (detail.Data!=null)
                {
                    var filePath = GetDetailFilePath(path, name, detail);
                    WriteDetailToFile(detail, filePath);
                }
            }
        }

        private string GetDetailFilePath(string path, string name, BenutzereinstellungenDetail detail)
        {
            var fileName = BenutzereinstellungenDetailFileName.GetFileName(name, detail.Identifier, detail.Name);
            return Path.Combine(path, fileName);
        }

        private void WriteDetailToFile(BenutzereinstellungenDetail detail, string filePath)
        {

            // ReadDetailFromFile reads back this layout: Identifier, Name, Control and DataType
            // each on one line, then Data to the end of the file. None of the first four may
            // therefore contain a line break.
            using (var sw = File.CreateText(filePath))
            {
                sw.WriteLine(detail.Identifier);
                sw.WriteLine(detail.Name);
                sw.WriteLine(detail.Control);
                sw.WriteLine(detail.DataType);
                sw.Write(detail.Data);
            }
        }

        private BenutzereinstellungenDetail ReadDetailFromFile(string filePath)
        {
            var detail = new BenutzereinstellungenDetail();

            using (var reader = File.OpenText(filePath))
            {
                detail.Identifier = reader.ReadLine();
                detail.Name = reader.ReadLine();
                detail.Control = reader.ReadLine();
                detail.DataType = reader.ReadLine();
                detail.Data = reader.ReadToEnd();
                // An identifier containing '<' means the file is not in this line format, such as
                // plain XML markup, and the file is rejected. An empty file also fails here
                // because Identifier is null. ImportDetail turns either exception into a failed
                // import.
                if (detail.Identifier.Contains("<"))
                {
                    throw new NotSupportedException($"Format ist nicht korrekt. Die Datei '{filePath}' kann nicht importiert werden");
                }
                return detail;
            }
        }

        private void WriteEinstellung(string path, int id, string name, int benutzerId)
        {
            var saveData = repositoryBenutzereinstellungen.GetSettingsFor(id);
            if (saveData != null)
            {
                // A row with null data writes no file. The name passes through
                // FileManager.GetValidFileNameFrom with '_' as its replacement argument.
                var fileName = FileManager.GetValidFileNameFrom(name + ".settings", "_");
                File.WriteAllBytes(Path.Combine(path, fileName), saveData);
            }
        }
    }
}
