using System;
using System.Drawing;
using System.Windows.Input;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Data;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class SchließeVorgänge
    {
        public static string Text => "Vorgänge schließen";

        public static Bitmap Icon => Icons16.Window_Close_All_16x16;

        /// <summary>
        /// Hands the selected rows of the parameter, the data source, to the action.
        /// </summary>
        public static ICommand CreateCommand(Func<object, ISelectableRows> getSelection, Action<object[]> action, Func<bool> canExecute)
        {
            return new DefaultCommand(o => action(getSelection(o).GetSelectedRows()), o => canExecute() && getSelection(o).ExistSelectedRows());
        }
    }
}
