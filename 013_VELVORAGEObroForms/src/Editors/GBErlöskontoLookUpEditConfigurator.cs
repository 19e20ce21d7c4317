/*
 * Account lookup configuration that hides the GUID column and sorts the list ascending by Name.
 */
using DevExpress.Data;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

namespace VELVORA.GEObüro.Forms.Editors
{
    public class GBErlöskontoLookUpEditConfigurator : VELVORA.Core.Forms.Editors.DefaultLookUpEditConfigurator
    {
        protected override void ConfigureBase(RepositoryItem repositoryLookUp)
        {
            base.ConfigureBase(repositoryLookUp);
            var lookUp = repositoryLookUp as RepositoryItemLookUpEdit;

            if (lookUp != null)
            {
                // The count check only ensures there are columns; the indexer still needs a column
                // named Name among them.
                if (lookUp.Columns.Count > 0)
                { 
                    lookUp.Columns["Name"].SortOrder = ColumnSortOrder.Ascending;
                }
            }
        }
        public GBErlöskontoLookUpEditConfigurator() : base()
        {
            HiddenFields.Add("GUID");
        }
    }
}
