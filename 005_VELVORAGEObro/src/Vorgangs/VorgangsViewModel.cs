/*
 * Exposes the Vorgang list's commands, routed to a VorgangsController, on top of
 * MultiObjektViewModel, plus a flag telling the view whether the loaded table was cut off by a
 * load limit. Each settable command property raises OnPropertyChanged with its old and new value
 * only when the value changes. Changing CurrentId resets the controller's table load limit, and
 * every Load re-reads whether that limit is active, so the flag follows each reload.
 */
using System;
using System.Data;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.Vorgangs
{
	public class VorgangsViewModel : MultiObjektViewModel
    {
        private readonly VorgangsController controller;


        private DefaultCommand switchToNextStatusCommand;
        public DefaultCommand SwitchToNextStatusCommand
        {
            get
            {
                return switchToNextStatusCommand;
            }
            set
            {
                // Equals returns true for the same reference or two nulls, so replacing a command
                // with itself raises no notification.
                if (Equals(switchToNextStatusCommand, value))
                {
                    return;
                }

                var before = SwitchToNextStatusCommand;
                switchToNextStatusCommand = value;
                var after = SwitchToNextStatusCommand;
                OnPropertyChanged("SwitchToNextStatusCommand", before, after);
            }
        }

        private DefaultCommand addDocumentCommand;
        public DefaultCommand AddDocumentCommand
        {
            get
            {
                return addDocumentCommand;
            }
            set
            {
                if (Equals(addDocumentCommand, value))
                {
                    return;
                }

                var before = AddDocumentCommand;
                addDocumentCommand = value;
                var after = AddDocumentCommand;
                OnPropertyChanged("AddDocumentCommand", before, after);
            }
        }

        private DefaultCommand addOrOpenDocumentCommand;
        public DefaultCommand AddOrOpenDocumentCommand
        {
            get
            {
                return addOrOpenDocumentCommand;
            }
            set
            {
                if (Equals(addOrOpenDocumentCommand, value))
                {
                    return;
                }

                var before = AddOrOpenDocumentCommand;
                addOrOpenDocumentCommand = value;
                var after = AddOrOpenDocumentCommand;
                OnPropertyChanged("AddOrOpenDocumentCommand", before, after);
            }
        }

        private DefaultCommand editVorgangCommand;
        public DefaultCommand EditVorgangCommand
        {
            get { return editVorgangCommand; }
            set
            {
                if (Equals(editVorgangCommand, value))
                {
                    return;
                }

                var before = EditVorgangCommand;
                editVorgangCommand = value;
                var after = EditVorgangCommand;
                OnPropertyChanged("EditVorgangCommand", before, after);
            }
        }

        private DefaultCommand setDefaultEditTimeCommand;

        public DefaultCommand SetDefaultEditTimeCommand
        {
            get
            {
                return setDefaultEditTimeCommand;
            }
            set
            {
                if (Equals(setDefaultEditTimeCommand, value))
                {
                    return;
                }

                var before = SetDefaultEditTimeCommand;
                setDefaultEditTimeCommand = value;
                var after = SetDefaultEditTimeCommand;
                OnPropertyChanged("SetDefaultEditTimeCommand", before, after);
            }
        }

        /// <summary>
        /// These two are get-only and assigned once in the constructor, so they never raise change
        /// notifications.
        /// </summary>
        public DefaultCommand FilterForDruckDokumenteCommand { get; }
        public DefaultCommand SucheMoreVorgängeCommand { get; }

        private bool tableLoadLimitActive;
        public bool IsTableLoadLimitActive
        {
            get { return tableLoadLimitActive; }
            private set
            {
                // Only real changes raise a notification, so repeated loads in the same limit
                // state stay silent.
                if (tableLoadLimitActive == value) return;

                bool before = IsTableLoadLimitActive;
                tableLoadLimitActive = value;
                bool after = IsTableLoadLimitActive;
                OnPropertyChanged(nameof(IsTableLoadLimitActive), before, after);
            }
        }
        public VorgangsViewModel(VorgangsController controller,Lazy<IUserCommunicator> userCommunicator, IGBZugriffsrecht zugriffsrecht, string fkColumnName)
            : base(controller,userCommunicator, zugriffsrecht, fkColumnName)
        {
            // This and the next two commands are executable only for a non-null argument.
            SwitchToNextStatusCommand = new DefaultCommand(controller.SwitchToNextStatusFor, o => o != null);
            AddDocumentCommand = new DefaultCommand(AddDocument, o => o != null);
            AddOrOpenDocumentCommand = new DefaultCommand(controller.AddOrOpenDocument, o => o!= null);
            // Both execute and can-execute are delegated to the controller.
            EditVorgangCommand = new DefaultCommand(controller.EditVorgang, controller.CanEditVorgang);
            // The parameter is unboxed to bool, so executing with null or a non-bool value throws.
            FilterForDruckDokumenteCommand = new DefaultCommand(o => controller.FilterForDruckDokumente((bool)o), o => controller.CanFilterForDruckDokumente());
            // No can-execute delegate is given here.
            SucheMoreVorgängeCommand = new DefaultCommand(o => OpenVorgangssuche(o));
            // Executable only once a DataSource is set.
            SetDefaultEditTimeCommand = new DefaultCommand(_ => controller.SetDefaultForEditValue(), _ => DataSource != null);

            // The field is assigned after the command setters have run. Those setters call the
            // OnPropertyChanged override, which reads the field only for CurrentId. The lambdas
            // above capture the constructor parameter rather than the field.
            this.controller = controller;
        }

        private void OpenVorgangssuche(object o)
        {
            // Any argument that is not an object array reaches the controller as null.
            controller.OpenVorgangssuche(o as object[]);
        }

        private void AddDocument(object o)
        {
            // The argument is bound at run time: it must expose DataRow and FilePaths members, or
            // a runtime binder error is thrown, and the casts fail if those members hold other
            // types.
            dynamic dynamicParameter = o;
            var dataRow = (DataRow)dynamicParameter.DataRow;
            var savedFiles = (string[])dynamicParameter.FilePaths;
            controller.AddDocument(dataRow, savedFiles);
        }

        protected override void OnPropertyChanged(string propertyName, object before, object after)
        {
            // Base notification runs first, so listeners see the new CurrentId before the load
            // limit is reset.
            base.OnPropertyChanged(propertyName, before, after);

            if (propertyName == nameof(CurrentId))
            {
                controller.ResetTableLoadLimit();
            }
        }

        protected override void Load(int[] o)
        {
            // The flag is refreshed after the base load, so it reflects the table that was just
            // loaded.
            base.Load(o);
            SetIsTableLoadLimitActive();
        }

        private void SetIsTableLoadLimitActive()
        {
            IsTableLoadLimitActive = controller.IsTableLoadLimitActive();
        }
    }
}
