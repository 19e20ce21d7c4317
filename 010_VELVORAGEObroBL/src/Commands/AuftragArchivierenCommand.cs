/*
 * Builds the archive command by wrapping a RowSelectionAction in a DefaultCommand. Execute reads
 * the int values of the current column from the selection and passes them to the supplied
 * delegate, named löscheAufträge here. actionAfterSucess runs only when that delegate returns
 * true. CanExecute requires canExecute, a non-empty column name and existing selected values.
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
    public class AuftragArchivierenCommand
    {
        //-----------------------------------------------------------------

        public static Bitmap Icon
        {
            get { return Icons16.Archive_16x16; }
        }

        /// <summary>
        /// Beschreibung für den Command.
        /// </summary>
        public static string Text
        {
            get { return "Archivieren"; }
        }

        //-------------------------------------------------------------------------

        public static ICommand Create(IUserCommunicator user, Func<object, ISelectableRows> getSelection, Func<bool> canExecute, Func<int[], bool> löscheAufträge, Action actionAfterSucess, Func<string> columnName)
        {
            RowSelectionAction commandCreator = new RowSelectionAction(user, getSelection, löscheAufträge, actionAfterSucess);

            // columnName is invoked on every execution and check, so the command follows its
            // current value.
            return new DefaultCommand(o => commandCreator.ProcessCommand(o, columnName()),
                                        o => canExecute() && !string.IsNullOrEmpty(columnName()) && RowSelection.ExistValues(o, getSelection, columnName()));
        }

    }
}
