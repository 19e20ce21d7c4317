/*
 * Sets up a storage-location lookup that accepts an empty value and shows "<undefiniert>" whenever
 * no location is chosen.
 */
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Editors.Filter;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.Properties;

using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.Utils;

using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;

using VELVORA.GEObüro.Forms.Editors.Filter;

namespace VELVORA.GEObüro.Forms.Editors.Configurators
{
	public class GBLagerortConfigurator :DefaultLookUpEditConfigurator
    {
		protected override void ConfigureBase(RepositoryItem repositoryLookUp)
		{
			base.ConfigureBase(repositoryLookUp);
			// The cast throws InvalidCastException unless the item is a
			// RepositoryItemSearchLookUpEdit.
			RepositoryItemSearchLookUpEdit lookUpEdit = (RepositoryItemSearchLookUpEdit)repositoryLookUp;
			// Lets the user clear the value, which the editor then stores as a null edit value.
			lookUpEdit.AllowNullInput = DefaultBoolean.True;
			lookUpEdit.NullText = "<undefiniert>";
			lookUpEdit.NullValuePrompt = "<undefiniert>";
			// Shows the prompt for an empty value as well, not only for null, so both cases look
			// the same.
			lookUpEdit.NullValuePromptShowForEmptyValue = true;
		}
    }
}
