/*
 * Sets up a grid lookup editor so that its popup shows the Farbe column first, as a narrow
 * read-only colour swatch with no text. On each popup the base handling runs, then a new colour
 * repository item is created and registered on the editor. The display-text handler is
 * re-subscribed, and the first column whose field name matches Farbe, ignoring case, is moved to
 * the front with a blank caption and a width of 40.
 */
using System;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using VELVORA.Core.Forms.Editors;

namespace VELVORA.GEObüro.Editors
{
    public class FarbenGridLookUpEditConfigurator : ImageGridLookUpEditConfigurator, IImageProvider
    {
        public FarbenGridLookUpEditConfigurator(IRepositoryItemConfigurator configurator, IImageProvider imageProvider)
            : base(configurator, imageProvider, true, false)
        {
        }

        public void Reload()
        {
        }

        protected override void repositoryLookUp_Popup(object sender, EventArgs e)
        {
            base.repositoryLookUp_Popup(sender, e);

            // Uses an as-cast, so a sender of another type arrives as null in AddFarbeColumn.
            GridLookUpEditBase gridLookUp = sender as GridLookUpEditBase;

            AddFarbeColumn(gridLookUp);
        }

        private void AddFarbeColumn(GridLookUpEditBase gridLookUp)
        {
            // Hiding the text editor and making it read-only leaves only the colour box visible,
            // and users cannot change the colour from the list.
            RepositoryItemColorEdit repositoryEdit = new RepositoryItemColorEdit
                                                         {
                                                             ReadOnly = true,
                                                             TextEditStyle = TextEditStyles.HideTextEditor,
                                                         };
            // Blanks the repository item's own display text so that no colour value or name
            // appears next to the swatch.
            repositoryEdit.CustomDisplayText += (_, args) => { args.DisplayText = ""; };
            gridLookUp.Properties.RepositoryItems.Add(repositoryEdit);

            // Removing before adding keeps exactly one subscription, even though this runs on
            // every popup.
            gridLookUp.Properties.View.CustomColumnDisplayText -= View_CustomColumnDisplayText;
            gridLookUp.Properties.View.CustomColumnDisplayText += View_CustomColumnDisplayText;

            foreach (DevExpress.XtraGrid.Columns.GridColumn column in gridLookUp.Properties.View.Columns)
            {
                // The comparison ignores case, so "farbe" or "FARBE" columns are also matched.
                if (string.Compare(column.FieldName, "Farbe", true) == 0)
                {
                    column.VisibleIndex = 0;
                    column.ColumnEdit = repositoryEdit;
                    column.Caption = " ";
                    column.Width = 40;
                    // Stops after the first match, so only one colour column is configured.
                    return;
                }
            }
        }

        private void View_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            // Unlike the column search above, this check is case-sensitive and only clears text
            // for a field named exactly "Farbe".
            if (e.Column.FieldName == "Farbe")
            {
                e.DisplayText = null;
            }
        }

        Image IImageProvider.GetImage(RepositoryItem item, object value)
        {
            return base.GetImage(item, value);
        }
    }
}
