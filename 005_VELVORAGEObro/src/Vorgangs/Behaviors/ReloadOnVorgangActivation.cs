/*
 * Reloads a Vorgang view when its form is activated, but only if data was saved after the view
 * last loaded. The view model's LoadCommand.Executed event records each load time. The control's
 * Load event hooks the hosting form's Activated event. Each activation then runs a chain of checks
 * in order: the data is stale, the control is visible, and the view model has no pending changes.
 * Only then is LoadCommand executed with the current id, and that execution in turn refreshes the
 * load time.
 */
namespace VELVORA.GEObüro.Vorgangs.Behaviors
{
    using System;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using VELVORA.Core.BL;
    using VELVORA.Core.Commands;
    using VELVORA.GEObüro.Windows.Forms.Controls;

    public class ReloadOnVorgangActivation
    {
        private readonly XtraUserControl control;
        private readonly VorgangsViewModel viewModel;
        /// <summary>
        /// Stays null until LoadCommand has executed once; while it is null, the staleness check
        /// returns false and no reload happens.
        /// </summary>
        private DateTime? LastLoaded;

        public ReloadOnVorgangActivation(XtraUserControl control, VorgangsViewModel viewModel)
        {
            this.viewModel = viewModel;
            this.control = control;
            this.control.Load += this.Control_Load;
            this.viewModel.LoadCommand.Executed += this.LoadCommand_Executed;
        }

        private void LoadCommand_Executed(object sender, EventArgs e)
        {
            this.LastLoaded = DateTime.Now;
        }

        private void Control_Load(object sender, EventArgs e)
        {
            // Removing the handler before adding it keeps a single subscription per form, even if
            // Load fires more than once.
            Form form = ((UserControl)sender).FindForm();
            form.Activated -= this.Form_Activated;
            form.Activated += this.Form_Activated;
        }

        private void Form_Activated(object sender, EventArgs e)
        {
            this.ReloadData();
        }

        private void ReloadData()
        {
            if (!this.AreVorgangsdatenVeraltet())
            {
                return;
            }

            if (!this.IsVorgangsControlActive())
            {
                return;
            }

            if (this.HasUserChangesInsideVorgangsdaten())
            {
                return;
            }

            this.ReloadDataIntoGrid();
        }

        private bool ReloadDataIntoGrid()
        {
            return Command.Execute(this.viewModel.LoadCommand, this.viewModel.CurrentId);
        }

        private bool HasUserChangesInsideVorgangsdaten()
        {
            return this.viewModel.HasChanges;
        }

        private bool IsVorgangsControlActive()
        {
            return this.control.Visible;
        }

        private bool AreVorgangsdatenVeraltet()
        {
            // The save time is read from Vorgang, not from this view. For example, saved at 10:05
            // and loaded at 10:00 counts as stale. Equal times, or either time missing, do not.
            DateTime? lastSaved = Vorgang.LastSavedDateTime;
            DateTime? lastLoaded = this.LastLoaded;
            if (!lastSaved.HasValue || !lastLoaded.HasValue)
            {
                return false;
            }

            return lastSaved.Value > lastLoaded.Value;
        }
    }
}
