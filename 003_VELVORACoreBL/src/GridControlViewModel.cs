/*
 * Exposes a data source for a grid view together with OK and Cancel commands. Each command runs a
 * private handler that calls the matching optional constructor callback, so a callback left null
 * makes that command do nothing.
 */
using System;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Commands;
using VELVORA.Core.Contracts.Views;

namespace VELVORA.Core.BL
{
    public class GridControlViewModel : IGridControlViewModel
    {
        private readonly Action okAction;
        private readonly Action cancelAction;

        public IDefaultCommand OkCommand { get; }
        public IDefaultCommand CancelCommand { get; }
        public object DataSource { get; }

        public GridControlViewModel(object dataSource, Action okAction = null, Action cancelAction = null)
        {
            this.cancelAction = cancelAction;
            this.okAction = okAction;
            DataSource = dataSource;
            // The handlers ignore the command parameter and read the callback fields only when
            // they are invoked.
            OkCommand = new DefaultCommand(OkWasPerformed);
            CancelCommand = new DefaultCommand(CancelWasPerformed);
        }

        private void OkWasPerformed(object o)
        {
            okAction?.Invoke();
        }

        private void CancelWasPerformed(object o)
        {
            cancelAction?.Invoke();
        }
    }
}
