/*
 * Hides the NAME, #KONTOTYP and GESPERRT columns and narrows the dropdown rows only while the
 * popup is open. Before the popup opens, the view's current row filter is saved and then combined
 * with the KontoFilter condition. On close-up the saved filter is put back. Both handlers work
 * through the single saved-filter field.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Forms.Editors;
using System;
using System.ComponentModel;
using System.Data;

namespace VELVORA.GEObüro.Forms.Editors.Configurators
{
    public class GBKontoConfigurator : DefaultLookUpEditConfigurator
    {
        /// <summary>
        /// This is one field for every lookup that this instance configures, so it only holds the
        /// filter of the popup that opened most recently.
        /// </summary>
        string oldRowfilter = string.Empty;

        public GBKontoConfigurator()
        {
            HiddenFields.AddRange(new string[] { "NAME", "#KONTOTYP", "GESPERRT" });
        }

        protected override void ConfigureBase(RepositoryItem repositoryLookUp)
        {
            base.ConfigureBase(repositoryLookUp);
            RepositoryItemGridLookUpEditBase repositoryControl = (RepositoryItemGridLookUpEditBase)repositoryLookUp;
            repositoryControl.QueryPopUp += lookup_QueryPopUp;
            repositoryControl.CloseUp += lookup_CloseUp;
        }

        void lookup_CloseUp(object sender, EventArgs e)
        {
            SearchLookUpEdit lookup = (SearchLookUpEdit)sender;
            DataView view = lookup.Properties.DataSource as DataView;
            view.RowFilter = oldRowfilter;
        }

        void lookup_QueryPopUp(object sender, CancelEventArgs e)
        {
            if (!e.Cancel)
            {
                SearchLookUpEdit lookup = (SearchLookUpEdit)sender;
                DataView view = lookup.Properties.DataSource as DataView;
                oldRowfilter = view.RowFilter;
                string contofilter = (FindFilter as KontoFilter)?.GetFilter() ?? string.Empty;
                // Adds AND only when both a filter and an account filter exist.
                string and = view.RowFilter.Length > 0 && contofilter.Length > 0 ? "AND" : string.Empty;
                // For example, "a=1" and "b=2" give "(a=1) AND (b=2)". If either side is empty,
                // the two are joined by a single space, so an empty view filter gives " b=2".
                view.RowFilter = and.Length > 0 ? $"({view.RowFilter}) {and} ({contofilter})" : $"{view.RowFilter} {contofilter}";
            }
        }
    }
}
