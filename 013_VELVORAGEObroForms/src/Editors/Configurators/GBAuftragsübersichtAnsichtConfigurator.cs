/*
 * Turns a lookup into a multi-value editor whose value is one comma-separated string. Typed text
 * is answered with suggestions, and the user cannot edit the value as a collection.
 */
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Editors.Filter;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.Properties;

using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;

using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using VELVORA.Core.Forms.Controls;
using DevExpress.Utils;


namespace VELVORA.GEObüro.Forms.Editors.Configurators
{
	public class GBAuftragsübersichtAnsichtConfigurator : LookUpEditConfigurator
	{
		protected override void ConfigureBase(RepositoryItem repositoryLookUp)
		{
			base.ConfigureBase(repositoryLookUp);

			// The cast throws InvalidCastException if this configurator is attached to anything
			// other than a RepositoryItemLookUpEdit.
			RepositoryItemLookUpEdit lookUpEdit = (RepositoryItemLookUpEdit)repositoryLookUp;
			// CSVString stores the selected keys as a comma-separated string, for example
			// "3,7,12", instead of a single key value.
			lookUpEdit.EditValueType = LookUpEditValueType.CSVString;
			lookUpEdit.SearchMode = SearchMode.AutoSuggest;
			lookUpEdit.EnableEditValueCollectionEditing = DefaultBoolean.False;
		}
	}
}
