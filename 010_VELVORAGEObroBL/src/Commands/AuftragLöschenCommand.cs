/*
 * Builds the delete command for the selected rows by wrapping a RowSelectionAction in a
 * DefaultCommand. Execute collects the int values of the current column from the selection and
 * passes them to löscheAufträge. actionAfterSucess runs only when löscheAufträge returns true.
 * CanExecute requires canExecute to be true, a non-empty column name and at least one selected
 * value in that column.
 */
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.Ressource;
using System;
using System.Drawing;
using System.Windows.Input;

namespace VELVORA.GEObüro.BL.Commands
{
    /// <summary>
    /// Command: Löscht den/die aufträge aus der Datenbank.
    /// </summary>
    public class AuftragLöschenCommand
    {
        //-----------------------------------------------------------------

        public static Bitmap Icon
        {
            get { return Icons16.Folder_Delete_16x16; }
        }

        /// <summary>
        /// Beschreibung für den Command.
        /// </summary>
        public static string Text
        {
            get { return "Löschen..."; }
        }

        //-------------------------------------------------------------------------

        public static ICommand Create(IUserCommunicator user, Func<object, ISelectableRows> getSelection, Func<bool> canExecute, 
                                      Func<int[], bool> löscheAufträge, Action actionAfterSucess, Func<string> columnName)
        {
            RowSelectionAction commandCreator = new RowSelectionAction(user, getSelection, löscheAufträge, actionAfterSucess);

            // The column name is fetched again for each call, so a change of column after creation
            // is picked up by both execute and can-execute.
            return new DefaultCommand(o => commandCreator.ProcessCommand(o, columnName()),
                                        o => canExecute() && 
                                             !string.IsNullOrEmpty(columnName()) && 
                                             RowSelection.ExistValues(o, getSelection, columnName()));
        }
    }
}
