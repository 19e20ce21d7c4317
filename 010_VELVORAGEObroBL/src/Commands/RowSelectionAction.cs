using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.Ressource;
using System;

namespace VELVORA.GEObüro.BL.Commands
{
    /// <summary>
    /// Aktions, mit dem auf eine Datenzeile angewendet werden kann
    /// Command kann von Kind-Klasse zur Anzeige genutzt werden -> der Text für den Command muss von der Kind-Klasse angelegt werden
    /// und den Command wiedergeben, der dann vom Formular hier
    /// wird in die UI eingebunden.
    /// </summary>
    public class RowSelectionAction
    {
        //-----------------------------------------------
        // Fields

        private readonly IUserCommunicator user;
        // Info, wo die IDs der zu löschenden Adressen herkommen.
        private readonly Func<object, ISelectableRows> selection;
        /// <summary>
        /// Any operation on selected ids can go here; despite the name it is also used for
        /// archiving.
        /// </summary>
        private readonly Func<int[], bool> löscheAufträge;
        private readonly Action actionAfterSucess;

        //-----------------------------------------------
        // Ctors

        public RowSelectionAction(IUserCommunicator user, Func<object, ISelectableRows> getSelection, Func<int[], bool> löscheAufträge, Action actionAfterSucess)
        {
            this.actionAfterSucess = actionAfterSucess;
            this.löscheAufträge = löscheAufträge;
            selection = getSelection;
            this.user = user;
        }

        //--------------------------------------------

        public void ProcessCommand(object dataTable, string columnName)
        {
            // Selected ids are read as int from the named column of the passed table.
            int[] selectedId = RowSelection.GetSelectedValues<int>(dataTable, selection, columnName);

            // The success action runs only when the delegate returns true.
            if (löscheAufträge(selectedId))
            {
                actionAfterSucess();
            }

        }
    }
}
