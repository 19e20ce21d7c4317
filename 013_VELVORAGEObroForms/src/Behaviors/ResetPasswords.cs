/*
 * Supplies the caption, icon and command for resetting the passwords of the rows selected in a
 * data source.
 */
using System;
using System.Drawing;
using System.Windows.Input;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Data;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class ResetPasswords
    {
        public static string Text => "Passwörter zurücksetzen";

        public static Bitmap Icon => Icons16.User_Red_Password_16x16;

        /// <summary>
        /// Hands the selected rows of the parameter, the data source, to resetPasswords.
        /// </summary>
        public static ICommand CreateCommand(Func<object, ISelectableRows> getSelection, Action<object[]> resetPasswords, Func<bool> canExecute)
        {
            // The && stops at a false canExecute, so getSelection is not called then. Otherwise
            // the selection is read afresh on every check and on execution.
            return new DefaultCommand(o => resetPasswords(getSelection(o).GetSelectedRows()), o => canExecute() && getSelection(o).ExistSelectedRows());
        }
    }
}
