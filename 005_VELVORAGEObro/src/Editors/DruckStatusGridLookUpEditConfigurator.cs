/*
 * Sets up a grid lookup editor whose popup list searches by prefix and shows a narrow status
 * column drawn with print-state pictures. Each time the popup opens, the base popup handling runs
 * first, then the find condition is switched to StartsWith, and then the Status column is added
 * and configured. The column is added only if the view lacks one, and OnStatusIconDrawing is
 * hooked to the view's CustomDrawCell at the same time. The explicit IImageProvider.GetImage
 * passes straight through to the inherited GetImage.
 */
using System;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.Drucken.Forms;

namespace VELVORA.GEObüro.Editors
{
    public partial class DruckStatusGridLookUpEditConfigurator : ImageGridLookUpEditConfigurator, IImageProvider
    {
        private string valueMember;

        public DruckStatusGridLookUpEditConfigurator(IRepositoryItemConfigurator configurator, IImageProvider imageProvider)
            : base(configurator, imageProvider, true, false)
        {
        }

        public void Reload()
        {            
        }

        /// <summary>
        /// Runs on every popup opening, so both steps below must tolerate being repeated on the
        /// same view.
        /// </summary>
        protected override void repositoryLookUp_Popup(object sender, EventArgs e)
        {
            base.repositoryLookUp_Popup(sender, e);

            // A direct cast, so an event raised by anything other than a GridLookUpEditBase throws
            // InvalidCastException here.
            GridLookUpEditBase gridLookUp = (GridLookUpEditBase) sender;

            ConvertToStartsWithFilter(gridLookUp);

            AddStatusColumn(gridLookUp);
        }

        private void ConvertToStartsWithFilter(GridLookUpEditBase gridLookUp)
        {
            // With StartsWith, typing "Be" in the find panel matches "Bereit" but not "Abbe".
            gridLookUp.Properties.View.OptionsFind.Condition = DevExpress.Data.Filtering.FilterCondition.StartsWith;
        }

        private void AddStatusColumn(GridLookUpEditBase gridLookUp)
        {
            // Records the value member of whichever editor opened most recently, overwriting it on
            // each popup.
            valueMember = gridLookUp.Properties.ValueMember;

            GridView view = gridLookUp.Properties.View;
            // The early return keeps a second popup from adding a duplicate Status column and from
            // hooking the draw handler twice.
            if (view.Columns.ColumnByFieldName("Status") != null)
                return;
            GridColumn statusColumn = view.Columns.AddField("Status");
            ConfigureStatusColumn(statusColumn);

            // Subscribed only together with the new column, so each view gets the handler exactly
            // once.
            view.CustomDrawCell += OnStatusIconDrawing;
        }
        
        private readonly DataSourceValue dataSourceValue = new DataSourceValue();

        private void ConfigureStatusColumn(GridColumn statusColumn)
        {
            // A check edit with user-defined pictures shows print states: checked is Erledigt
            // (printed), unchecked is Bereit and grayed is Zurückgestellt.
            RepositoryItemCheckEdit repositoryEdit = new RepositoryItemCheckEdit
                                                         {
                                                             CheckStyle = CheckStyles.UserDefined,
                                                             PictureChecked = DruckStatusImageProvider.GetImageFor(Contracts.DruckStatus.Erledigt),
                                                             PictureUnchecked = DruckStatusImageProvider.GetImageFor(Contracts.DruckStatus.Bereit),
                                                             PictureGrayed = DruckStatusImageProvider.GetImageFor(Contracts.DruckStatus.Zurückgestellt)
                                                         };

            // The check edit is registered with the grid control's repository items before it is
            // assigned to the column.
            statusColumn.View.GridControl.RepositoryItems.Add(repositoryEdit);
            statusColumn.ColumnEdit = repositoryEdit;
            // A 40-pixel visible column at index 0 places the status picture first in every row.
            statusColumn.Width = 40;
            statusColumn.Visible = true;
            statusColumn.VisibleIndex = 0;
        }

        System.Drawing.Image IImageProvider.GetImage(RepositoryItem item, object value)
        {
            return base.GetImage(item, value);
        }
    }
}
