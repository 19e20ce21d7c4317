/*
 * Adds Gemarkung commands to a context menu: a search over the selected data row and, optionally,
 * a GEOgraf macro call through the lazily created MakroHelper. Both factory commands are wrapped
 * in DefaultCommand with the shared canExecute predicate. Whether the macro entry appears is
 * decided once per CreateItems call by isGEOgrafMacroActive, and the returned array follows the
 * same decision.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Windows.Input;

using DevExpress.XtraEditors;

using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Forms.Extensions;

using VELVORA.GEOgraf.IO;

using VELVORA.GEObüro.BL.Commands;


namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class AddGemarkungMenuItems : BaseAddMenuItems
    {
        private readonly Func<bool> isGEOgrafMacroActive;
        private readonly Func<object, object> getDataTable;
        private readonly Func<object, bool> canExecute;
        private readonly Func<object, ISelectableRows> getSelection;
        private readonly Action<DataRow> doSearch;
        /// <summary>
        /// Passed to the macro command still wrapped in Lazy, so the helper is not created here.
        /// </summary>
        private readonly Lazy<MakroHelper> makroHelper;

        public AddGemarkungMenuItems(
            Func<object, object> getDataTable,
            Func<object, bool> canExecute,
            Func<object, ISelectableRows> getSelection,
            Action<DataRow> doSearch,
            Lazy<MakroHelper> makroHelper, 
            Func<bool> isGEOgrafMacroActive)
        {
            this.getDataTable = getDataTable;
            this.canExecute = canExecute;
            this.getSelection = getSelection;
            this.doSearch = doSearch;
            this.makroHelper = makroHelper;
            this.isGEOgrafMacroActive = isGEOgrafMacroActive;
        }

        protected override ICommand[] CreateItems(ContextMenu contextMenu)
        {
            // Wraps the factory command so that canExecute, which takes the command parameter,
            // decides whether it is enabled.
            DefaultCommand macroCommand =
                new DefaultCommand(
                    GEOgrafCallMacro.CreateCommand(getSelection, makroHelper),
                    canExecute);
            DefaultCommand searchCommand =
                new DefaultCommand(
                    DataRowSuchen.CreateCommand(getSelection, doSearch),
                    canExecute);

            // Read once per menu build, so a later change has no effect until CreateItems runs
            // again.
            bool isGEOgrafMacroActive = this.isGEOgrafMacroActive();
            if(isGEOgrafMacroActive)
                _ = contextMenu.AddCommand(
                    GEOgrafCallMacro.Text,
                    GEOgrafCallMacro.Icon,
                    macroCommand,
                    getDataTable);
            _ = contextMenu.AddCommand(
                    DataRowSuchen.Text,
                    DataRowSuchen.Icon,
                    searchCommand,
                    getDataTable);
            // Returns only the commands that were added, so the macro command is left out whenever
            // its entry was.
            return isGEOgrafMacroActive ? [macroCommand, searchCommand] : [searchCommand];
        }
    }
}
