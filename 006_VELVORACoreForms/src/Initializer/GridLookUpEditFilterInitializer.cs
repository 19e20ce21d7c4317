/*
 * Links a grid look-up editor to an optional IFindFilter. Opening the popup calls BeginFiltering
 * on the editor's data source, and closing it calls EndFiltering. Each column filter change on the
 * popup view is replaced by the filter string FindFilter builds from the view's non-public
 * extraFilterText. FindFilter is assigned after construction; while it is null, all three handlers
 * do nothing.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Forms.Editors;
using System;
using System.Reflection;

namespace VELVORA.Core.Forms.Initializer;

public class GridLookUpEditFilterInitializer
{
    private readonly RepositoryItemGridLookUpEditBase edit;
    private bool columnFilterActive;
    
    public IFindFilter FindFilter { get; set; }

    public GridLookUpEditFilterInitializer(RepositoryItemGridLookUpEditBase edit)
    {
        this.edit = edit;
        edit.View.ColumnFilterChanged += View_ColumnFilterChanged;
        
        edit.Closed += edit_Closed;
        edit.Popup += edit_Popup;
    }

    private void edit_Popup(object sender, EventArgs e)
    {
        var editBase = edit;
        FindFilter?.BeginFiltering(editBase.DataSource);
    }

    private void edit_Closed(object sender, ClosedEventArgs e)
    {
        var editBase = edit;
        FindFilter?.EndFiltering(editBase.DataSource);
    }

    private void View_ColumnFilterChanged(object sender, EventArgs e)
    {
        if (FindFilter is null)
        {
            return;
        }

        // Setting ActiveFilterString can raise ColumnFilterChanged again. This flag makes such a
        // nested call return at once.
        if (columnFilterActive)
        {
            return;
        }

        columnFilterActive = true;

        try
        {
            var view = (GridView)sender;

            var extraFileText = (string)view.GetType().GetField("extraFilterText", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);

            var filterString = FindFilter.GetFilterInput(extraFileText, view.DataSource);
            // The non-public extraFilter is cleared before the string from FindFilter becomes the
            // active filter.
            view.GetType().GetField("extraFilter", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(view, null);
            view.ActiveFilterString = filterString;
        }
        finally
        {
            // The finally block resets the flag even if reflection or FindFilter throws, so later
            // filter changes are still processed.
            columnFilterActive = false;
        }
    }
}
