/*
 * Connects a Gemarkung controller to its explorer, address control, tab pages and status text box,
 * and gives the hosting form entry points to refresh, save and select. The constructor binds the
 * status text to StatusLine and binds both the explorer and the address control's location
 * selector to the controller's CurrentLocation, so the selected location goes through the
 * controller. It also subscribes to the controller's events: showing Gemarkungen or addresses
 * switches the tab, and a tab change asks the controller to initialise the matching list.
 * SaveChanges runs the controller's save command and then reads ErrorMessage and
 * LastSavedGemarkungId. SetSelect reloads through OnAktualisieren before it focuses a row.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Gemarkungen.Data.Models;
using VELVORA.GEObüro.Gemarkungen.Forms;
using System;
using System.Data;
using System.Drawing;

namespace VELVORA.GEObüro.Gemarkungen.Initializer
{
    public class GBGemarkungInitializer
    {
        readonly GemarkungsExplorer gemarkungsExplorer;
        readonly GemarkungAdressenControl gemarkungAdressenControl;
        readonly IGemarkungController gemarkungController;
        readonly GemarkungsAdressenRepository gemarkungsAdressenRepository;
        readonly XtraTabControl xtraTabControl;
        readonly XtraTabPage xtraTabPage1;
        readonly XtraTabPage xtraTabPage2;
        readonly TextEdit textEditSelection;
        readonly Icon icon;

        public GBGemarkungInitializer(
            IGemarkungController gController,
            GemarkungAdressenControl gAControl,
            GemarkungsExplorer gExplorer,
            GemarkungsAdressenRepository gARepository,
            XtraTabControl xTabControl,
            XtraTabPage xtpage1,
            XtraTabPage xtpage2,
            TextEdit tESelection,
            Icon ico)
        {
            gemarkungsExplorer = gExplorer;
            gemarkungAdressenControl = gAControl;
            gemarkungController = gController;
            gemarkungsAdressenRepository = gARepository;
            xtraTabControl = xTabControl;
            xtraTabPage1 = xtpage1;
            xtraTabPage2 = xtpage2;
            textEditSelection = tESelection;
            icon = ico;

            // The explorer and the location selector are bound to the same CurrentLocation
            // property, so both follow one selected location held by the controller.
            textEditSelection.DataBindings.Add("Text", gemarkungController, "StatusLine");
            gemarkungsExplorer.DataBindings.Add("CurrentLocation", gemarkungController, "CurrentLocation", true);
            gemarkungAdressenControl.LocationSelector.DataBindings.Add("CurrentLocation", gemarkungController, "CurrentLocation", true);

            // When the controller's Showing events set SelectedTabPage, the change goes through
            // this same tab control, whose SelectedPageChanging handler calls InitGemarkungen or
            // InitAdresses.
            xtraTabControl.SelectedPageChanging += xtraTabControl_SelectedPageChanging;
            gemarkungController.AddingNew += gemarkungController_AddNew;
            gemarkungController.ShowingAdresses += gemarkungController_ShowingAdresses;
            gemarkungController.ShowingGemarkungen += gemarkungController_ShowingGemarkungen;

            gemarkungAdressenControl.InitializeBy(gemarkungController);
            gemarkungsExplorer.InitializeOn(gemarkungController);
        }

        public void OnAktualisieren()
        {
            // The current id and type are read before ReloadRepositories so the same location can
            // be found again in the reloaded table. A null value becomes -1, which keeps the
            // Select expression well formed, giving ID=-1 AND TYP=-1 instead of ID= AND TYP=.
            var foundLocationID = gemarkungController.CurrentLocationId.GetValueOrDefault(-1);
            var foundLocationType = gemarkungController.CurrentLocationType.GetValueOrDefault(-1);

            gemarkungController.ReloadRepositories();

            var foundRows = gemarkungController.DataTableGemarkung.Select($"ID={foundLocationID} AND TYP={foundLocationType}");
            // When no row matches, null is passed to FocusOnDataRow.
            var foundRow = foundRows.Length > 0 ? foundRows[0] : null;
            gemarkungsExplorer.FocusOnDataRow(foundRow);
        }

        public SelectEventArgs SaveChanges(SelectEventArgs _currentelem)
        {
            // Returns the selection the caller should show after saving: either the given one
            // unchanged or a new Gemarkung selection for the id just saved. The location type is
            // read before SaveCommand runs, so the decision uses the type that was current when
            // saving began.
            var currentElem = _currentelem;
            var currentLocationType = gemarkungController.CurrentLocationType;
            gemarkungController.SaveCommand.Execute(gemarkungController);
            // Success is judged only by an empty ErrorMessage after the command. A failure becomes
            // an ApplicationException whose German text ends with the controller's message.
            if (HasSuccessfullySaved())
            {
                if (NeedsToReassignCurrentElem(currentLocationType))
                {
                    // Example: if a Gemarkung is current and LastSavedGemarkungId is 42, this
                    // returns SelectEventArgs("Gemarkung", 42). The cast is safe because
                    // IsSavedLocationAValidGemarkung has already ruled out null.
                    currentElem = new SelectEventArgs("Gemarkung", (int)gemarkungController.LastSavedGemarkungId);
                }
            }
            else
            {
                throw new ApplicationException($"Das Speichern der Gemarkungen konnte nicht erfolgreich durchgeführt werden.\r\n" +
                    $"Die zu löschenden Gemarkungen werden aktuell z.B. an einem Auftrag, einer Dienstreise oder einer anderen Stelle verwendet.\r\n" +
                    $"Sie können nur Gemarkungen löschen, die nicht mehr verwendet werden.\r\n" +
                    $"\r\nFolgender Fehler trat auf:\r\n{gemarkungController.ErrorMessage}");
            }
            return currentElem;
        }

        private bool NeedsToReassignCurrentElem(int? currentLocationType) 
            => currentLocationType == (int)BaseGemarkungsRepository.Typen.Gemarkung 
            && IsSavedLocationAValidGemarkung();

        private bool IsSavedLocationAValidGemarkung() 
            => gemarkungController.LastSavedGemarkungId != null;

        private bool HasSuccessfullySaved() 
            => string.IsNullOrEmpty(gemarkungController.ErrorMessage);

        /// <summary>
        /// Returns false when no controller is set, without calling into it.
        /// </summary>
        public bool HasChanges() 
            => gemarkungController != null && gemarkungController.HasChanges();

        public void SetSelect(SelectEventArgs e)
        {
            // Reloads first so the id is looked up in fresh data.
            OnAktualisieren();

            // A null argument, an empty ElementId and "-1" all clear the focus with a null id. Any
            // other ElementId must be numeric, because Convert.ToInt32 throws a FormatException
            // otherwise.
            if (e != null && !string.IsNullOrEmpty(e.ElementId) && e.ElementId != "-1")
            {
                var id = Convert.ToInt32(e.ElementId);
                gemarkungsExplorer.FocusOnGemarkungId(id);
            }
            else
            {
                gemarkungsExplorer.FocusOnGemarkungId(default(int?));
            }
        }

        private void gemarkungController_ShowingGemarkungen(object sender, EventArgs e)
        {
            xtraTabControl.SelectedTabPage = xtraTabPage1;
        }

        private void gemarkungController_ShowingAdresses(object sender, EventArgs e)
        {
            xtraTabControl.SelectedTabPage = xtraTabPage2;
        }

        private void xtraTabControl_SelectedPageChanging(object sender, DevExpress.XtraTab.TabPageChangingEventArgs e)
        {
            // Runs while the page is still changing, so the controller initialises the list of the
            // page that is about to be shown.
            if (e.Page == xtraTabPage1)
            {
                gemarkungController.InitGemarkungen();
            }
            else if (e.Page == xtraTabPage2)
            {
                gemarkungController.InitAdresses();
            }
        }

        private void gemarkungController_AddNew(object sender, EventArgs e)
        {
            // The new-entry dialog gets the host's icon, and the controller's RecentlyAdded row is
            // focused only when the dialog returns OK.
            var dialog = new GemarkungNewForm(gemarkungController) { Icon = icon };
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                gemarkungsExplorer.FocusOnDataRow(gemarkungController.RecentlyAdded, true);
            }
        }
    }
}
