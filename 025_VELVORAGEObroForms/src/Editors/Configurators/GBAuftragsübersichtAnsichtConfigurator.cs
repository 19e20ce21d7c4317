/*
 * Turns the lookup into a multi-value editor. The edit value is kept as a comma-separated string,
 * typing suggests matches, and editing the value collection is switched off.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Forms.Editors;

namespace VELVORA.GEObüro.Forms.Editors.Configurators
{
    public class GBAuftragsübersichtAnsichtConfigurator : LookUpEditConfigurator
    {
        protected override void ConfigureBase(RepositoryItem repositoryLookUp)
        {
            base.ConfigureBase(repositoryLookUp);
            // The cast throws InvalidCastException unless the item is a RepositoryItemLookUpEdit.
            RepositoryItemLookUpEdit repository = (RepositoryItemLookUpEdit)repositoryLookUp;
            repository.EditValueType = LookUpEditValueType.CSVString;
            repository.SearchMode = SearchMode.AutoSuggest;
            repository.EnableEditValueCollectionEditing = DefaultBoolean.False;
        }

    }
}
