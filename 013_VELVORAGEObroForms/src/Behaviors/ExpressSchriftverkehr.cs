/*
 * Command that passes the selected address rows to a caller-supplied action for express
 * correspondence. Its enabled state depends only on the caller's canExecute, not on whether
 * anything is selected.
 */
using System;
using System.Drawing;
using System.Windows.Input;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Data;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class ExpressSchriftverkehr
    {
        private readonly Func<object, ISelectableRows> getSelection;
        private readonly Action<object[]> openExpressSchriftverkehr;

        public static string Text => "Express-Schriftverkehr";

        public static Bitmap Icon => Icons16.Print_All_Pages_16x16;

        public ExpressSchriftverkehr(Func<object, ISelectableRows> getSelection, Action<object[]> openExpressSchriftverkehr)
        {
            this.getSelection = getSelection;
            this.openExpressSchriftverkehr = openExpressSchriftverkehr;
        }

        public static ICommand CreateCommand(Func<object, ISelectableRows> getSelection, Action<object[]> openExpressSchriftverkehr, Func<bool> canExecute)
        {
            var cmd = new ExpressSchriftverkehr(getSelection, openExpressSchriftverkehr);
            return new DefaultCommand(o => cmd.OpenExpressSchriftverkehr(o), o => canExecute());
        }

        private void OpenExpressSchriftverkehr(object dataTable)
        {
            // The selected rows are passed on only if they form an object array; otherwise the
            // action receives null.
            var adressen = getSelection(dataTable).GetSelectedRows() as object[];
            openExpressSchriftverkehr(adressen);
        }
    }
}
