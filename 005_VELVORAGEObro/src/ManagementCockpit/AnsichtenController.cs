/*
 * Keeps the list of cockpit dashboards and the active one, and exposes the commands a view binds
 * to for selecting, creating, editing, renaming, deleting, resetting, previewing and printing
 * them. LoadDashboards builds the list by merging the Scope's default dashboards with the model's
 * custom ones, then applies DashboardOrder. The active dashboard is the shared state. Changing it
 * raises ActiveDashboardChanged, which refreshes the commands' CanExecute. Most commands act on
 * it, and it must be set before Print or GetXml. Renames and edits go through MakePersistent, so a
 * default dashboard gets a model entry with the same Guid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.IO;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Commands;
using VELVORA.Core.Commands;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Commands;
using VELVORA.GEObüro.ManagementCockpit.Models;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.ManagementCockpit.IO;
using VELVORA.GEObüro.Contracts.Dokumente;

namespace VELVORA.GEObüro.ManagementCockpit
{
    public class AnsichtenController : IPrintingController
    {
        private IManagementDescription activeDescription;
        private IDashboard activeDashboard;
        private readonly ManagementCockpitModel managementCockpitModel;
        private readonly IDruckManagement druckManagement;
        private readonly IUserCommunicator userCommunicator;
        private readonly IDashboardPrinting dashboardPrinting;

        public event EventHandler ActiveDashboardChanged;
        public event EventHandler<DashboardEventArgs> ShowEditor;
        public event EventHandler<DashboardEventArgs> DashboardNameChanged;
        public event EventHandler LoadedDashboards;

        /// <summary>
        /// Guids in the order they should appear; ReOrder moves dashboards named here to the front,
        /// and when this is null LoadDashboards keeps the default-then-custom order.
        /// </summary>
        [DefaultValue(null)]
        public Guid[] DashboardOrder { get; set; }

        public BindingList<IDashboard> Dashboards { get; private set; }

        public IDashboard ActiveDashboard
        {
            get { return activeDashboard; }
            set
            {
                // The event is raised only when the reference changes, so assigning the same
                // dashboard again does not notify listeners.
                if (activeDashboard != value)
                {
                    activeDashboard = value;
                    OnActiveDashboardChanged(this, EventArgs.Empty);
                }
            }
        }

        public IManagementDescription ActiveDescription
        {
            get => activeDescription;
            set
            {
                if (activeDescription != value)
                {
                    // ExecutorCommand's delegate reads this property, so its CanExecute is
                    // refreshed after every change; ExecutorCommand must therefore exist before
                    // this setter is first used.
                    activeDescription = value;
                    ExecutorCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public DefaultCommand DashboardSelectCommand { get; private set; }

        public ExecutionCommand ExecutorCommand { get; private set; }
        public DataRowExecutionCommand DataRowExecutionCommand { get; private set; }

        public DefaultCommand ResetCommand { get; private set; }
        public DefaultCommand ResetDashboardCommand { get; private set; }
        public DefaultCommand EditCommand { get; private set; }
        public DefaultCommand NewCommand { get; private set; }
        public DefaultCommand RemoveCommand { get; private set; }
        public DefaultCommand SaveCommand { get; private set; }
        public DefaultCommand EditNameCommand { get; private set; }
        public DefaultCommand ShowPrintPreviewCommand { get; private set; }
        public DefaultCommand PrintCommand { get; private set; }

        public IScope Scope { get; private set; }
        public ISelectConverter SelectConverter { get; private set; }

        public AnsichtenController(ManagementCockpitModel managementCockpitModel, IDruckManagement druckManagement, IExecutable executable,
            IScope scope, IUserCommunicator userCommunicator, IDashboardPrinting dashboardPrinting, ISelectConverter selectConverter)
        {
            SelectConverter = selectConverter;
            this.dashboardPrinting = dashboardPrinting;
            this.userCommunicator = userCommunicator;
            Scope = scope;
            this.managementCockpitModel = managementCockpitModel;
            this.druckManagement = druckManagement;
            Dashboards = new BindingList<IDashboard>();
            Dashboards.RaiseListChangedEvents = true;
            // Commands are built last because their delegates use Scope and the other fields
            // assigned above.
            InitCommands(executable);
        }

        private void InitCommands(IExecutable executable)
        {
            // The command gets its action from this delegate: ActiveDescription's Execute, or null
            // while no description is active.
            ExecutorCommand = new ExecutionCommand(executable, (_) =>
            {
                if (ActiveDescription == null)
                {
                    return null;
                }

                return ActiveDescription.Execute;
            });

            // Only a concrete Dashboard instance can be selected; any other object, including
            // null, makes CanExecute false, so the cast in the action does not fail through that
            // path.
            DashboardSelectCommand = new DefaultCommand(o =>
            {
                ActiveDashboard = (Dashboard)o;
            },
                o =>
                {
                    return o is Dashboard;
                });
            NewCommand = new DefaultCommand(_ => NewDashboard(),
                _ => Scope.AllowNewDashboard);
            EditCommand = new DefaultCommand(_ => Edit(ActiveDashboard),
                _ => ActiveDashboard != null && Scope.AllowEditDashboard);
            RemoveCommand = new DefaultCommand(_ => Remove(ActiveDashboard),
                _ => ActiveDashboard != null && Scope.AllowEditDashboard);
            SaveCommand = new DefaultCommand(_ => SaveDashboards(), _ => ActiveDashboard != null && Scope.AllowEditDashboard);
            EditNameCommand = new DefaultCommand(_ => EditName(ActiveDashboard), _ => ActiveDashboard != null && Scope.AllowEditDashboard);
            ResetCommand = new DefaultCommand(_ => ResetDashboards());
            // Reset is offered only when the Scope defines a default with the active dashboard's
            // Guid, which ResetDashboard relies on when it calls First.
            ResetDashboardCommand = new DefaultCommand(_ => ResetDashboard(ActiveDashboard),
                _ => ActiveDashboard != null && Scope.GetDashboards().FirstOrDefault(dashboard => dashboard.Guid == ActiveDashboard.Guid) != null);
            ShowPrintPreviewCommand = new DefaultCommand(_ => ShowPrintPreview());
            PrintCommand = new DefaultCommand(_ => Print());

            // Every command whose CanExecute reads ActiveDashboard is refreshed here; a new
            // command with such a condition must be added to this list, or its enabled state goes
            // stale.
            ActiveDashboardChanged += (_, __) =>
            {
                ExecutorCommand.RaiseCanExecuteChanged();
                RemoveCommand.RaiseCanExecuteChanged();
                EditCommand.RaiseCanExecuteChanged();
                SaveCommand.RaiseCanExecuteChanged();
                EditNameCommand.RaiseCanExecuteChanged();
                ResetDashboardCommand.RaiseCanExecuteChanged();
            };
        }

        public void Print()
        {
            if (ActiveDashboard == null)
            {
                return;
            }

            // The dashboard is exported to a file first, and that file path is then registered as
            // a document.
            string file = GetPrintingFilePath();
            dashboardPrinting.Export(file);

            Nullable<int> docID = DokumentenManagement.Instance.AddAsPrintJob(file, "Dashboard " + ActiveDashboard.Name + " - Dokument erzeugt");

            // A print job is queued only when a document id comes back; if none comes back, the
            // exported file is written but not printed.
            if (docID.HasValue)
            {
                this.druckManagement.AddDruckAuftrag(docID.Value);
            }
        }

        public void ShowPrintPreview()
        {
            dashboardPrinting.Preview();
        }

        /// <summary>
        /// Needs a non-null ActiveDashboard; for a dashboard named Umsatz this gives "Dashboard -
        /// Umsatz.pdf" inside DruckPfad.
        /// </summary>
        private string GetPrintingFilePath() {
            var printName = $"Dashboard - {ActiveDashboard.Name}";
            return Path.Combine(druckManagement.DruckPfad, printName + ".pdf");
        }

        /// <summary>
        /// Returns the active dashboard's XML as a stream positioned at its start, ready to read;
        /// the flush pushes the writer's buffered text into the memory stream before the position
        /// is reset.
        /// </summary>
        public Stream GetXml()
        {
            MemoryStream stream = new MemoryStream();
            StreamWriter writer = new StreamWriter(stream);
            writer.Write(ActiveDashboard.Xml);
            writer.Flush();
            stream.Position = 0;

            return stream;
        }

        private void EditName(IDashboard dashboard)
        {
            string newName = userCommunicator.Input(ml.ml_string(2362, "Name ändern"), ml.ml_string(4485, "Cockpitname:"), dashboard.Name);

            // A null input leaves the dashboard unchanged; otherwise the new name is stored and
            // made persistent before listeners are told of the change.
            if (newName != null)
            {
                dashboard.Name = newName;
                MakePersistent(dashboard);
                OnDashboardNameChanged(this, new DashboardEventArgs(dashboard));
            }
        }

        private void SaveDashboards()
        {
            return;
        }

        /// <summary>
        /// A dashboard without a persistent entry, such as a clone of a Scope default, gets a model
        /// entry created under its own Guid, which is then passed to the dashboard's Assign.
        /// </summary>
        private void MakePersistent(IDashboard dashboard)
        {
            if (!dashboard.IsPersistent())
            {
                IDashboard newDashboard = managementCockpitModel.Create(dashboard.Guid);
                dashboard.Assign(newDashboard);
            }
        }

        /// <summary>
        /// The new dashboard is created under a fresh Guid, added to the list and opened in the
        /// editor before it becomes active.
        /// </summary>
        private void NewDashboard()
        {
            string cockpitName = userCommunicator.Input(ml.ml_string(4486, "Neues Cockpit"), ml.ml_string(4487, "Bitte geben Sie den Namen des Cockpits ein:"));
            if (cockpitName != null)
            {
                IDashboard dashboard = managementCockpitModel.Create(Guid.NewGuid());
                dashboard.Name = cockpitName;
                Dashboards.Add(dashboard);
                Edit(dashboard);
                ActiveDashboard = dashboard;
            }
        }

        private void Edit(IDashboard dashboard)
        {
            MakePersistent(dashboard);
            OnShowEditor(this, new DashboardEventArgs(dashboard));
            // Raised even when the active dashboard did not change, so that listeners such as
            // command states and the caption storage refresh after editing.
            OnActiveDashboardChanged(this, EventArgs.Empty);
        }

        private void Remove(IDashboard dashboard)
        {
            if (userCommunicator.Question(ml.ml_string(4488, "Dashboard löschen"), ml.ml_string(4489, "Das ausgewählte Dashboard '" + dashboard.Name + "' wirklich löschen?"), true))
            {
                try
                {
                    // The model entry is deleted before the list entry, so an exception from
                    // Delete leaves the dashboard in the list and still active.
                    managementCockpitModel.Delete(dashboard);
                    Dashboards.Remove(dashboard);
                    // After deletion the first remaining dashboard becomes active, or null when
                    // the list is empty.
                    ActiveDashboard = Dashboards.Count > 0 ? Dashboards[0] : null;
                }
                catch (IndexOutOfRangeException)
                {
                    // An IndexOutOfRangeException from the deletion is reported to the user as a
                    // predefined dashboard that cannot be deleted.
                    userCommunicator.Error("Dashboard löschen", "Das zu löschende Dashboard ist vordefiniert und kann nicht gelöscht werden.");
                }
            }
        }       

        protected virtual void OnLoadedDashboards()
        {
            if (LoadedDashboards != null)
            {
                LoadedDashboards(this, EventArgs.Empty);
            }
        }

        protected virtual void OnDashboardNameChanged(object sender, DashboardEventArgs e)
        {
            if (DashboardNameChanged != null)
            {
                DashboardNameChanged(sender, e);
            }
        }

        protected virtual void OnActiveDashboardChanged(object sender, EventArgs e)
        {
            if (ActiveDashboardChanged != null)
            {
                ActiveDashboardChanged(sender, e);
            }
        }

        protected virtual void OnShowEditor(object sender, DashboardEventArgs e)
        {
            if (ShowEditor != null)
            {
                ShowEditor(sender, e);
            }
        }

        public void LoadDashboards()
        {
            // The active dashboard is cleared first so that the final assignment raises
            // ActiveDashboardChanged even if the same instance ends up first again.
            ActiveDashboard = null;
            Dashboards.Clear();

            foreach (IDashboard dashboard in GetDashboards())
            {
                Dashboards.Add(dashboard);
            }

            // LoadedDashboards fires once the list is filled but before an active dashboard is
            // chosen.
            OnLoadedDashboards();
            ActiveDashboard = (Dashboards.Count == 0) ? null : Dashboards[0];
        }

        public void ResetDashboard(IDashboard dashboard)
        {
            if (userCommunicator.Question(ml.ml_string(4491, "Zurücksetzen"), ml.ml_string(4492, "Sollen das Dashboard wirklich zurückgesetzt werden? Ihre individuellen Einstellungen gehen dabei verloren."), true))
            {
                // First throws when no default with this Guid exists; ResetDashboardCommand's
                // CanExecute checks for one before this runs.
                IDashboard defaultDashboard = Scope.GetDashboards().First(d => d.Guid == dashboard.Guid);
                dashboard.Xml = defaultDashboard.Xml;
                dashboard.Name = defaultDashboard.Name;

                // The list is reloaded so the view picks up the restored XML and name, and the
                // first dashboard becomes active afterwards.
                LoadDashboards();
            }
        }

        public void ResetDashboards()
        {
            if (userCommunicator.Question(ml.ml_string(4491, "Zurücksetzen"), ml.ml_string(4493, "Sollen die Dashboards wirklich zurückgesetzt werden? Ihre individuellen Einstellungen gehen dabei verloren."), true))
            {
                foreach (IDashboard dashboard in Dashboards)
                {
                    // Each dashboard in the list is deleted before the order is cleared and the
                    // list is rebuilt.
                    dashboard.Delete();
                }

                // Clearing the order makes the reload use the default-then-custom order.
                DashboardOrder = null;
                LoadDashboards();
            }
        }

        /// <summary>
        /// Each Scope default is represented by the custom dashboard with the same Guid, or else by
        /// a clone of the default, and matched customs are removed from the working list so they
        /// are not added twice; remaining customs are appended only when new dashboards are
        /// allowed.
        /// </summary>
        private IEnumerable<IDashboard> GetDashboards()
        {
            List<IDashboard> dashboardList = new List<IDashboard>();

            IEnumerable<IDashboard> defaultDashboardList = Scope.GetDashboards();
            List<IDashboard> customDashboards = managementCockpitModel.GetDashboards().ToList();

            foreach (IDashboard defaultDashboard in defaultDashboardList)
            {
                IDashboard customDashboard = customDashboards.FirstOrDefault(d => d.Guid == defaultDashboard.Guid);

                // A clone is added instead of the Scope's own instance.
                dashboardList.Add(customDashboard ?? ((ICloneable)defaultDashboard).Clone() as IDashboard);

                if (customDashboard != null)
                {
                    customDashboards.Remove(customDashboard);
                }
            }

            if (Scope.AllowNewDashboard)
            {
                dashboardList.AddRange(customDashboards);
            }

            if (DashboardOrder != null)
            {
                ReOrder(dashboardList);
            }

            return dashboardList;
        }

        /// <summary>
        /// Dashboards are moved to the front in DashboardOrder's sequence, and unknown Guids are
        /// skipped; with list A,B,C and order C,X,A, C goes to index 0, X is skipped, A goes to
        /// index 1, giving C,A,B.
        /// </summary>
        private void ReOrder(List<IDashboard> dashboardList)
        {
            int count = 0;
            for (int i = 0; i < DashboardOrder.Length; i++)
            {
                IDashboard dashboard = dashboardList.FirstOrDefault(d => d.Guid == DashboardOrder[i]);
                if (dashboard != null)
                {
                    dashboardList.Remove(dashboard);
                    // count only grows on a match, so skipped Guids leave no gaps and unlisted
                    // dashboards keep their relative order after the ordered ones.
                    dashboardList.Insert(count, dashboard);
                    count++;
                }
            }
        }
    }
}
