/*
 * Turns foreign-key cells of a grid into link tokens and remembers how to show and open each one.
 * It subscribes to CustomRowCellEdit on every view of the grid. When a column's editor is a search
 * lookup whose Name GBConnectLinks maps to a table, and the cell's repository item is a memo edit,
 * it attaches a CustomDisplayText handler to that memo edit. The handler replaces the raw id with
 * a token that names the table and the id. The first time a token appears, DisplayTextHyperlink
 * stores the lookup's plain text and an open-hyperlink for it. Dispose detaches the view
 * subscriptions.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.BL;
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace VELVORA.GEObüro.Forms.Initializer
{
    public class AddGBConnectLinkForForeignKeys : IDisposable
    {

		private GridControl gridControl;
		private readonly IExecutor executor;
		/// <summary>
		/// Key is the token; the value is {plain text, hyperlink}. Entries are only ever added, so
		/// the cache grows for the object's lifetime.
		/// </summary>
		public Dictionary<string, string[]> DisplayTextHyperlink { get; } = new Dictionary<string, string[]>();
		/// <summary>
		/// Holds one handler per memo edit, so a later CustomRowCellEdit for the same edit replaces
		/// its handler instead of stacking a second one.
		/// </summary>
		private readonly Dictionary<RepositoryItemMemoEdit, CustomDisplayTextEventHandler> displayTextHandlers = new Dictionary<RepositoryItemMemoEdit, CustomDisplayTextEventHandler>();
		public AddGBConnectLinkForForeignKeys(GridControl gridControl, IExecutor executor)
        {
            this.gridControl = gridControl;
			this.executor = executor;

			InitEventsAndColumns();
        }

		private void InitEventsAndColumns()
		{
			foreach (GridView view in gridControl.Views)
			{
				// Detaching before attaching keeps a single subscription per view; removing a
				// handler that was never added does nothing.
				UnsubscribeViews(view);
				SubscribeViews(view);
			}
		}

		private void UnsubscribeEvents()
		{
			foreach (GridView view in gridControl.Views)
			{
				UnsubscribeViews(view);
			}
		}

		private void UnsubscribeViews(GridView view)
		{
			view.CustomRowCellEdit -= View_CustomRowCellEdit;
		}

		private void SubscribeViews(GridView view)
		{
			view.CustomRowCellEdit += View_CustomRowCellEdit;
		}

		private void View_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            // The as-cast yields null for any other editor type, and InsertTextAndLink then
            // returns without changes.
            RepositoryItemSearchLookUpEdit repositoryItemLookUpEdit = e.Column.ColumnEdit as RepositoryItemSearchLookUpEdit;
			InsertTextAndLink(e, repositoryItemLookUpEdit);
		}

		private void InsertTextAndLink(CustomRowCellEditEventArgs e, RepositoryItemSearchLookUpEdit repositoryItemLookUpEdit)
        {
			if (repositoryItemLookUpEdit is null)
				return;
			string tabelle = GBConnectLinks.GetTablenameOrNull(repositoryItemLookUpEdit.Name);
			InsertTextAndLink(e, repositoryItemLookUpEdit, tabelle);
		}
		private void InsertTextAndLink(CustomRowCellEditEventArgs e, RepositoryItemSearchLookUpEdit repositoryItemLookUpEdit, string tabelle)
		{
			if (string.IsNullOrWhiteSpace(tabelle))
				return;

			// Only cells whose assigned repository item is a memo edit get the token text; other
			// editors keep their normal display.
			if (e.RepositoryItem is not RepositoryItemMemoEdit edit)
				return;
			SetTabelleIdToDisplayText(repositoryItemLookUpEdit, tabelle, edit);
		}

		private void SetTabelleIdToDisplayText(RepositoryItemSearchLookUpEdit repositoryItemLookUpEdit, string tabelle, RepositoryItemMemoEdit edit)
		{
			if (edit is null)
				return;

			if (displayTextHandlers.TryGetValue(edit, out CustomDisplayTextEventHandler previous))
				edit.CustomDisplayText -= previous;

			// The closure captures this call's lookup edit and table, so the most recent
			// CustomRowCellEdit decides the text for every cell using this memo edit.
			CustomDisplayTextEventHandler handler = delegate(object _, CustomDisplayTextEventArgs args)
			{
				string text = args.Value?.ToString() ?? null;
				args.DisplayText = GetDisplayText(repositoryItemLookUpEdit, tabelle, text);
				AddToIdDisplaytextCache(repositoryItemLookUpEdit, tabelle, text, args.DisplayText);
			};
			edit.CustomDisplayText += handler;
			displayTextHandlers[edit] = handler;

		}

		private string GetDisplayText(RepositoryItemSearchLookUpEdit repositoryItemLookUpEdit, string tabelle, string id)
		{
			if (string.IsNullOrEmpty(id))
			{
				return string.Empty;
			}
			// For example, tabelle "Projekt" and id "42" give "$Projekt||42$"; a null or empty id
			// gives an empty string and is never cached.
			return $"${tabelle}||{id}$";
		}

		private void AddToIdDisplaytextCache(RepositoryItemSearchLookUpEdit repositoryItemLookUpEdit, string tabelle, string id, string displayText)
		{
			if (string.IsNullOrEmpty(displayText))
				return;
			// Dictionary.Add throws on a duplicate key, so repeated paints of the same token must
			// stop here.
			if (IsSchonImCacheVorhanden(displayText))
				return;

			// The plain text is resolved once, when the token is first cached, and is not
			// refreshed later.
			var plainText = repositoryItemLookUpEdit.GetDisplayText(id);
			string hyperlink = GBConnectLinks.GetHyperlinkForOpen(tabelle, id);
			DisplayTextHyperlink.Add(displayText, new string[] { plainText, hyperlink });
		}

		private bool IsSchonImCacheVorhanden(string displayText)
			=> DisplayTextHyperlink.ContainsKey(displayText);

        public void Dispose()
        {
			Dispose(true);
		    GC.SuppressFinalize(this);
		}

        private bool disposed;
        protected virtual void Dispose(bool disposing)
        {
	        // A finalizer call (disposing false) only marks the object disposed; it does not touch
	        // the grid's events.
	        if (!disposed && disposing)
	        {
				UnsubscribeEvents();
                gridControl = null;
	        }

	        disposed = true;
        }

	    ~AddGBConnectLinkForForeignKeys()
	    {
		    Dispose(false);
	    }


	}
}
