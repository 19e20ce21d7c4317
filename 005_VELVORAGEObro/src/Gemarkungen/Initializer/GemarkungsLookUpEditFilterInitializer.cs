/*
 * Links four lookup edits for the location levels to one GemarkungLocation. Each edit takes its
 * list from its own GemarkungLocationFilter over the controller's DataTableGemarkung, and its
 * EditValue is bound two-way to the matching Id property of the location object. The filter
 * generators for Gemeinde, Kreis and Bezirk receive the location object and the column names; the
 * one for Land receives neither. Leaving any of the four edits resets all four filters. The
 * constructor creates the filters before assigning data sources, because the data sources are read
 * from the filters.
 */
using DevExpress.XtraEditors;
using VELVORA.GEObüro.Gemarkungen.Data;
using System;

namespace VELVORA.GEObüro.Gemarkungen.Initializer
{
    /// <summary>
    /// Initializes a set of filtered lookupedits
    /// </summary>

    public class GemarkungsLookUpEditFilterInitializer
    {
        private readonly LookUpEdit lookUpEditLand;
        private readonly LookUpEdit lookUpEditBezirk;
        private readonly LookUpEdit lookUpEditKreis;
        private readonly LookUpEdit lookUpEditGemeinde;
        /// <summary>
        /// These are not readonly because they are assigned in CreateDataFilter rather than in the
        /// constructor body.
        /// </summary>
        private GemarkungLocationFilter dataFilterGemeinde;
        private GemarkungLocationFilter dataFilterKreis;
        private GemarkungLocationFilter dataFilterBezirk;
        private GemarkungLocationFilter dataFilterLand;

        public GemarkungsLookUpEditFilterInitializer(GemarkungLocation gemarkungLocation, IGemarkungController controller, LookUpEdit lueLand, LookUpEdit lueBezirk, LookUpEdit lueKreis, LookUpEdit lueGemeinde)
        {
            lookUpEditLand = lueLand;
            lookUpEditBezirk = lueBezirk;
            lookUpEditKreis = lueKreis;
            lookUpEditGemeinde = lueGemeinde;
            // The filters must exist before SetLookUpEditDataSources reads their DataSource
            // properties; otherwise that read would hit null fields.
            CreateDataFilter(controller, gemarkungLocation);
            SetLookUpEditDataSources();
            AddEditValueDataBindings(gemarkungLocation);
            AddLeaveEvent();
        }

        private void AddLeaveEvent()
        {
            // One shared handler serves all four edits, so the sender is never examined.
            lookUpEditLand.Leave += lookUpEdit_Leave;
            lookUpEditBezirk.Leave += lookUpEdit_Leave;
            lookUpEditKreis.Leave += lookUpEdit_Leave;
            lookUpEditGemeinde.Leave += lookUpEdit_Leave;
        }

        private void CreateDataFilter(IGemarkungController controller, GemarkungLocation gemarkungLocation)
        {
            dataFilterGemeinde = new GemarkungLocationFilter(controller.DataTableGemarkung, new GemeindeFilterGenerator(gemarkungLocation, controller.ColumnNames));
            dataFilterKreis = new GemarkungLocationFilter(controller.DataTableGemarkung, new KreisFilterGenerator(gemarkungLocation, controller.ColumnNames));
            dataFilterBezirk = new GemarkungLocationFilter(controller.DataTableGemarkung, new BezirkFilterGenerator(gemarkungLocation, controller.ColumnNames));
            // LandFilterGenerator is built without the location object or the column names.
            dataFilterLand = new GemarkungLocationFilter(controller.DataTableGemarkung, new LandFilterGenerator());
        }

        private void SetLookUpEditDataSources()
        {
            lookUpEditLand.Properties.DataSource = dataFilterLand.DataSource;
            lookUpEditBezirk.Properties.DataSource = dataFilterBezirk.DataSource;
            lookUpEditKreis.Properties.DataSource = dataFilterKreis.DataSource;
            lookUpEditGemeinde.Properties.DataSource = dataFilterGemeinde.DataSource;
        }

        private void AddEditValueDataBindings(GemarkungLocation gemarkungLocation)
        {
            // With OnPropertyChanged, the Id properties are written as soon as an EditValue
            // changes, not only when the edit is validated. Formatting is enabled for the
            // conversion between EditValue and the property.
            lookUpEditLand.DataBindings.Add("EditValue", gemarkungLocation, "LandId", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            lookUpEditBezirk.DataBindings.Add("EditValue", gemarkungLocation, "BezirkId", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            lookUpEditKreis.DataBindings.Add("EditValue", gemarkungLocation, "KreisId", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            lookUpEditGemeinde.DataBindings.Add("EditValue", gemarkungLocation, "GemeindeId", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
        }

        private void lookUpEdit_Leave(object sender, EventArgs e)
        {
            // All four filters are reset whichever edit was left, in order from Land down to
            // Gemeinde.
            dataFilterLand.Reset();
            dataFilterBezirk.Reset();
            dataFilterKreis.Reset();
            dataFilterGemeinde.Reset();
        }
    }
}
