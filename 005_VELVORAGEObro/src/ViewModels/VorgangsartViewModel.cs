/*
 * View model for the Vorgangsart grid that exposes three row commands: opening the calendar dialog
 * for a row, picking a program file for it, and clearing that program path. Each command receives
 * the grid row as its parameter. Each accepts only a DataRow or DataRowView and wraps the resolved
 * DataRow in a VorgangsartItem before acting. Replacing a command property raises a change
 * notification carrying both the old and the new value.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;
using System;
using System.Data;

namespace VELVORA.GEObüro.ViewModels
{
    public class VorgangsartViewModel : GridViewModel
    {
        private DefaultCommand showKalenderCommand;
        public DefaultCommand ShowKalenderCommand
        {
            get { return showKalenderCommand; }
            set
            {
                // Assigning the same instance again returns early, so no notification is raised;
                // the other two command properties use the same guard.
                if (Equals(showKalenderCommand, value))
                    return;

                var oldValue = ShowKalenderCommand;
                showKalenderCommand = value;
                OnPropertyChanged(nameof(ShowKalenderCommand), oldValue, ShowKalenderCommand);
            }
        }

        private DefaultCommand chooseProgrammpfadCommand;
        public DefaultCommand ChooseProgrammpfadCommand
        {
            get { return chooseProgrammpfadCommand; }
            set
            {
                if (Equals(chooseProgrammpfadCommand, value))
                    return;

                var oldValue = ChooseProgrammpfadCommand;
                chooseProgrammpfadCommand = value;
                OnPropertyChanged(nameof(ChooseProgrammpfadCommand), oldValue, ChooseProgrammpfadCommand);
            }
        }

        private DefaultCommand clearProgrammpfadCommand;
        public DefaultCommand ClearProgrammpfadCommand
        {
            get { return clearProgrammpfadCommand; }
            set
            {
                if (Equals(clearProgrammpfadCommand, value))
                    return;

                var oldValue = ClearProgrammpfadCommand;
                clearProgrammpfadCommand = value;
                OnPropertyChanged(nameof(ClearProgrammpfadCommand), oldValue, ClearProgrammpfadCommand);
            }
        }

        public VorgangsartViewModel([KeyFilter(ViewTypes.Vorgangsart)] IDefaultController controller,
            Lazy<IUserCommunicator> userCommunicator, IKalenderDialogService kalenderService,
            IMergeService mergeService, [KeyFilter(Zugriffsrechte.Vorgangsart)] IGBZugriffsrecht zugriffsrecht,  IWaitController waitController) 
            : base(controller, mergeService, userCommunicator, zugriffsrecht, waitController, null)
        {
            ShowKalenderCommand = new DefaultCommand(o =>
            {
                var vorgangsartItem = new VorgangsartItem(GetDataRow(o));
                kalenderService.Show(vorgangsartItem);
            }, o => IsDataRow(o));

            ChooseProgrammpfadCommand = new DefaultCommand(o =>
            {
                var vorgangsartItem = new VorgangsartItem(GetDataRow(o));
                // The current path seeds the dialog and only .exe files are offered. A null or
                // empty answer leaves the stored path as it was.
                var pfad = userCommunicator.Value.AskForOpenFile(vorgangsartItem.Programmpfad, "Programme (*.exe)|*.exe", "Programm auswählen", "*.exe|*.exe", null);
                if (!String.IsNullOrEmpty(pfad))
                    vorgangsartItem.Programmpfad = pfad;
            }, o => IsDataRow(o));

            ClearProgrammpfadCommand = new DefaultCommand(o =>
            {
                var vorgangsartItem = new VorgangsartItem(GetDataRow(o));
                vorgangsartItem.Programmpfad = null;
            }, o => IsDataRow(o));
        }

        private bool IsDataRow(object o)
        {
            return o is DataRow || o is DataRowView;
        }

        /// <summary>
        /// Returns null for anything that is neither a DataRow nor a DataRowView. IsDataRow, the
        /// second delegate of every command, accepts exactly these two types.
        /// </summary>
        private DataRow GetDataRow(object o)
        {
            var row = o as DataRow;
            if (row == null)
            {
                var view = o as DataRowView;
                if (view != null)
                    row = view.Row;
            }

            return row;
        }
    }
}
