/*
 * Revenue account lookup that hides the GUID column and sorts the Name column ascending.
 */
using DevExpress.Data;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Forms.Editors;

namespace VELVORA.GEObüro.Forms.Editors
{
	public class GBErlöskontoLookUpEditConfigurator : DefaultLookUpEditConfigurator
	{
		protected override void ConfigureBase( RepositoryItem repositoryLookUp )
		{
			base.ConfigureBase( repositoryLookUp );
			if ( repositoryLookUp is RepositoryItemLookUpEdit repo)
			{
				// Sorting is set only after the base configuration, and only when the lookup
				// already has columns.
				if ( repo.Columns.Count > 0 )
				{
					repo.Columns[ "Name" ].SortOrder = ColumnSortOrder.Ascending;
				}
			}
		}

		public GBErlöskontoLookUpEditConfigurator()
		{
			HiddenFields.Add("GUID");
		}
	}
}
