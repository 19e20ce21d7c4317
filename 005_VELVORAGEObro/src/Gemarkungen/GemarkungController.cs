/*
 * Maintains a hierarchy of locations and Gemarkungen held in one DataTable, plus a table of
 * addresses, and exposes them to a bound view through properties, commands and events. Adding a
 * Gemarkung walks the levels Land, Bezirk, Kreis and Gemeinde in that order. Each level either
 * gets a new row or has the Anzahl of its existing row raised. The ID of each new row is written
 * back into the pending Gemarkung so the next level and the final row link to it. Save writes both
 * repositories in one database transaction and accepts the in-memory changes only after the
 * commit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Linq;
using System.Windows.Input;
using VELVORA.Core.Commands;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Gemarkungen.Commands;
using VELVORA.GEObüro.Gemarkungen.Data;
using VELVORA.GEObüro.Gemarkungen.Data.Models;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Gemarkungen
{
    public class GemarkungController : INotifyPropertyChanged, IGemarkungController
    {
        /// <summary>
        /// Callback the controller uses to show a message under a title, for example when a
        /// required field is empty.
        /// </summary>
        public delegate void TellInformation(string topic, string information);
        /// <summary>
        /// Callback that asks the user a yes/no question. The controller returns its answer as the
        /// result of the duplicate-key check.
        /// </summary>
        public delegate bool AskForPermission(string topic, string question);

        /// <summary>
        /// Numbered from 1, so the sixteen members run consecutively from Schleswig_Holstein = 1 to
        /// Thüringen = 16.
        /// </summary>
        public enum Bundesländer : int
        {
            Schleswig_Holstein = 1,
            Hamburg,
            Niedersachsen,
            Bremen,
            Nordrhein_Westfalen,
            Hessen,
            Rheinland_Pfalz,
            Baden_Württemberg,
            Bayern,
            Saarland,
            Berlin,
            Brandenburg,
            Mecklenburg_Vorpommern,
            Sachsen,
            Sachsen_Anhalt,
            Thüringen
        }

        public event EventHandler AddingNew;
        public event EventHandler ShowingAdresses;
        public event EventHandler ShowingGemarkungen;
        public event EventHandler InitializeAdresses;
        public event EventHandler InitializeGemarkungen;
        public event EventHandler Reloaded;

        // The recently added data row
        public DataRow RecentlyAdded => recentlyAdded;

        public bool IsLoadingData
        {
            get
            {
                return isLoadingData;
            }

            private set
            {
                // Raises PropertyChanged only on a real change. ReloadRepositories toggles this
                // flag around ResetData to suppress CurrentLocation and StatusLine notifications.
                if (isLoadingData != value)
                {
                    isLoadingData = value;
                    OnPropertyChanged(nameof(IsLoadingData));
                }
            }
        }

        public ICommand AddNewCommand
        {
            get
            {
                return addNewCommand;
            }

            private set
            {
                if (!Equals(addNewCommand, value))
                {
                    addNewCommand = value;
                    OnPropertyChanged(nameof(AddNewCommand));
                }
            }
        }

        public ICommand AddGemarkungCommand
        {
            get
            {
                return addGemarkungCommand;
            }

            private set
            {
                if (!Equals(addGemarkungCommand, value))
                {
                    addGemarkungCommand = value;
                    OnPropertyChanged(nameof(AddGemarkungCommand));
                }
            }
        }

        public ICommand SaveCommand
        {
            get
            {
                return saveCommand;
            }

            private set
            {
                if (!Equals(saveCommand, value))
                {
                    saveCommand = value;
                    OnPropertyChanged(nameof(SaveCommand));
                }
            }
        }

        public DataTable DataTableGemarkungsAdressen => gemarkungsAdressenRepository.DataTableGemarkungsAdressen;
        public DataTable DataTableGemarkung => gemarkungsRepository.DataTableGemarkung;

        /// <summary>
        /// Null when there is no current row, when it is Deleted or Detached (the helper returns
        /// false for those states), or when its ID is DBNull. This prevents reading columns of a
        /// removed row.
        /// </summary>
        public int? CurrentLocationId
        {
            get
            {
                if (CurrentLocation == null || !IsCurrentLocationDetachedOrDeleted())
                    return null;
                if (CurrentLocation["ID"] == DBNull.Value)
                    return null;
                return (int)CurrentLocation["ID"];
            }
        }   
        
        public int? CurrentLocationType
        {
            get
            {
                if (CurrentLocation == null || !IsCurrentLocationDetachedOrDeleted())
                    return null;
                if (CurrentLocation["Typ"] == DBNull.Value)
                    return null;
                return (int)CurrentLocation["Typ"];
            }
        }

        public DataRow CurrentLocation
        {
            get
            {
                return currentLocation;
            }

            // CurrentLocationId and CurrentLocationType are always re-announced and the status
            // line is always regenerated. The CurrentLocation notification itself is held back
            // while data is loading.
            set
            {
                if (currentLocation != value)
                {
                    currentLocation = value;
                    OnPropertyChanged(nameof(CurrentLocationId));
                    OnPropertyChanged(nameof(CurrentLocationType));
                    StatusLine = statusLineGenerator.GetStatusLine(value);
                    if (!IsLoadingData)
                        OnPropertyChanged(nameof(CurrentLocation));
                }
            }
        }

        public string StatusLine
        {
            get
            {
                return statusLine;
            }
            private set
            {
                if (statusLine != value)
                {
                    statusLine = value;
                    // Like CurrentLocation, this stays silent during a reload so bound views are
                    // not refreshed against half-reset tables.
                    if (!IsLoadingData)
                        OnPropertyChanged(nameof(StatusLine));
                }
            }
        }

        public string ErrorMessage
        {
            get
            {
                return errorMessage;
            }

            set
            {
                if (string.Equals(errorMessage, value))
                    return;
                errorMessage = value;
                OnPropertyChanged(nameof(ErrorMessage));
            }
        }

        public object LastSavedGemarkungId
        {
            get
            {
                return lastSavedGemarkungId;
            }

            set
            {
                if (Equals(lastSavedGemarkungId, value))
                    return;
                lastSavedGemarkungId = value;
                OnPropertyChanged(nameof(LastSavedGemarkungId));
            }
        }

        public string[] ColumnNames => gemarkungsRepository.ColumnNames;

        public GemarkungController(GemarkungsRepository gemarkungsRepository,
                                   GemarkungsAdressenRepository gemarkungsAdressenRepository, AskForPermission askForPermission, TellInformation tellInformation)
        {
            this.askForPermission = askForPermission;
            this.tellInformation = tellInformation;
            this.gemarkungsRepository = gemarkungsRepository;
            this.gemarkungsAdressenRepository = gemarkungsAdressenRepository;
            // The status line generator reads from the same Gemarkung repository, so the status
            // texts reflect rows that are added but not yet saved.
            statusLineGenerator = new GemarkungStatusLineGenerator(this.gemarkungsRepository);
            // AddNewCommand only raises AddingNew. The add command receives this controller, and
            // the save command is created without it.
            AddNewCommand = new DefaultCommand(o => AddNewGemarkung());
            AddGemarkungCommand = new GemarkungAddCommand(this);
            SaveCommand = new GemarkungSaveCommand();
        }

        /// <summary>
        /// An empty or null key is always accepted. Otherwise every Gemarkung row with the same
        /// Schlüssel is listed, numbered from 1 and capped at five. For example, seven matches show
        /// entries 1 to 5 followed by "...". The user's answer decides the result.
        /// </summary>
        public bool CanInsertGemarkungsschlüssel(string gemarkungsschlüssel)
        {
            if (!string.IsNullOrEmpty(gemarkungsschlüssel))
            {
                var gemarkungsRows = GetGemarkungen(gemarkungsschlüssel);
                if (gemarkungsRows.Length > 0)
                {
                    var messageBuilder = new StringBuilder(ml.ml_string(4872, "Folgende Gemarkungen besitzen den gleichen Gemarkungsschlüssel:\n\n"));
                    // The loop counts from 1 for display, so the row index is i - 1.
                    for (int i = 1; i <= gemarkungsRows.Length && i <= 5; i++)
                    {
                        DataRow row = gemarkungsRows[i - 1];
                        string statusLine = statusLineGenerator.GetStatusLine(row);
                        messageBuilder.AppendLine($"{i}. {statusLine}");
                    }
                    if (gemarkungsRows.Length > 5)
                        messageBuilder.AppendLine("...");
                    messageBuilder.AppendLine(ml.ml_string(4873, "\nWollen Sie die Gemarkung dennoch hinzufügen?"));
                    var permission = askForPermission(ml.ml_string(4874, "Gemarkung Hinzufügen"), messageBuilder.ToString());
                    return permission;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns false, after telling the user which field is empty, when the value is null or
        /// empty, and true otherwise. CanInsertGemarkungsnamen therefore means "name is present".
        /// </summary>
        private bool IsValueMissing(string fieldname, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                tellInformation(ml.ml_string(4874, "Gemarkung Hinzufügen"), string.Format(ml.ml_string(4875, "Das Feld \"{0}\" darf nicht leer sein."), fieldname));
                return false;
            }
            return true;
        }
        
        public bool CanInsertGemarkungsnamen(string gemarkungsname)
        {
            return IsValueMissing("Name", gemarkungsname);
        }

        /// <summary>
        /// <para>Get the all linked rows for a given row.</para>
        /// <para>It returns an empty DataRow Array when no rows could be found.</para>
        /// </summary>
        /// <param name="row">the row for which the method queries the linked rows</param>
        /// <returns>the linked rows for the given row or an empty array</returns>
        public DataRow[] GetLinkRows(DataRow row)
        {
            return gemarkungsRepository.GetLinkRows(row);
        }

        /// <summary>
        /// Both repositories are reset while IsLoadingData is true. Reloaded fires only after the
        /// flag is cleared, so listeners see a finished state.
        /// </summary>
        public void ReloadRepositories()
        {
            IsLoadingData = true;
            gemarkungsRepository.ResetData();
            gemarkungsAdressenRepository.ResetData();
            IsLoadingData = false;
            OnReloaded(this, EventArgs.Empty);
        }

        public bool HasChanges()
        {
            return gemarkungsRepository.HasChanges() || gemarkungsAdressenRepository.HasChanges();
        }

        /// <summary>
        /// Reads Typ and ID from the row to find its subordinate rows. Each one is only marked as
        /// deleted in the DataTable, and the database change happens in Save.
        /// </summary>
        public void DeleteSubFrom(DataRow row)
        {
            var subRows = gemarkungsRepository.GetSubRows((BaseGemarkungsRepository.Typen)row["Typ"], (int)row["ID"]);
            foreach (var subRow in subRows)
                subRow.Delete();
        }

        /// <summary>
        /// The error message is cleared first, so a stale message does not survive a successful
        /// save. The Gemarkung repository saves before the address repository, inside one
        /// transaction.
        /// </summary>
        public void Save()
        {
            ErrorMessage = string.Empty;
            try
            {
                DataBase.BeginTransaction();
                // The current location's ID is passed to the repository, and whatever the
                // repository returns becomes LastSavedGemarkungId, which notifies listeners.
                LastSavedGemarkungId = gemarkungsRepository.SaveChanges(CurrentLocationId);
                gemarkungsAdressenRepository.SaveChanges();
                DataBase.CommitTransaction();

                // AcceptChanges runs only after the commit. If it ran before a rollback, the row
                // states would claim the data was saved.
                gemarkungsRepository.DataTableGemarkung.AcceptChanges();
                gemarkungsAdressenRepository.DataTableGemarkungsAdressen.AcceptChanges();
            }
            catch (OleDbException exception)
            {
                // On an OleDb error the transaction is rolled back and the message is exposed
                // through ErrorMessage. The DataTables keep their pending changes, so the user can
                // retry.
                DataBase.RollbackTransaction();
                ErrorMessage = exception.Message;
                return;
            }
        }

        public void ShowAdresses()
        {
            ShowingAdresses?.Invoke(this, EventArgs.Empty);
        }

        public void ShowGemarkungen()
        {
            ShowingGemarkungen?.Invoke(this, EventArgs.Empty);
        }

        public void InitAdresses()
        {
            OnInitializeAdresses(this, EventArgs.Empty);
        }

        public void InitGemarkungen()
        {
            OnInitializeGemarkungen(this, EventArgs.Empty);
        }

        private void AddNewGemarkung()
        {
            AddingNew?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Tell whether the current location is neither detached nor deleted
        /// </summary>
        /// <returns>true if row state is neither Detached nor Deleted, otherwise false</returns>
        private bool IsCurrentLocationDetachedOrDeleted()
        {
            return CurrentLocation.RowState != DataRowState.Deleted
                && CurrentLocation.RowState != DataRowState.Detached;
        }

        /// <summary>
        /// New rows default to type Gemarkung. The first four repository columns take their
        /// defaults from the dictionary when the column name is present, and DBNull otherwise. This
        /// pre-links a new row to the chosen parents.
        /// </summary>
        public void SetDefaultValues(Dictionary<string, int> columnNameIdDict)
        {
            gemarkungsRepository.DataTableGemarkung.Columns["Typ"].DefaultValue = (int)BaseGemarkungsRepository.Typen.Gemarkung;
            for (int i = 0; i < 4; i++)
            {
                string column = gemarkungsRepository.ColumnNames[i];
                object value = columnNameIdDict.ContainsKey(column) ? (object)columnNameIdDict[column] : DBNull.Value;
                gemarkungsRepository.DataTableGemarkung.Columns[column].DefaultValue = value;
            }
        }

        /// <summary>
        /// Restricts the Gemarkung view to Gemarkung rows. Without a row it shows only those whose
        /// four parent columns are all null. With a row it uses that row's level filter.
        /// </summary>
        public void SetGemarkungFilter(DataRow row)
        {
            var filter = string.Format("[Typ]={0} AND", (int)BaseGemarkungsRepository.Typen.Gemarkung);
            filter += row != null ? GetFilter(row) : GetGemarkungDefaultFilter();
            gemarkungsRepository.DataTableGemarkung.DefaultView.RowFilter = filter;
        }

        private string GetGemarkungDefaultFilter()
        {
            return "[#GemarkungsLand] is null AND [#GemarkungsBezirk] is null AND [#GemarkungsKreis] is null AND [#GemarkungsGemeinde] is null";
        }
        /// <summary>
        /// Produces, for example, "ID=12 AND Typ=3" for the current row. It returns null when
        /// HasCurrentLocation is false.
        /// </summary>
        public string GetCurrentLocationFilter()
        {
            var filter = "ID={0} AND Typ={1}";
            filter = HasCurrentLocation() ?
                string.Format(filter, CurrentLocationId, CurrentLocationType) :
                null;
            return filter;
        }

        /// <summary>
        /// True only when CurrentLocationId has a value, which requires a live, non-deleted row
        /// with a non-null ID.
        /// </summary>
        public bool HasCurrentLocation()
        {
            return CurrentLocation == null ? false : CurrentLocationId.HasValue;
        }

        /// <summary>
        /// The row's Typ is used as an index into ColumnNames to pick the parent column to match on
        /// ID. Every column after that index, up to the Gemarkung index, must be null. For a row
        /// whose Typ is i, the filter is "[ColumnNames[i]]=id AND [ColumnNames[i+1]] IS NULL ...".
        /// A null row starts at index -1, so all columns before the Gemarkung index get IS NULL.
        /// </summary>
        private string GetFilter(DataRow row)
        {
            int rowType;
            string filter;
            if (row == null)
            {
                rowType = -1;
                filter = string.Empty;
            }
            else
            {
                rowType = (int)row["Typ"];
                var columnName = gemarkungsRepository.ColumnNames[rowType];
                var id = (int)row["ID"];
                filter = string.Format("[{0}]={1}", columnName, id);
            }

            if (rowType < (int)BaseGemarkungsRepository.Typen.Gemarkung)
            {
                StringBuilder filterBuilder = new StringBuilder(filter);
                for (int i = rowType + 1; i < (int)BaseGemarkungsRepository.Typen.Gemarkung; i++)
                {
                    // This " AND " separator is skipped only when the filter is still empty, which
                    // happens in the null-row case.
                    if (filterBuilder.Length > 0)
                        filterBuilder.Append(" AND ");
                    filterBuilder.Append("[");
                    filterBuilder.Append(gemarkungsRepository.ColumnNames[i]);
                    filterBuilder.Append("] IS NULL");
                }
                filter = filterBuilder.ToString();
            }
            return filter;
        }

        public bool IsGemarkung(DataRow row)
        {
            var rowType = (int)row["Typ"];
            return rowType == (int)BaseGemarkungsRepository.Typen.Gemarkung;
        }
        protected virtual void OnReloaded(object sender, EventArgs e)
        {
            Reloaded?.Invoke(sender, e);
        }

        protected virtual void OnInitializeGemarkungen(object sender, EventArgs e)
        {
            InitializeGemarkungen?.Invoke(sender, e);
        }
        
        protected virtual void OnInitializeAdresses(object sender, EventArgs e)
        {
            InitializeAdresses?.Invoke(sender, e);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is copied to a local so it cannot become null between the check and the call
        /// if a subscriber detaches.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }

        /// <summary>
        /// Builds a row from the given values, mapping nulls and empty strings to DBNull, and adds
        /// it to the table. It then reads back the row's Typ and ID and stores that ID in the
        /// pending Gemarkung through RefreshGemarkung. For a Gemarkung-type row, RefreshGemarkung
        /// has no case and stores nothing.
        /// </summary>
        private int InsertGemarkung(int? gemarkungsLand, int? gemarkungsBezirkId, int? gemarkungsKreisId,
                                    int? gemarkungsGemeindeId, int? gemarkungId, int? typ, string name, int anzahl,
                                    double? bodenrichtwert, string schlüssel, double? entfernung, double? rechtswert, double? hochwert)
        {
            var newRow = DataTableGemarkung.NewRow();
            newRow["#GemarkungsLand"] = ConvertToDBObject(gemarkungsLand);
            newRow["#GemarkungsBezirk"] = ConvertToDBObject(gemarkungsBezirkId);
            newRow["#GemarkungsKreis"] = ConvertToDBObject(gemarkungsKreisId);
            newRow["#GemarkungsGemeinde"] = ConvertToDBObject(gemarkungsGemeindeId);
            newRow["#Gemarkung"] = ConvertToDBObject(gemarkungId);
            newRow["Typ"] = ConvertToDBObject(typ);
            newRow["Name"] = ConvertToDBObject(name);
            // Anzahl is set directly. It is always an int and is never converted to DBNull, even
            // when it is 0.
            newRow["Anzahl"] = anzahl;
            newRow["Bodenrichtwert"] = ConvertToDBObject(bodenrichtwert);
            newRow["Schlüssel"] = ConvertToDBObject(schlüssel);
            newRow["Entfernung"] = ConvertToDBObject(entfernung);
            newRow["Rechtswert"] = ConvertToDBObject(rechtswert);
            newRow["Hochwert"] = ConvertToDBObject(hochwert);
            DataTableGemarkung.Rows.Add(newRow);
            recentlyAdded = newRow;

            var recentType = (BaseGemarkungsRepository.Typen)RecentlyAdded["Typ"];
            var recentlyAddedId = (int?)RecentlyAdded["ID"];

            RefreshGemarkung(recentType, recentlyAddedId);
            return (int)newRow["ID"];
        }

        /// <summary>
        /// Any value whose ToString() is empty becomes DBNull, so both a null and "" are stored as
        /// database nulls.
        /// </summary>
        private object ConvertToDBObject(object dataBaseObject)
        {
            return dataBaseObject != null && !string.IsNullOrEmpty(dataBaseObject.ToString()) ? dataBaseObject : DBNull.Value;
        }

        /// <summary>
        /// The Gemarkung is kept in a field because the helpers below read and update its IDs. The
        /// level order Land, Bezirk, Kreis, Gemeinde matters: a newly created Kreis takes the Land
        /// and Bezirk IDs written back by the earlier steps. The Gemarkung row itself starts with
        /// Anzahl 0.
        /// </summary>
        public void AddToGemarkungen(Gemarkung gemarkung)
        {
            gemarkungToAdd = gemarkung;
            int? landId = GetIdForInsert(BaseGemarkungsRepository.Typen.Land);
            int? bezirkId = GetIdForInsert(BaseGemarkungsRepository.Typen.Bezirk);
            int? kreisId = GetIdForInsert(BaseGemarkungsRepository.Typen.Kreis);
            int? gemeindeId = GetIdForInsert(BaseGemarkungsRepository.Typen.Gemeinde);
            InsertGemarkung(landId, bezirkId, kreisId, gemeindeId, null,
                (int)BaseGemarkungsRepository.Typen.Gemarkung, gemarkung.Name, 0, gemarkung.Bodenrichtwert, gemarkung.Schlüssel, gemarkung.Entfernung, gemarkung.Rechtswert, gemarkung.Hochwert);
        }

        private DataRow[] GetGemarkungen(string gemarkungsschlüssel)
        {
            // Single quotes are doubled so a key like O'X stays a valid DataTable Select literal.
            return gemarkungsRepository.DataTableGemarkung.Select(string.Format("[Typ]={0} and [Schlüssel]='{1}'",
                (int)BaseGemarkungsRepository.Typen.Gemarkung, gemarkungsschlüssel.Replace("'", "''")));
        }

        /// <summary>
        /// Raises the Anzahl of the existing row with the given Typ and ID by one and returns that
        /// ID unchanged. A null ID, or an ID with no matching row, changes nothing and is passed
        /// through as is.
        /// </summary>
        private int? GetUpdatedLocationId(BaseGemarkungsRepository.Typen type)
        {
            var lastInsertedLocationId = GetLocationId(type);
            if (lastInsertedLocationId.HasValue)
            {
                var typeName = (int)type;
                var selectedRow = DataTableGemarkung.Select(string.Format("[Typ]={0} and [ID]={1}", typeName, lastInsertedLocationId));
                if (selectedRow.Length > 0)
                    selectedRow[0]["Anzahl"] = (int)selectedRow[0]["Anzahl"] + 1;
            }

            return lastInsertedLocationId;
        }

        /// <summary>
        /// Creates a row for this level, named from the pending Gemarkung. Parent IDs are read only
        /// for the levels above it: a Land gets none, and a Gemeinde gets its Kreis, Bezirk and
        /// Land. The row starts with Anzahl 1, and its new ID is returned.
        /// </summary>
        private int? GetNewLocationId(BaseGemarkungsRepository.Typen locationType)
        {
            var locationName = GetLocationName(locationType);
            int? landId = null, bezirkId = null, kreisId = null;

            switch (locationType)
            {
                case BaseGemarkungsRepository.Typen.Gemeinde:
                    kreisId = GetLocationId(BaseGemarkungsRepository.Typen.Kreis);
                    bezirkId = GetLocationId(BaseGemarkungsRepository.Typen.Bezirk);
                    landId = GetLocationId(BaseGemarkungsRepository.Typen.Land);
                    break;
                case BaseGemarkungsRepository.Typen.Kreis:
                    bezirkId = GetLocationId(BaseGemarkungsRepository.Typen.Bezirk);
                    landId = GetLocationId(BaseGemarkungsRepository.Typen.Land);
                    break;
                case BaseGemarkungsRepository.Typen.Bezirk:
                    landId = GetLocationId(BaseGemarkungsRepository.Typen.Land);
                    break;
            }
            
            return InsertGemarkung(landId, bezirkId, kreisId, null, null, (int)locationType, locationName, 1,
                                   null, null, null, null, null);
        }

        /// <summary>
        /// The marker -1 selects creation. Any other value, including null, goes to the update
        /// path.
        /// </summary>
        private int? GetIdForInsert(BaseGemarkungsRepository.Typen locationType)
        {
            if (ShouldGetNewLocationId(locationType))
                return GetNewLocationId(locationType);
            return GetUpdatedLocationId(locationType);
        }

        private string GetLocationName(BaseGemarkungsRepository.Typen locationType)
        {
            var locationName = string.Empty;

            switch (locationType)
            {
                case BaseGemarkungsRepository.Typen.Land:
                    locationName = gemarkungToAdd.Land;
                    break;

                case BaseGemarkungsRepository.Typen.Bezirk:
                    locationName = gemarkungToAdd.Bezirk;
                    break;

                case BaseGemarkungsRepository.Typen.Kreis:
                    locationName = gemarkungToAdd.Kreis;
                    break;

                case BaseGemarkungsRepository.Typen.Gemeinde:
                    locationName = gemarkungToAdd.Gemeinde;
                    break;
            }
            return locationName;
        }

        private int? GetLocationId(BaseGemarkungsRepository.Typen locationType)
        {
            int? locationId = null;
            switch (locationType)
            {
                case BaseGemarkungsRepository.Typen.Land:
                    locationId = gemarkungToAdd.LandId;
                    break;

                case BaseGemarkungsRepository.Typen.Bezirk:
                    locationId = gemarkungToAdd.BezirkId;
                    break;

                case BaseGemarkungsRepository.Typen.Kreis:
                    locationId = gemarkungToAdd.KreisId;
                    break;

                case BaseGemarkungsRepository.Typen.Gemeinde:
                    locationId = gemarkungToAdd.GemeindeId;
                    break;
            }
            return locationId;
        }

        /// <summary>
        /// Writes a freshly assigned ID back into the pending Gemarkung, so later levels and the
        /// final Gemarkung row reference the new parent instead of -1.
        /// </summary>
        private void RefreshGemarkung(BaseGemarkungsRepository.Typen typen, int? newId)
        {
            switch (typen)
            {
                case BaseGemarkungsRepository.Typen.Land:
                    gemarkungToAdd.LandId = newId;
                    break;

                case BaseGemarkungsRepository.Typen.Bezirk:
                    gemarkungToAdd.BezirkId = newId;
                    break;

                case BaseGemarkungsRepository.Typen.Kreis:
                    gemarkungToAdd.KreisId = newId;
                    break;

                case BaseGemarkungsRepository.Typen.Gemeinde:
                    gemarkungToAdd.GemeindeId = newId;
                    break;
            }
        }

        private bool ShouldGetNewLocationId(BaseGemarkungsRepository.Typen locationType)
        {
            // A null ID becomes 0 through GetValueOrDefault, so only an explicit -1 triggers a new
            // location.
            return GetLocationId(locationType).GetValueOrDefault() == LocationIdShouldBeCreated;
        }

        /// <summary>
        /// Marker value in a location ID that tells the add path to create that location instead of
        /// reusing one.
        /// </summary>
        private const int LocationIdShouldBeCreated = -1;

        private GemarkungsRepository gemarkungsRepository;
        private GemarkungsAdressenRepository gemarkungsAdressenRepository;
        private AskForPermission askForPermission;
        private TellInformation tellInformation;

        private DataRow recentlyAdded;
        /// <summary>
        /// Set by AddToGemarkungen and shared by the insert helpers during a single add.
        /// </summary>
        private Gemarkung gemarkungToAdd;
        private bool isLoadingData;

        private ICommand addNewCommand;
        private ICommand addGemarkungCommand;
        private ICommand saveCommand;
        private GemarkungStatusLineGenerator statusLineGenerator;
        private DataRow currentLocation;
        private string statusLine;
        private string errorMessage;
        private object lastSavedGemarkungId;
    }
}
