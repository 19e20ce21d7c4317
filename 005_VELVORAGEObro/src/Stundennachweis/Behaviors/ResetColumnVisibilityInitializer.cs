using DevExpress.XtraGrid.Columns;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Stundennachweis.Bl;
using VELVORA.GEObüro.Stundennachweis.Forms;
using System;

namespace VELVORA.GEObüro.Stundennachweis.Behaviors {
    internal class ResetColumnVisibilityInitializer {
        private readonly StundennachweisViewModel viewModel;
        private readonly StundennachweisControl stundennachweisControl;

        public ResetColumnVisibilityInitializer(StundennachweisViewModel viewModel,
                                                StundennachweisControl stundennachweisControl) {
            this.stundennachweisControl = stundennachweisControl;
            this.viewModel = viewModel;
            stundennachweisControl.HandleCreated += GBStundennachweis_HandleCreated_AutoWidthOfColumns;
        }

        /// <summary>
        /// Unsubscribes first so a recreated handle does not reset column visibility again.
        /// </summary>
        private void GBStundennachweis_HandleCreated_AutoWidthOfColumns(object sender, EventArgs e) {
            stundennachweisControl.HandleCreated -= GBStundennachweis_HandleCreated_AutoWidthOfColumns;
            AutoAdjustColumnWidth();
        }

        /// <summary>
        /// The result is never read; constructing ResetColumnsVisibility does the work. It needs
        /// the form's SettingsController, so it can only run once the control sits on a
        /// VELVORAForm.
        /// </summary>
        private void AutoAdjustColumnWidth() {
            // FindForm returns null before the control is parented, and the cast throws if the
            // form is not a VELVORAForm.
            var velvoraForm = (VELVORAForm)stundennachweisControl.FindForm();
            var resetColumnsVisibility = new ResetColumnsVisibility(viewModel, 
                stundennachweisControl, velvoraForm.SettingsController);
        }
    }
}
