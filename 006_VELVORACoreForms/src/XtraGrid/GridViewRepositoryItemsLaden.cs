/*
 * When a grid cell editor opens, loads the data for a lookup editor in the focused column under a
 * wait dialog and then applies the manager's appearance to the editor. Subscribe hooks
 * ShownEditor, and the handler passes the editor's repository item name to AutoGridColumnManager.
 * When the reload config is Ui, a QueryPopUp handler also reloads that item before each popup. The
 * popUpEditor and popUpHandler fields hold the one live popup subscription so that it can be
 * removed when the next editor opens.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using System.ComponentModel;
using VELVORA.Core.Data;
using static VELVORA.Core.Forms.Views.WaitView;
using System;

namespace VELVORA.Core.Forms.XtraGrid
{
    public class GridViewRepositoryItemsLaden
    {
        private AutoGridColumnManager autoGridColumnManager;
        /// <summary>
        /// Kept together with popUpHandler because a lambda can only be detached through the same
        /// delegate instance on the same editor.
        /// </summary>
        private LookUpEditBase popUpEditor;
        private CancelEventHandler popUpHandler;

        public GridViewRepositoryItemsLaden(AutoGridColumnManager autoGridColumnManager)
        {
            this.autoGridColumnManager = autoGridColumnManager;
        }

        /// <summary>
        /// Detaching before attaching means repeated calls for one view leave a single ShownEditor
        /// subscription.
        /// </summary>
        public void Subscribe(GridView view)
        {
            // remove & add ist korrekt
            view.ShownEditor -= View_ShownEditor_LadenDerDatenDesRepositoryItems;
            view.ShownEditor += View_ShownEditor_LadenDerDatenDesRepositoryItems;
        }

        private void View_ShownEditor_LadenDerDatenDesRepositoryItems(object sender, EventArgs e)
        {
            GridView view = sender as GridView;
            if (view != null)
            {
                LadenDesRepositoryItemsInDerFocussiertenSpalte(view);
            }
        }

        private void LadenDesRepositoryItemsInDerFocussiertenSpalte(GridView view)
        {
            // Columns that don't allow editing are skipped entirely, so nothing is loaded and any
            // earlier popup handler stays attached.
            if (!view.FocusedColumn.OptionsColumn.AllowEdit)
            {
                return;
            }

            LookUpEditBase editor = view.ActiveEditor as LookUpEditBase;
            if (editor == null)
            {
                return;
            }

            // The repository item name is the key for AutoGridColumnManager.LoadAllData, and an
            // empty name makes LoadAllData return before the wait dialog opens.
            string repositoryItemName = view.ActiveEditor.Properties.Name;
            LoadAllData(view, repositoryItemName);

            // This removal runs whatever the config is, so a non-Ui config leaves no reload
            // handler from an earlier editor.
            if (popUpEditor != null)
            {
                popUpEditor.QueryPopUp -= popUpHandler;
                popUpEditor = null;
                popUpHandler = null;
            }

            // when config is set to ui then on each query popup reload repository item data to make it possible to select new added rows 
            if (DataLoadTimestamp.UserForceReloadByConfig == DataLoadTimestamp.ForceReload.Ui)
            {
                // The handler attached for the previously shown editor is detached above, so
                // only one handler is attached at a time.
                popUpHandler = (_, __) => LoadAllData(view, repositoryItemName);
                // The lambda captures view and repositoryItemName, so each popup reloads the item
                // that was current when this editor opened.
                popUpEditor = editor;
                editor.QueryPopUp += popUpHandler;
            }
        }

        private void LoadAllData(GridView view, string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return;
            }

            try
            {
                // The finally block hides the wait dialog even when loading or SetAppearance
                // throws, and the exception still propagates to the caller.
                WaitController.Show("Lade Daten für Auswahl", "Bitte warten ...", null);
                autoGridColumnManager.LoadAllData(name);
                autoGridColumnManager.SetAppearance(view.ActiveEditor.Properties);
            }
            finally
            {
                WaitController.Hide();
            }
        }
    }
}
