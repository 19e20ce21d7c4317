using System;
using System.Windows.Input;
using VELVORA.GEObüro.Gemarkungen.Data;

namespace VELVORA.GEObüro.Gemarkungen.Commands
{
    /// <summary>
    /// Adds the Gemarkung it is given (with the levels it names) to the controller's table.
    /// </summary>
    public class GemarkungAddCommand : ICommand
    {
        private readonly IGemarkungController controller;

        public GemarkungAddCommand(IGemarkungController controller)
        {
            this.controller = controller;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => parameter is Gemarkung;

        public void Execute(object parameter)
        {
            controller.AddToGemarkungen((Gemarkung)parameter);
        }
    }
}
