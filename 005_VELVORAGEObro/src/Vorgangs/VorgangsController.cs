/*
 * Drives the Vorgang grid by wrapping the repository's DataTable in its DefaultView, whose row
 * filter can hide one Vorgangsart. It reacts to cell edits by deriving dates, deadlines and status
 * through VorgangsManager and checking them against the start date. It attaches one document per
 * Vorgang through the document management or opens the one already linked, and can start a planned
 * Vorgang when a document is attached. Before the repository saves, it asks whether Nebenkosten
 * linked to deleted Vorgänge should be deleted or detached. The constructor sets the load limit
 * and then calls Init, which attaches the ColumnChanged and Saving handlers.
 */
using VELVORA.Core;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data.Extensions;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Vorgangs.Dal;
using System;
using System.Collections.Generic;
using System.Data;

namespace VELVORA.GEObüro.Vorgangs
{
    /// <summary>
    /// Commands from the view pass object arguments holding a DataRow or a List of DataRow, which
    /// most public methods cast directly.
    /// </summary>
    public class VorgangsController : DataRowItemController<int[]>
    {
        private readonly VorgangsRepository vorgangsRepository;
        private readonly VorgangsManager vorgangsManager;
        private readonly IDokumentenManagement dokumentenManagement;
        private readonly Lazy<IExecutor> executor;
        protected readonly Lazy<IUserCommunicator> userCommunicator;
        private readonly IGEObüroEinstellungen einstellungen;

        private readonly Func<bool> xdruVorgängeAnzeigen;
        private readonly Lazy<VELVORA.Core.Contracts.Controller.IWaitController> waitController;
		/// <summary>
		/// True hides rows of Vorgangsart 10004; it starts as true, so those rows stay hidden until
		/// FilterForDruckDokumente(true) is called.
		/// </summary>
		private bool xdruExcludeFilterActive = true;


		public VorgangsController(VorgangsRepository repository, VorgangsManager vorgangsManager, VorgangsVerifier vorgangsVerifier,
            IDokumentenManagement dokumentenManagement, Lazy<IExecutor> executor, 
            Lazy<IUserCommunicator> userCommunicator, IGEObüroEinstellungen einstellungen,
            Func<bool> xdruVorgängeAnzeigen, Lazy<VELVORA.Core.Contracts.Controller.IWaitController> waitController) : base(repository, new int[] { -1 })
        {
            this.xdruVorgängeAnzeigen = xdruVorgängeAnzeigen;
            this.einstellungen = einstellungen;
            vorgangsRepository = repository;
            this.vorgangsManager = vorgangsManager;
            this.dokumentenManagement = dokumentenManagement;
            Verifier = vorgangsVerifier;
            this.executor = executor;
            this.userCommunicator = userCommunicator;
            this.waitController = waitController;

            // The repository load limit comes from the settings and is set before Init attaches
            // the event handlers.
            ResetTableLoadLimit();
            Init();
        }

		internal bool CanFilterForDruckDokumente()
		{
			// The delegate is evaluated on every call, so the answer follows the current state and
			// not the state at construction.
			return xdruVorgängeAnzeigen.Invoke();
		}

		internal void FilterForDruckDokumente(bool showXdruDokumente)
		{
			xdruExcludeFilterActive = !showXdruDokumente;

			// Rebuilding the data source runs GetDataSource again, which applies the new row
			// filter.
			SetDataSource();
		}

		protected override object GetDataSource()
        {
            // The base source is the repository DataTable, and the grid gets that table's
            // DefaultView so the row filter applies. DefaultView is one shared view per table, so
            // the filter is set on the same view each time.
            object dataSource = base.GetDataSource();
            return GetViewFrom(dataSource);
        }

		private object GetViewFrom(object dataSource)
		{
            if (dataSource == null) return null;

            var view = ((DataTable)dataSource).DefaultView;

			SetRowFilter(view);

			return view;
		}

		private void SetRowFilter(DataView view)
		{
			// The IS NULL part keeps rows whose Vorgangsart is not set yet, because a NULL value
			// does not match the <> comparison. An empty filter shows all rows.
			view.RowFilter = xdruExcludeFilterActive
                    ? "[#Vorgangsart] <> 10004 OR [#Vorgangsart] IS NULL"
                    : "";
		}

		private void Init()
        {
            vorgangsRepository.DataTable.ColumnChanged += DataTable_ColumnChanged;
            vorgangsRepository.Saving += VorgangsRepository_Saving_ForNebenkosten;
        }

        private void VorgangsRepository_Saving_ForNebenkosten(object sender, OleDbDataAdapterEventArgs e)
        {
            // Runs each time the repository raises Saving and handles every deleted Vorgang that
            // still has Nebenkosten.
            var vorgangIds = vorgangsRepository.GetDeletedVorgangsIdsWithNebenkosten();
            TryToDeleteNebenkostenOfVorgang(vorgangIds);
        }

        private void TryToDeleteNebenkostenOfVorgang(int[] vorgangIds)
        {
            // Only a true answer carries forward. For ids 7, 8 and 9, the user is asked about 7
            // with remainingCount 2. If the answer is true, 8 and 9 are deleted without asking
            // again; otherwise the user is asked about 8 with remainingCount 1. A null or false
            // answer detaches that Vorgang's Nebenkosten instead of deleting them.
            if (vorgangIds == null) return;

            bool? deleteNebenkosten = null;

            for (int i = 0; i < vorgangIds.Length; i++)
            {
                int vorgangsId = vorgangIds[i];
                if (!deleteNebenkosten.GetValueOrDefault())
                {
                    int remainingCount = vorgangIds.Length - i - 1;
                    deleteNebenkosten = AskDeleteNebenkostenForVorgang(vorgangsId, remainingCount);
                }

                if (ShouldDeleteNebenkosten(deleteNebenkosten))
                {
                    vorgangsRepository.DeleteNebenkostenForVorgang(vorgangsId);
                    continue;
                }

                vorgangsRepository.DetachNebenkostenFromVorgang(vorgangsId);
            }
        }

        /// <summary>
        /// When more ids follow, the checkbox question is used and its result is returned
        /// unchanged. For the last id, yes gives true and no leaves null.
        /// </summary>
        private bool? AskDeleteNebenkostenForVorgang(int id, int remainingCount)
        {
            string title = "Vorgang löschen";
            string vorgangString = vorgangsRepository.VorgangToString(id);
            string text = $"Es sind noch Nebenkosten mit dem gelöschten Vorgang {vorgangString} verknüpft.\r\nWollen Sie die Nebenkosten ebenfalls löschen?";

            bool? deleteNebenkosten = null;

            if (remainingCount > 0)
            {
                deleteNebenkosten = userCommunicator.Value.QuestionChecked(title, text, $"Für die weiteren {remainingCount} gelöschten Vorgänge mit 'Ja' antworten.", true);
            }
            else if (userCommunicator.Value.Question(title, text, true))
            {
                deleteNebenkosten = true;
            }

            return deleteNebenkosten;
        }

        /// <summary>
        /// Null counts as false, so an unanswered question leads to detaching.
        /// </summary>
        static bool ShouldDeleteNebenkosten(bool? deleteNebenkosten) => deleteNebenkosten.HasValue && deleteNebenkosten.Value;

        private void DataTable_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            VorgangsItem vorgang = new VorgangsItem(e.Row);

            // The start date is read before the switch, so in the #Vorgangsart case the Frist is
            // computed from the start date as it was before SetDatumFor ran.
            DateTime? startDatum = vorgang.GetStartDatum();

            //*** " Erzeugt " kann immer vorbelegt werden, da dies automatisch gesetzt wird
            switch (e.Column.ColumnName)
            {
                case "EditDatum":
                    vorgangsManager.SetDatumFor(e.Row);
                    break;

                case "#Vorgangsart":
                    vorgang.Erzeugt = DateTime.Now;
                    vorgangsManager.SetDatumFor(e.Row);
                    if (vorgang.IsNew() && startDatum != null)
                    {
                        // For a new row with a start date, a positive Frist for its kind sets the
                        // deadline to start plus that many days, for example start plus 14 days. A
                        // Frist of 0 or less leaves both Frist and status untouched.
                        int frist = vorgangsManager.GetFrist(e.Row);
                        if (frist > 0)
                        {
                            vorgang.Frist = startDatum.Value.AddDays(frist);
                            vorgangsManager.SetStatus(e.Row);
                        }
                    }
                    break;

                case "Ende":
                case "Frist":
                    // Reads the VorgangsItem property with the same name as the column, Ende or
                    // Frist, by reflection, so both columns share this code.
                    var dateProperty = vorgang.GetType().GetProperty(e.Column.ColumnName);
                    DateTime? date = (DateTime?)dateProperty.GetValue(vorgang, null);

                    if (startDatum != null && date != null)
                    {
                        // Dates are compared without the time of day. A date before the start is
                        // cleared and reported, and the status is not recomputed.
                        if (startDatum.Value.Date > date.Value.Date)
                        {
                            dateProperty.SetValue(vorgang, null);
                            userCommunicator.Value.Error("Vorgang", "Das " + e.Column.Caption + "-Datum muss hinter dem Start-Datum liegen!");
                        }
                        else
                        {
                            if (e.Column.ColumnName == "Ende")
                            {
                                // Ende also may not be later than today; clearing it breaks out
                                // before SetStatus is called.
                                if (date.Value.Date > DateTime.Today)
                                {
                                    dateProperty.SetValue(vorgang, null);
                                    userCommunicator.Value.Error("Vorgang", "Das " + e.Column.Caption + "-Datum darf nicht in der Zukunft liegen!");
                                    break;
                                }
                            }

                            vorgangsManager.SetStatus(e.Row);
                        }
                    }
                    break;
            }
        }

        public void SwitchToNextStatusFor(object o)
        {
            var row = (DataRow)o;

            // Running states are closed, planned ones are started, and closed ones stay as they
            // are.
            ErkenneVorgangstatus(row, SchließeVorgang, StarteVorgang);
        }

		/// <summary>
		/// A null or non-int status does nothing. Running items (wartet, einfach, überschritten) are
		/// closed; planned items (geplant) are started; closed items are left alone. A null callback
		/// skips that branch.
		/// </summary>
		private void ErkenneVorgangstatus(DataRow row, Action<DataRow> onSchließeVorgang, Action<DataRow> onStarteVorang)
        {
            // The column value is taken as a boxed int and cast to the enum; DBNull or any other
            // type yields null.
            var status = row["#VorgangsStatus"] as int? is int i ? (VorgangsStatus?)i : null;
            if (status == null) return;

            switch (status)
            {
                case VorgangsStatus.wartet:
                case VorgangsStatus.einfach:
                case VorgangsStatus.überschritten:
                    onSchließeVorgang?.Invoke(row);
                    break;

                case VorgangsStatus.geplant:
                    onStarteVorang?.Invoke(row);
                    break;
            }
        }

        private void StarteVorgang(DataRow row)
        {
            vorgangsManager.StarteVorgang(row);
        }

        private void SchließeVorgang(DataRow row)
        {
            // Rechnungs kinds are never closed here. #Vorgangsart must hold an int for the cast.
            if (!IsRechnungsVorgangsart((int)row["#Vorgangsart"])) vorgangsManager.SchließeVorgang(row);
        }

        public void AddDocument(DataRow row, string[] filePaths)
        {
            // filePaths needs at least one entry because the first element is read before any
            // check.
            string firstFilePath = GetFirstFilePath(filePaths);
            if (!ShouldAddDocument(row, filePaths, firstFilePath))
            {
                return;
            }

            AddDocumentToVorgang(row, firstFilePath);
        }

		private bool ShouldAddDocument(DataRow vorgangRow, string[] filePaths, string firstFilePath)
		{
			// Checks run in order and stop at the first failure. Only the file-count, saved-state
			// and existing-document checks show a message; the licence, start and empty-path
			// checks fail silently.
			return CheckDokumentInfoLizensiert() &&
                   CheckVorgangDarfNurEineDateiHaben(filePaths) &&
                   CheckVorgangBereitsGespeichert(vorgangRow) &&
                   CheckVorgangHatNochKeinDokument(vorgangRow) &&
                   CheckDocumentCanAddToVorgang(vorgangRow) &&
                   ExistsFilePath(firstFilePath);
		}

		private object AddFileToAblage(string filePathToAdd, DateTime? datum)
		{
            // The returned object is later converted to int and stored in #Dokument.
            return dokumentenManagement.AddToAblage(filePathToAdd, false, datum, null);
        }

		private bool ExistsFilePath(string filePath) => !string.IsNullOrEmpty(filePath);

		private string GetFirstFilePath(string[] files) => files[0];

		private DateTime? GetDatumFromVorgang(DataRow row)
        {
            return row.GetValue<DateTime?>("Datum");
        }

        private bool CheckDocumentCanAddToVorgang(DataRow vorgangRow)
        {
            DateTime? datum = GetDatumFromVorgang(vorgangRow);
            return CanAddDocumentToVorgang(datum);
        }

        private bool CanAddDocumentToVorgang(DateTime? datum)
        {
            // A Vorgang counts as running once it has a Datum. Without one, adding is allowed only
            // when the setting to start a Vorgang by document is on.
            return IsRunning(datum) || IsVorgangStartPerDokumentAktiv();
        }

		private bool CheckDokumentInfoLizensiert()
        {
            return dokumentenManagement.Info.IsLizensiert;
        }

        private bool CheckVorgangHatNochKeinDokument(DataRow vorgangRow)
        {
            if (!IsDokumentAlreadyExist(vorgangRow)) return true;

            ShowErrorDokumentBereitsVorhanden();
            return false;
        }

        private bool CheckVorgangBereitsGespeichert(DataRow vorgangRow)
        {
            // ExistRowInDb is true for detached or newly added rows, so this check passes only for
            // rows that are already saved.
            if (!ExistRowInDb(vorgangRow)) return true;

            ShowErrorVorgangNichtGespeichert();
            return false;
        }

        private bool CheckVorgangDarfNurEineDateiHaben(string[] files)
        {
            if (IsSingleFilePath(files)) return true; 

            ShowErrorVorgangDarfNurEinDokumentHaben();
            return false;
        }

		/// <summary>
		/// An int in #Dokument means a document is linked, and DBNull means none.
		/// </summary>
		private bool IsDokumentAlreadyExist(DataRow vorgangRow) => vorgangRow["#Dokument"] is int;

		private bool IsSingleFilePath(string[] files) => files.Length <= 1;

		private void ShowErrorVorgangDarfNurEinDokumentHaben()
        {
            userCommunicator.Value.Error("Vorgang", "Es kann nur ein Dokument an einen Vorgang gehängt werden!");
        }

        private void ShowErrorVorgangNichtGespeichert()
        {
            userCommunicator.Value.Error("Vorgang", "Speichern Sie zunächst den Vorgang!");
        }

        private void ShowErrorDokumentBereitsVorhanden()
        {
            userCommunicator.Value.Error("Vorgang", "An diesem Vorgang ist bereits ein Dokument vorhanden!");
        }

		public void AddOrOpenDocument(object o)
		{
			var row = (DataRow)o;

			AddOrOpenDocumentFrom(row);
		}

		private void AddOrOpenDocumentFrom(DataRow row)
		{
			if (!ValidateIfDocumentCanAddToVorgang(row)) return;

			// An existing document is opened. Otherwise, if the licence is present and adding is
			// allowed, the user picks a file to attach.
			ProcessDokument(row, ShowDokument, () => AddDocumentToVorgang(row));
		}

		private bool ValidateIfDocumentCanAddToVorgang(DataRow row)
		{
			if (!ExistRowInDb(row)) return true;

			ShowErrorVorgangNichtGespeichert();
			return false;
		}

		private void ProcessDokument(DataRow row, Action<int> onOpenDocument, Action onAddDokumentToVorgang)
		{
			// The add branch runs only when #Dokument holds no int, so it needs no separate check
			// for an existing document.
			int? docId = row["#Dokument"] as int?;
			if (docId != null)
			{
				onOpenDocument.Invoke(docId.Value);
			}
			else if (dokumentenManagement.Info.IsLizensiert)
			{
				DateTime? datum = GetDatumFromVorgang(row);
				if (CanAddDocumentToVorgang(datum)) onAddDokumentToVorgang.Invoke();
			}
		}

		private void AddDocumentToVorgang(DataRow row)
		{
            // The file prompt comes before the wait display; an empty or null path is ignored by
            // the inner overload.
            string filePathToAdd = AskUserForDocumentFile();

            try
            {
                waitController.Value.Show("Vorgang", "Datei wird hinzugefügt...");
                AddDocumentToVorgang(row, filePathToAdd);
            }
            finally
            {
                // The finally block hides the wait display even when adding throws.
                waitController.Value.Hide();
            }
        }

		private void AddDocumentToVorgang(DataRow row, string filePathToAdd)
		{
			if (string.IsNullOrEmpty(filePathToAdd)) return;

			DateTime? datum = GetDatumFromVorgang(row);
			// May start a planned Vorgang and re-read Datum, so the document is stored in the
			// Ablage with the new start date.
			datum = AutoStartGeplantenVorgang(row, datum);

			try
			{
				SetDocumentIdIntoRow(row, filePathToAdd, datum);
			}
			catch (System.Exception ex)
			{
				// A failure while storing is shown to the user, and #Dokument is not assigned.
				ShowErrorMessage(ex);
			}
		}

		private void ShowErrorMessage(Exception ex)
		{
			userCommunicator.Value.Error("Vorgang", ex);
		}

		private string AskUserForDocumentFile()
		{
			string filePathToAdd = userCommunicator.Value.AskForOpenFile(title: "Dokument auswählen");
			return filePathToAdd;
		}

		private void SetDocumentIdIntoRow(DataRow row, string fileName, DateTime? datum)
        {
            object id = AddFileToAblage(fileName, datum);

            SetVorgangDokument(row, id);
        }

		/// <summary>
		/// Convert.ToInt32 turns the id returned by AddToAblage into the int that
		/// IsDokumentAlreadyExist and ProcessDokument test for.
		/// </summary>
		private void SetVorgangDokument(DataRow vorgangRow, object id) => vorgangRow["#Dokument"] = Convert.ToInt32(id); 

		private void ShowDokument(int docId)
		{
			try
			{
                // The wait display is shown while the document is opened and hidden in finally,
                // even on error.
                waitController.Value.Show("Vorgang", "Datei wird abgerufen...");

                dokumentenManagement.OpenDokument(docId, false, true);
            }
			finally
			{
				waitController.Value.Hide();
			}
		}

		private DateTime? AutoStartGeplantenVorgang(DataRow row, DateTime? datum)
		{
			//*** Autostart-Status nur bei Geplantem Vorgang und Einstellung berücksichtigen!
			if (!IsRunning(datum) && IsVorgangStartPerDokumentAktiv())
			{
				// The null close callback means only a geplant row is started; running or closed
				// rows are left unchanged.
				ErkenneVorgangstatus(row, null, StarteVorgang);
				// Datum is read again because StarteVorgang may have set it; if it is still null,
				// the document is stored without a date.
				datum = GetDatumFromVorgang(row);
			}

			return datum;
		}

		private bool IsVorgangStartPerDokumentAktiv() => einstellungen.StartVorgangPerDokument;

		private bool IsRunning(DateTime? datum) => datum != null;

		/// <summary>
		/// True for rows that are not saved yet, whether detached or newly added.
		/// </summary>
		private bool ExistRowInDb(DataRow row) => row.RowState == DataRowState.Detached || row.RowState == DataRowState.Added;

		public void EditVorgang(object o)
        {
            var rows = (List<DataRow>)o;

            if (rows.Count > 0)
            {
                // Only the first selected row is used, and its ID is passed as a string.
                string id = rows[0]["ID"].ToString();
                executor.Value.Execute("Vorgang", id);
            }
        }

        public bool CanEditVorgang(object o)
        {
            if (o == null) return false;
            var rows = (List<DataRow>)o;
            if (rows.Count == 0) return false;

            // Rechnungs kinds cannot be edited, and the cast needs #Vorgangsart to hold an int.
            return !IsRechnungsVorgangsart((int)rows[0]["#Vorgangsart"]);
        }

		public static bool IsRechnungsVorgangsart(int vorgangsartID, bool inklusiveXRechnung = false, bool inklusiveAngebot = false)
		{
			// Inclusive range check over the enum values Vorschussanforderung to Mahnung4.
			// XRechnung, ZUGFeRD and Angebot count only when their flag is set.
			return (vorgangsartID >= (int)Vorgangsart.Vorschussanforderung && vorgangsartID <= (int)Vorgangsart.Mahnung4) ||
				   (inklusiveXRechnung && (vorgangsartID == (int)Vorgangsart.XRechnung || vorgangsartID == (int)Vorgangsart.ZUGFeRD)) ||
					inklusiveAngebot && vorgangsartID == (int)Vorgangsart.Angebot;
		}

        public void SetDefaultForEditValue()
        {
            ((DataView)DataSource).Table.Columns["EditDatum"].DefaultValue = DateTime.Now;
        }

        public bool IsTableLoadLimitActive()
        {
            // Counts the rows of the table, not of the filtered view, and returns true only when
            // exactly the limit is loaded, for example 500 rows with a limit of 500.
            return ((DataView)DataSource).Table.Rows.Count == einstellungen.TableLoadLimit;
        }

        public void ResetTableLoadLimit()
        {
            vorgangsRepository.SetTableLoadLimit(einstellungen.TableLoadLimit);
        }

        public void DeactivateTableLoadLimit()
        {
            vorgangsRepository.DeactivateLoadLimit();
        }

        public void OpenVorgangssuche(object[] objects)
        {
            var arguments = new System.Collections.ArrayList();
            arguments.Add("Vorgang");
            arguments.Add(objects);
            // The search receives an object array holding the string Vorgang, followed by the
            // caller's array as a single element.
            executor.Value.Execute("Suche", arguments.ToArray());
        }
    }
} 
