/*
 * Builds a DefaultCommand that asks the user for a name and hands it, together with the ids of the
 * selected rows, to a supplied callback. The private instance only holds the communicator, the
 * selection delegate and the callback for the execute lambda. CanExecute requires the canExecute
 * delegate, a non-empty column name and selected values in that column. Execute does nothing when
 * the entered name is null or empty.
 */
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.Ressource;
using System;
using System.Drawing;

namespace VELVORA.GEObüro.BL.Commands
{
    public class AddAuftragToAuftraglisteCommand
    {
        private Func<object, ISelectableRows> selection;
        private IUserCommunicator user;
        private readonly Action<string, int[]> addAufträgeToAuftragsliste;

        public static Bitmap Icon
        {
            get { return Icons16.Aufgabenliste_16x16; }
        }

        public static string Text
        {
            get { return "Neue Auftragsliste..."; }
        }

        private AddAuftragToAuftraglisteCommand(IUserCommunicator user, Func<object, ISelectableRows> getSelection, Action<string, int[]> addAufträgeToAuftragsliste)
        {
            this.addAufträgeToAuftragsliste = addAufträgeToAuftragsliste;
            selection = getSelection;
            this.user = user;
        }

        public static DefaultCommand Create(IUserCommunicator user, Func<object, ISelectableRows> getSelection, Func<bool> canExecute, Func<string> columnName, Action<string, int[]> addAufträgeToAuftragsliste)
        {
            var commandCreator = new AddAuftragToAuftraglisteCommand(user, getSelection, addAufträgeToAuftragsliste);

            // The command object is captured by both lambdas. columnName is invoked again on each
            // check and execution, so the column can change after creation.
            return new DefaultCommand(o =>
            {
                var name = commandCreator.user.Input("Auftragsliste", "Name der neuen Auftragsliste:");
                if (!string.IsNullOrEmpty(name))
                {
                    commandCreator.CreateNewAuftragsliste(name, o, columnName());
                }
            },
            o => canExecute() &&
                 !string.IsNullOrEmpty(columnName()) &&
                 RowSelection.ExistValues(o, getSelection, columnName())
            );
        }

        private void CreateNewAuftragsliste(string name, object dataTable, string columnName)
        {
            // The selected rows' values in columnName are read as int, so that column must hold
            // int values.
            int[] selectedId = RowSelection.GetSelectedValues<int>(dataTable, selection, columnName);
            addAufträgeToAuftragsliste(name, selectedId);
        }
    }
}
