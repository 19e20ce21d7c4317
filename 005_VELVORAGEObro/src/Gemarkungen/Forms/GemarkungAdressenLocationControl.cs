/*
 * Offers five lookups, one per level from Land to Gemarkung, as label and editor pairs in a
 * two-column table, and keeps the chosen row in CurrentLocation. Until InitializeBy builds the
 * location initializer on the controller, a row set on CurrentLocation is only stored. From then
 * on, a choice in the lookups sets CurrentLocation, and setting CurrentLocation sets the
 * initializer's selected row. CurrentLocationChanged fires whenever the row changes by reference.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VELVORA.GEObüro.Gemarkungen.Data.Models;
using VELVORA.GEObüro.Gemarkungen.Initializer;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Gemarkungen.Forms
{
    /// <summary>
    /// Chooses the land registry place whose addresses are shown: one lookup per level, from Land to
    /// Gemarkung. CurrentLocation is the row of the lowest level chosen.
    /// </summary>
    public class GemarkungAdressenLocationControl : XtraUserControl
    {
        public event EventHandler CurrentLocationChanged;

        /// <summary>
        /// Field initializers run before the constructor body, so all five lookups exist when the
        /// constructor lays them out.
        /// </summary>
        private readonly LookUpEdit lookUpEditLand = CreateLookUpEdit(BaseGemarkungsRepository.Typen.Land);
        private readonly LookUpEdit lookUpEditBezirk = CreateLookUpEdit(BaseGemarkungsRepository.Typen.Bezirk);
        private readonly LookUpEdit lookUpEditKreis = CreateLookUpEdit(BaseGemarkungsRepository.Typen.Kreis);
        private readonly LookUpEdit lookUpEditGemeinde = CreateLookUpEdit(BaseGemarkungsRepository.Typen.Gemeinde);
        private readonly LookUpEdit lookUpEditGemarkung = CreateLookUpEdit(BaseGemarkungsRepository.Typen.Gemarkung);
        /// <summary>
        /// Null until InitializeBy runs; the CurrentLocation setter checks this before passing a
        /// row on.
        /// </summary>
        private GemarkungsAdressenLocationInitializer locationInitializer;
        private DataRow currentLocation;

        public GemarkungAdressenLocationControl()
        {
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
            // The panel fills its two columns left to right, so each label lands directly beside
            // its lookup.
            AddRow(layout, ml.ml_string(12711, "Land"), lookUpEditLand);
            AddRow(layout, ml.ml_string(12712, "Bezirk"), lookUpEditBezirk);
            AddRow(layout, ml.ml_string(12713, "Kreis"), lookUpEditKreis);
            AddRow(layout, ml.ml_string(1121, "Gemeinde"), lookUpEditGemeinde);
            AddRow(layout, ml.ml_string(1120, "Gemarkung"), lookUpEditGemarkung);
            Controls.Add(layout);
            // The control is docked at the top of its parent, so this height is the space the five
            // rows get.
            Height = 140;
        }

        /// <summary>
        /// The row of the lowest level chosen; setting it chooses that row's levels in the lookups.
        /// </summary>
        public DataRow CurrentLocation
        {
            get => currentLocation;
            set
            {
                // If setting the initializer's row raises GemarkungLocationChanged, the handler
                // sets the same row back, and this check ends that round trip without a second
                // event.
                if (ReferenceEquals(currentLocation, value))
                    return;
                currentLocation = value;
                if (locationInitializer != null)
                    locationInitializer.GemarkungLocation.SelectedDataRow = value;
                CurrentLocationChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Connects the lookups to the controller's land registry table.
        /// </summary>
        public void InitializeBy(IGemarkungController controller)
        {
            locationInitializer = new GemarkungsAdressenLocationInitializer(controller, lookUpEditLand, lookUpEditBezirk, lookUpEditKreis, lookUpEditGemeinde, lookUpEditGemarkung);
            // A row set before initialization is passed on here. This happens before the handler
            // is attached, so the push does not come back as a change.
            locationInitializer.GemarkungLocation.SelectedDataRow = currentLocation;
            locationInitializer.GemarkungLocationChanged += (_, __) => CurrentLocation = locationInitializer.GemarkungLocation.SelectedDataRow;
        }

        private static LookUpEdit CreateLookUpEdit(BaseGemarkungsRepository.Typen typ)
        {
            // Each lookup keeps the "ID" of the chosen row as its value, shows its "Name", and
            // carries its level in Tag.
            var edit = new LookUpEdit { Dock = DockStyle.Fill, Tag = typ };
            edit.Properties.ValueMember = "ID";
            edit.Properties.DisplayMember = "Name";
            return edit;
        }

        private static void AddRow(TableLayoutPanel layout, string text, Control edit)
        {
            layout.Controls.Add(new LabelControl { Text = text });
            layout.Controls.Add(edit);
        }
    }
}
