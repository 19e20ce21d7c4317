/*
 * An abstract base for views over several objects keyed by int[]. It hands grid setup, data
 * binding, report output, read-only state and column visibility to a
 * ZusammenfassungsGridControlViewManager. The main control must provide the grid. On first use,
 * the grid is initialised before ReadOnly is set from the user's rights. Every later ReadOnly
 * change is pushed to the grid.
 */
using VELVORA.Core.Commands;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Reports;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public abstract class MultiObjektView<TViewModel> : GBObjektView<TViewModel, int[]>
            where TViewModel : MultiObjektViewModel
    {
        protected ZusammenfassungsGridControlViewManager gridControlViewManager;

        public MultiObjektView(TViewModel viewModel, Control mainControl, string guid, VELVORA.Core.Contracts.IPolicy policy = null) : base(viewModel, mainControl)
        {
            // The cast throws if the main control does not implement IGridControlProvider.
            var gridProvider = (IGridControlProvider)MainControl;
            this.gridControlViewManager = new ZusammenfassungsGridControlViewManager(guid, gridProvider, ViewModel, SettingsControlManager, settingsRestoreManager, policy);
            this.ReadOnlyChanged += (_, __) => this.setReadOnly();
        }

        public override void InitializeForFirstUsage() // Wird im Formload aufgerufen
        {
            base.InitializeForFirstUsage();
            this.onFormLoad_InitGridControl();
            this.onFormLoad_SetReadonlyByRecht();
        }

        private void onFormLoad_InitGridControl()
        {
            this.gridControlViewManager?.Init(MainControl);
        }

        private void onFormLoad_SetReadonlyByRecht()
        {
            this.ReadOnly = this.isForceReadOnly();
        }

        /// <summary>
        /// With no save right the result is always true. With the right it is ForceReadOnly when
        /// that is set, otherwise false. For example, HasSpeichernRecht true and ForceReadOnly null
        /// gives false.
        /// </summary>
        private bool isForceReadOnly()
        {
            if (ViewModel.HasSpeichernRecht)
            {
                if (ForceReadOnly.HasValue)
                {
                    return ForceReadOnly.Value;
                }
                return false;
            }
            return true;
        }

        protected override void InitDataBinding(System.ComponentModel.INotifyPropertyChanged notify)
        {
            base.InitDataBinding(notify);
            this.gridControlViewManager?.InitDataBinding(notify, ViewModel, ViewModel);
        }
        public override bool WriteReport(ReportWriter rp)
        {
            // With no manager, writing the report counts as successful.
            return this.gridControlViewManager?.WriteReport(rp) ?? true;
        }

        private void setReadOnly()
        {
            // OR-ing with the rights check keeps the grid read-only even if ReadOnly is cleared
            // while the rights still forbid saving.
            this.gridControlViewManager?.SetReadOnly(this.ReadOnly || this.isForceReadOnly());
        }

        protected override void rejectChanges()
        {
            Command.Execute(ViewModel.RejectChangesCommand, null);
        }

        protected void RegisterEventForShowOrHideAbschnittColumn(GridControlSettingsController gridControlSettingsController)
        {
            // Restoring saved grid settings can change column visibility, so the Abschnitt rule is
            // reapplied after each restore.
            gridControlSettingsController.RestoredSettings += (_) =>
            {
                this.ShowOrHideAbschnittColumn();
            };
        }
        protected void ShowOrHideAbschnittColumn()
        {
            // The Abschnitt column is shown only when the selection is defined by a where clause.
            gridControlViewManager.ShowColumn("Abschnitt", ViewModel.SelectionMode == VELVORA.Core.Contracts.Data.SelectionType.WhereClause);
        }
    }
}
