/*
 * Base for selection commands that pass the int values of one column of the selected rows to a
 * processing delegate. A follow-up action runs when that delegate returns true. Create wraps a
 * ProcessSelectionCommand instance, which only holds the three delegates, in a DefaultCommand.
 * CanExecute needs canExecute to be true, a non-empty column name and selected values in that
 * column. The column name is fetched again on every check and execution.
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
    /// Bearbeitet die selektierten Daten.
    /// Cammand kann für mehrere Bearbeitungen verwendet werden.
    /// Anzeigetext und Icon muss über derivierete Commands gesetzt werden.
    /// </summary>
    public class ProcessSelectionCommand
    {
        //-----------------------------------------------
        // Fields

        // Info, wo die IDs der zu löschenden Adressen herkommen.
        private readonly Func<object, ISelectableRows> selection;
        /// <summary>
        /// Its bool result alone decides whether actionAfterSucess runs.
        /// </summary>
        private readonly Func<int[], bool> processSelection;
        private readonly Action actionAfterSucess;

        //-----------------------------------------------
        // Ctors

        protected ProcessSelectionCommand(Func<object, ISelectableRows> getSelection, Func<int[], bool> processSelection, Action actionAfterSucess)
        {
            this.actionAfterSucess = actionAfterSucess;
            this.processSelection = processSelection;
            selection = getSelection;
        }

        //-----------------------------------------------

        /// <summary>
        /// Legt den Command der derivierten Klasse an.
        /// </summary>
        public static ICommand Create(Func<object, ISelectableRows> getSelection, Func<bool> canExecute, Func<int[], bool> processSelection,
                                      Action actionAfterSucess, Func<string> columnName)
        {
            var commandCreator = new ProcessSelectionCommand(getSelection, processSelection, actionAfterSucess);

            // The first lambda executes and the second is the can-execute test. ExistValues is
            // evaluated last, so it is skipped when canExecute is false or the column name is
            // empty.
            return new DefaultCommand(
                                        o => commandCreator.ProcessSelection(o, columnName()),
                                        o => canExecute() &&
                                             !string.IsNullOrEmpty(columnName()) &&
                                             RowSelection.ExistValues(o, getSelection, columnName())
                                        );
        }

        private void ProcessSelection(object dataTable, string columnName)
        {
            int[] selectedId = RowSelection.GetSelectedValues<int>(dataTable, selection, columnName);

            // A false result ends the call without the follow-up action. Exceptions from the
            // delegate propagate out of the command.
            if (processSelection(selectedId))
            {
                actionAfterSucess();
            }
        }
    }
}
