/*
 * Collects, for each grid column whose editor configurator is an ImageGridLookUpEditConfigurator,
 * that configurator's image provider keyed by field name. It hands the map to the group-row image
 * helper for the view. Add detaches the helper from the view, reinitializes it with the fresh map
 * and attaches it again, so the map reflects the columns as they are at call time.
 */
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Forms.Editors;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.Core.Forms.XtraGrid
{
    internal class RegisterGroupImage
    {
        private readonly IGroupRowImageHelper groupRowImageHelper;
        private readonly IRepositoryItemAdapter repositoryItemAdapter;

        public RegisterGroupImage(IGroupRowImageHelper groupRowImageHelper, IRepositoryItemAdapter repositoryItemAdapter)
        {
            this.repositoryItemAdapter = repositoryItemAdapter;
            this.groupRowImageHelper = groupRowImageHelper;
        }

        public void Add(GridView view)
        {
            // Unregistering first means Init replaces the mapping while the helper is detached
            // from this view.
            groupRowImageHelper.UnregisterOn(view);
            Dictionary<string, IImageProvider> columnImageDict = GetColumnImageDict(view);
            groupRowImageHelper.Init(columnImageDict);
            groupRowImageHelper.RegisterOn(view);
        }

        private Dictionary<string, IImageProvider> GetColumnImageDict(GridView view)
        {
            var columnImageDict = new Dictionary<string, IImageProvider>();

            // Columns without a ColumnEditName are skipped, because the configurator is looked up
            // by that name.
            foreach (var column in view.Columns.Where(o => !string.IsNullOrEmpty(o.ColumnEditName)))
            {
                // The editor instance must have a known initializer before its configurator is
                // fetched by name.
                if (column.ColumnEdit != null && this.repositoryItemAdapter.ExistInitializer(column.ColumnEdit))
                {
                    IRepositoryItemConfigurator initializer = repositoryItemAdapter.GetConfigurator(column.ColumnEditName);
                    if (initializer != null && initializer is ImageGridLookUpEditConfigurator)
                    {
                        ImageGridLookUpEditConfigurator imageItemInitilizer = (ImageGridLookUpEditConfigurator)initializer;
                        // Dictionary.Add throws ArgumentException if two qualifying columns share
                        // a FieldName.
                        columnImageDict.Add(column.FieldName, imageItemInitilizer.ImageProvider);
                    }
                }
            }

            // The map is empty when no column qualifies, and it is still passed to Init.
            return columnImageDict;
        }
    }
}
