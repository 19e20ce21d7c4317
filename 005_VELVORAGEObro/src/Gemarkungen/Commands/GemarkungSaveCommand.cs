using System;
using System.Windows.Input;

namespace VELVORA.GEObüro.Gemarkungen.Commands
{
    /// <summary>
    /// Saves the controller it is given.
    /// </summary>
    public class GemarkungSaveCommand : ICommand
    {
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Refuses any parameter that is not a controller, null included.
        /// </summary>
        public bool CanExecute(object parameter) => parameter is IGemarkungController;

        /// <summary>
        /// Expects what CanExecute accepted; any other parameter fails on the cast or the call.
        /// </summary>
        public void Execute(object parameter)
        {
            ((IGemarkungController)parameter).Save();
        }
    }
}
