/*
 * Builds the turnover view of an address in code: a grid with its view, a header with two mutually
 * exclusive choices and a Details switch, and a bar named "Ansichten". The control reads no data
 * and handles no events; the owner binds the grid, reacts to the choices and fills the bar through
 * the public properties.
 */
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.XtraGrid;

namespace VELVORA.GEObüro.Adresse.Umsätze.Forms
{
    /// <summary>
    /// The turnover of an address: whether it counts as client or as cost bearer, whether the
    /// orders and invoices are shown, the grid and the bar of saved views.
    /// </summary>
    public class UmsätzeControl : XtraUserControl, IGridControlProvider
    {
        private readonly BarManager barManager;

        public UmsätzeControl()
        {
            Name = "UmsätzeControl";
            GridView = new GridView { Name = "gridView" };
            GridControl = new GridControl { Name = "gridControl", Dock = DockStyle.Fill };
            GridControl.MainView = GridView;
            AutoGridColumnInitializer = new AutoGridColumnInitializer { GridControl = GridControl };
            // The grid is added before the header panel because WinForms docks the last-added
            // control first, so the Top panel takes its height and the Fill grid gets what
            // remains.
            Controls.Add(GridControl);
            RadioButtonAuftraggeber = new CheckEdit { Name = "radioButtonAuftraggeber", Text = "Auftraggeber" };
            // Both CheckEdits share RadioGroupIndex 1, so DevExpress lets only one of them be
            // checked at a time; the Details box has no group and toggles on its own.
            RadioButtonAuftraggeber.Properties.RadioGroupIndex = 1;
            RadioButtonKostenträger = new CheckEdit { Name = "radioButtonKostenträger", Text = "Kostenträger" };
            RadioButtonKostenträger.Properties.RadioGroupIndex = 1;
            CheckBoxDetails = new CheckEdit { Name = "checkBoxDetails", Text = "Details" };
            var kopf = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, WrapContents = true };
            kopf.Controls.Add(RadioButtonAuftraggeber);
            kopf.Controls.Add(RadioButtonKostenträger);
            kopf.Controls.Add(CheckBoxDetails);
            Controls.Add(kopf);
            barManager = new BarManager { Form = this };
            Bar = new Bar(barManager, "Ansichten") { DockStyle = BarDockStyle.Top };
            barManager.EndUpdate();
        }

        public Bar Bar { get; }

        public GridControl GridControl { get; }

        public GridView GridView { get; }

        public AutoGridColumnInitializer AutoGridColumnInitializer { get; }

        /// <summary>
        /// Read through the initializer on each access rather than stored, so it is whatever
        /// manager the initializer holds at that moment.
        /// </summary>
        public AutoGridColumnManager AutoGridColumnManager => AutoGridColumnInitializer.AutoGridColumnManager;

        public CheckEdit RadioButtonAuftraggeber { get; }

        public CheckEdit RadioButtonKostenträger { get; }

        public CheckEdit CheckBoxDetails { get; }
    }
}
