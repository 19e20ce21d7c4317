/*
 * Sets up an account lookup that narrows its data view only while the popup is open. On QueryPopUp
 * it saves the view's RowFilter and adds the account condition from the KontoFilter, and on
 * CloseUp it puts the saved filter back. The saved filter lives in one field per configurator
 * instance, so the handlers depend on each open being followed by its own close before the next
 * open.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors.Controls;

using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Forms.Editors.Filter;

namespace VELVORA.GEObüro.Forms.Editors.Configurators
{
	public class GBKontoConfigurator : DefaultLookUpEditConfigurator
	{
		/// <summary>
		/// Holds the RowFilter from before the last popup opened. It is shared by every editor that
		/// uses this configurator instance.
		/// </summary>
		private string oldRowfilter = string.Empty;

		public GBKontoConfigurator()
		{
			// Helper columns stay in the data but are not shown in the dropdown.
			base.HiddenFields.AddRange(new[] { "NAME", "#KONTOTYP", "GESPERRT" });
		}

		protected override void ConfigureBase(RepositoryItem repositoryLookUp)
		{
			base.ConfigureBase(repositoryLookUp);
			RepositoryItemGridLookUpEditBase riGridLookupBase = (RepositoryItemGridLookUpEditBase)repositoryLookUp;
			// Both handlers are attached once per configured repository item. Calling
			// ConfigureBase again on the same item would attach them twice.
			riGridLookupBase.QueryPopUp += new CancelEventHandler(lookup_QueryPopUp);
			riGridLookupBase.CloseUp += new CloseUpEventHandler(lookup_CloseUp);
		}

		private void lookup_CloseUp(object sender, EventArgs e)
		{
			// Restores the filter saved by lookup_QueryPopUp, so the account condition does not
			// stay on the shared view after the dropdown closes.
			DataView view = ((SearchLookUpEdit)sender).Properties.DataSource as DataView;
			view.RowFilter = oldRowfilter;
		}

		void lookup_QueryPopUp(object sender, CancelEventArgs e)
		{
			// A popup that another handler has already cancelled leaves the view and the saved
			// filter untouched.
			if (!e.Cancel)
			{
				DataView view = ((SearchLookUpEdit)sender).Properties.DataSource as DataView;
				oldRowfilter = view.RowFilter;
				// When FindFilter is not a KontoFilter, or GetFilter returns null, no account
				// condition is added.
				string myFilter = (this.FindFilter as KontoFilter)?.GetFilter() ?? string.Empty;

				// AND is inserted only when both an existing filter and an account filter are present.
				string and = (view.RowFilter.Length > 0 && myFilter.Length > 0) ? "AND" : string.Empty;

				// With RowFilter "A" and account filter "B" the result is "(A) AND (B)". With
				// RowFilter empty it is " B".
				view.RowFilter = (and.Length > 0) ? $"({view.RowFilter}) {and} ({myFilter})" : $"{view.RowFilter} {myFilter}";
			}
		}
	}
}
