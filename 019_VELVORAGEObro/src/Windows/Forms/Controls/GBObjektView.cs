/*
 * Hosts a view model of type TViewModel inside a GBObjekt control and hands the base class's
 * record operations (new, save, validate, delete, reset, reject, load, navigate, print) to the
 * matching view model commands through Command.Execute. The constructor wires the view model's
 * events, fills the control with an optional main control and creates the settings managers. The
 * overrides below dereference ViewModel, so outside design mode that constructor must have run
 * first. Data binding starts once, when the window handle is first created. The element id set by
 * SetSelect drives loading, and after a save or delete the navigator combo box is refreshed when
 * AutoUpdateNavigator is on.
 */
using DevExpress.XtraEditors;
using VELVORA.Core.BL;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Commands;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Contracts.Views;
using VELVORA.Core.Exceptions;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Forms.Settings;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Extensions;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using VELVORA.GEObüro.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public abstract partial class GBObjektView<TViewModel, TId> : GBObjekt, IDetailSettingsView, IViewModelProvider<TViewModel>
       where TViewModel : DataRowViewModel<TId>
    {
        protected readonly SettingsRestoreAndSaveManager settingsRestoreManager;
        protected abstract TViewModel CreateViewModel();
        public TViewModel ViewModel { get; private set; }

        public Control MainControl { get; private set; }

        public SettingsControlManager SettingsControlManager { get; }

        public event Action<INotifyPropertyChanged> OnInitDataBinding;
        /// <summary>
        /// In design mode nothing is wired, so ViewModel, MainControl and both managers stay null.
        /// With no view model passed, the abstract CreateViewModel supplies one, and it is called
        /// before any derived constructor body has run.
        /// </summary>
        public GBObjektView(TViewModel viewModel = null, Control mainControl = null) : base()
        {
            if (!DesignMode)
            {
                MainControl = mainControl;
                AddControl(MainControl);
                ViewModel = viewModel ?? CreateViewModel();
                ViewModel.NewCommand.Executing += NewCommand_Executing_Sync_With_FormDetail;
                HandleCreated += GBObjektView_HandleCreated_InitBinding;
                ViewModel.PropertyChanged += ViewModel_PropertyChanged_syncCurrentElementWithViewModel;
                // Before a load, pending changes are offered for saving through the parent
                // FormDetail.
                ViewModel.OnSaveChangesBeforeLoad = TryToSaveChangesByFormDetail;

                // Both managers use the same key string. The settings count as being on a tab page
                // unless the parent is a StoreSettingsForm.
                SettingsControlManager = new SettingsControlManager(this, null, "2F50EFC5-84C1-4006-AA95-7237D55471D8", () => IsControlOnTabPage());
                settingsRestoreManager = new SettingsRestoreAndSaveManager(SettingsControlManager, this, ViewModel.LoadCommand, "2F50EFC5-84C1-4006-AA95-7237D55471D8");
            }
        }

        /// <summary>
        /// Unsubscribes itself first, so a recreated handle does not bind again. Listeners of
        /// OnInitDataBinding receive the view model before InitAfterBinding runs.
        /// </summary>
        private void GBObjektView_HandleCreated_InitBinding(object sender, EventArgs e)
        {
            HandleCreated -= GBObjektView_HandleCreated_InitBinding;
            OnInitDataBinding?.Invoke(ViewModel);
            ViewModel.InitAfterBinding();
        }

        private bool IsControlOnTabPage()
        {
            return !(Parent is StoreSettingsForm);
        }

        private void TryToSaveChangesByFormDetail(CancelEventArgs e)
        {
            // A load that is already cancelled is left as it is, and FormDetail is not asked.
            if (e.Cancel)
            {
                return;
            }
            FormDetail.TryToSaveChangesByFormDetail(ParentForm, e);
        }

        protected void AddControl(Control control)
        {
            if (control != null)
            {
                control.Dock = DockStyle.Fill;
                Controls.Add(control);
            }
        }

        /// <summary>
        /// Outside a FormDetail the new command proceeds. Inside one, the form's ID is set to "-1"
        /// and the view model's command execution is cancelled.
        /// </summary>
        private void NewCommand_Executing_Sync_With_FormDetail(object sender, System.ComponentModel.CancelEventArgs e)
        {
            FormDetail form = FindForm() as FormDetail;
            if (form == null)
            {
                return;
            }
            if (form != null)
            {
                form.ID = "-1";
            }
            if (form.ID == "-1")
            {
                e.Cancel = true;
            }
        }

        protected override void Addnew()
        {
            ViewModel.NewCommand.Execute();
        }

        public override bool HasChanges() => ViewModel.HasChanges;

        public override bool HasErrors() => ViewModel.HasErrors;

        /// <summary>
        /// Returns true when checking failed. It starts from the base result, and any exception
        /// from validation turns it true. A CancelException with an empty message cancels silently,
        /// while other exceptions show their message.
        /// </summary>
        public override bool CheckAll()
        {
            bool cancelled = base.CheckAll();
            try
            {
                Command.Execute(ViewModel.ValidateCommand);
            }
            catch (CancelException cex)
            {
                if (!string.IsNullOrEmpty(cex.Message))
                {
                    ErrorMessage(cex.Message);
                }

                cancelled = true;
            }
            catch (Exception ex)
            {
                ErrorMessage(ex.Message);
                cancelled = true;
            }
            return cancelled;
        }

        public override void SaveChanges()
        {
            Command.Execute(ViewModel.SaveCommand);
            // The navigator is refreshed with the view model's current id and is not reset.
            if (AutoUpdateNavigator)
            {
                UpdateNavigator(ViewModel.CurrentId, false);
            }
        }

        protected override void rejectChanges()
        {
            Command.Execute(ViewModel.RejectChangesCommand);
        }

        public override void Reset()
        {
            base.Reset();
            Command.Execute(ViewModel.ResetCommand);
        }

        public override void SetSelect(SelectEventArgs e)
        {
            _currentelem = e;
            Requery();
        }

        /// <summary>
        /// Returns -1 when no element is selected or its ElementId is null or empty. "42" yields
        /// 42. A non-numeric id makes int.Parse throw a FormatException.
        /// </summary>
        protected int GetCurrentId()
        {
            int id = -1;
            if (!string.IsNullOrEmpty(_currentelem?.ElementId))
            {
                id = int.Parse(_currentelem.ElementId);
            }
            return id;
        }

        protected override void Requery()
        {
            var id = GetCurrentId();
            Command.Execute(ViewModel.LoadCommand, id);
        }

        protected override bool Delete()
        {
            bool deleted = Command.Execute(ViewModel.DeleteCommand);
            if (deleted && AutoUpdateNavigator)
            {
                UpdateNavigator(ViewModel.CurrentId, true);
            }
            return deleted;
        }

        /// <summary>
        /// The base handling runs first, then the view model moves to the previous record when
        /// rückwärts is true, or else to the next.
        /// </summary>
        protected override void OnPrevNext(bool rückwärts)
        {
            base.OnPrevNext(rückwärts);
            if (rückwärts)
            {
                Command.Execute(ViewModel.PrevNavigationCommand);
            }
            else
            {
                Command.Execute(ViewModel.NextNavigationCommand);
            }
        }

        /// <summary>
        /// The view model's preview or print command is tried first, with GetPrintValues as its
        /// parameter. Only when it returns false does the base printing run.
        /// </summary>
        protected override void DoPrint(bool voransicht)
        {
            bool ExecutePrintCommand(bool b)
            {
                object printValues = GetPrintValues();
                if (b)
                {
                    return Command.Execute(ViewModel.PreviewCommand, printValues);
                }
                else
                {
                    return Command.Execute(ViewModel.PrintCommand, printValues);
                }
            }

            bool success = ExecutePrintCommand(voransicht);
            if (!success)
            {
                base.DoPrint(voransicht);
            }
        }

        /// <summary>
        /// Returns null by default. Derived views override it to pass values to the print commands.
        /// </summary>
        protected virtual object GetPrintValues()
        {
            return null;
        }

        protected bool AutoUpdateNavigator { get; set; }

        /// <summary>
        /// Needs a Navigator and a non-null id; for a value-type TId the null check always passes.
        /// The cast throws InvalidCastException if Navigator is not a GEObüroComboBox.
        /// </summary>
        private void UpdateNavigator(TId id, bool reset)
        {
            bool CanUpdateNavigator(TId o)
            {
                return Navigator != null && o != null;
            }

            if (CanUpdateNavigator(id))
            {
                ((GEObüroComboBox)Navigator).Requery();
                // After a delete the navigator is reset. After a save it is reloaded at the id
                // when its string form parses as an int, so id 7 gives ReloadNavigator(7), while a
                // non-numeric id gets only the requery.
                if (reset)
                {
                    ResetNavigator();
                }
                else if (int.TryParse(id.ToString(), out int intId))
                {
                    ReloadNavigator(intId);
                }
            }
        }
    }
}
