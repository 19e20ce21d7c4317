/*
 * Keeps a search lookup of Gemarkungen and the explorer's focused row in step in both directions.
 * Picking a value focuses that ID in the explorer. When the controller initializes its Gemarkungen
 * or its CurrentLocation changes, the box is set to the focused row's ID, or to -1 when the
 * focused row is missing or not a Gemarkung.
 */
using DevExpress.XtraEditors;
using VELVORA.GEObüro.Gemarkungen.Data;
using VELVORA.GEObüro.Gemarkungen.Forms;
using System;
using System.ComponentModel;
using System.Data;

namespace VELVORA.GEObüro.Gemarkungen.Initializer
{
    public class GemarkungsLookUpEditInitializer
    {
        private readonly IGemarkungController gemarkungController;
        private readonly IGemarkungsExplorer gemarkungsExplorer;
        private readonly SearchLookUpEdit searchLookUpEditGemarkung;

        public GemarkungsLookUpEditInitializer(SearchLookUpEdit searchLookUpEditGemarkung, IGemarkungsExplorer gemarkungsExplorer, IGemarkungController gemarkungController)
        {
            this.gemarkungController = gemarkungController;
            this.gemarkungsExplorer = gemarkungsExplorer;
            this.searchLookUpEditGemarkung = searchLookUpEditGemarkung;
            this.searchLookUpEditGemarkung.EditValueChanged += lookUpEditGemarkung_EditValueChanged;
            // Also runs on the controller's InitializeGemarkungen event, so the box is set when
            // Gemarkungen are initialized and not only on later location changes.
            gemarkungController.InitializeGemarkungen += (sender, e) => searchLookUpEditGemarkung.EditValue = GetFocusedGemarkungId();
            gemarkungController.PropertyChanged += gemarkungController_PropertyChanged;
        }

        private int GetFocusedGemarkungId()
        {
            DataRow row = gemarkungsExplorer.GetFocusedDataRow();
            if(row == null || !gemarkungController.IsGemarkung(row))
            {
                // -1 marks "no Gemarkung" whenever nothing is focused or the focused row fails
                // IsGemarkung.
                return -1;
            }
            return (int)row["ID"];
        }

        private void gemarkungController_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only CurrentLocation changes update the box; other property changes are ignored.
            if(e.PropertyName == nameof(IGemarkungController.CurrentLocation))
            {
                searchLookUpEditGemarkung.EditValue = GetFocusedGemarkungId();
            }
        }

        private void lookUpEditGemarkung_EditValueChanged(object sender, EventArgs e)
        {
            // The handler detaches itself while focusing, so an EditValue change made during
            // FocusOnGemarkungId does not call it again. The finally block reattaches it even if
            // focusing throws.
            searchLookUpEditGemarkung.EditValueChanged -= lookUpEditGemarkung_EditValueChanged;
            try
            {
                // EditValue is null when the box is cleared; otherwise it is assumed to be an int.
                if(searchLookUpEditGemarkung.EditValue != null)
                {
                    gemarkungsExplorer.FocusOnGemarkungId((int)searchLookUpEditGemarkung.EditValue);
                }
            }
            finally
            {
                searchLookUpEditGemarkung.EditValueChanged += lookUpEditGemarkung_EditValueChanged;
            }
        }
    }
}
