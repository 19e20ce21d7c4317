/*
 * Standard context-menu behaviours for lookup editors: a last-selections menu and copy/paste
 * entries, each installed by an initializer object constructed on the editor. The last-selections
 * menu gets a filter delegate that checks a remembered value against the editor's current find
 * filter. A value the filter would hide is returned as null.
 */
using System;
using System.Data;
using System.Linq;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.Windows.Forms.Initializer;

namespace VELVORA.GEObüro.Editors
{
    class DefaultRepositoryItemBehaviors : IRepositoryItemBehaviors
    {
        private readonly IClipboard clipboard;

        public DefaultRepositoryItemBehaviors(IClipboard clipboard)
        {
            this.clipboard = clipboard;
        }

        public void Add(RepositoryItem editor, string tabellenName, IRepositoryItemConfigurator configurator)
        {
            AddMenuItemForLetzte(editor, tabellenName, configurator);
            AddMenuItemForKopierenEinfügen(editor);
        }

        public void AddMenuItemForKopierenEinfügen(RepositoryItem editor)
        {
            new LookUpEditContextMenuCopyPasteInitializer(editor, clipboard);
        }

        public void AddMenuItemForLetzte(RepositoryItem editor, string tabellenName, IRepositoryItemConfigurator configurator)
        {
            Func<object, object> filterForValue = CreateFilterForEditValue(editor, configurator);

            new LookUpEditLetzteAuswahlContextMenuInitializer(editor, tabellenName, filterForValue);
        }

        /// <summary>
        /// The delegate reads the editor's data source each time it runs, not when it is created,
        /// so later data-source changes are picked up.
        /// </summary>
        private Func<object, object> CreateFilterForEditValue(RepositoryItem editor, IRepositoryItemConfigurator configurator)
        {
            return value =>
            {
                var repositoryItemLookUpEdit = editor as RepositoryItemLookUpEditBase;
                // Non-lookup editors, data sources that are not a DataView, and tables without an
                // ID column all pass the value through unchanged.
                if (repositoryItemLookUpEdit == null)
                    return value;

                var dataView = repositoryItemLookUpEdit.DataSource as DataView;
                
                if(dataView == null)
                    return value;

                var table = dataView.Table;
                if (!table.Columns.Contains("ID"))
                    return value;
                
                // A second view on the same table lets the find filter be applied without touching
                // the editor's own view.
                var dubblicateTable = new DataView(table);
                configurator.FindFilter?.BeginFiltering(dubblicateTable);
                var filter = dubblicateTable.RowFilter;
                // Example: find filter "Aktiv=1" and value 17 become "(Aktiv=1) AND ID=17"; if no
                // row matches, null is returned. With no filter, the value is kept.
                if (filter?.Length > 0)
                {
                    filter = $"({filter}) AND ID={value}";
                    dubblicateTable.RowFilter = filter;
                    if (dubblicateTable.Count == 0)
                        return null;
                }

                return value;
            };
        }
    }
}
