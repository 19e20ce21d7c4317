/*
 * Adds one Visualisieren entry. Its command is built once in the constructor from the controller
 * getter, user communicator, database connector, selection, gate and current visualization kind.
 * Each CreateItems call adds that same instance, with getDataTable supplying the command
 * parameter.
 */
using VELVORA.Core.Forms.Extensions;
using System.Windows.Forms;
using System.Windows.Input;
using System;
using System.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class AddVisualisierenMenuItem : BaseAddMenuItems
    {
        /// <summary>
        /// Maps the menu's argument to the DataTable handed to the command as its parameter.
        /// </summary>
        private readonly Func<object, DataTable> getDataTable;
        private readonly ICommand visualisierenCommand;

        public AddVisualisierenMenuItem(Func<IVisualisierenController> getVisualisierenController, Func<bool> canExecute, Func<object, ISelectableRows> getSelection, Func<object, DataTable> getDataTable, Func<Visualisieren.VisualisierungsArt> getCurrentVisualisierungsArt, IUserCommunicator userCommunicator, IDbConnector dbConnector)
        {
            this.getDataTable = getDataTable;
            this.visualisierenCommand = Visualisieren.CreateCommand(getVisualisierenController, userCommunicator,dbConnector, getSelection, canExecute, getCurrentVisualisierungsArt);
        }

        protected override ICommand[] CreateItems(ContextMenu contextMenu)
        {
            // The same command instance is added and returned on every call.
            ContextMenuExtention.AddCommand(contextMenu, Visualisieren.Text, Visualisieren.Icon, visualisierenCommand, getDataTable);
            return new []{ visualisierenCommand };
        }
    }
}
