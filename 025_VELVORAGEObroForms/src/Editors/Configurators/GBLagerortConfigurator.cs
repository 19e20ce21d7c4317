using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Forms.Editors;

namespace VELVORA.GEObüro.Forms.Editors.Configurators
{
    /// <summary>
    /// Storage-location lookup that allows an empty value and shows "&lt;undefiniert&gt;" for it.
    /// </summary>
    public class GBLagerortConfigurator : DefaultLookUpEditConfigurator
    {
        protected override void ConfigureBase(RepositoryItem repositoryLookUp)
        {
            base.ConfigureBase(repositoryLookUp);
            RepositoryItemSearchLookUpEdit repository = (RepositoryItemSearchLookUpEdit)repositoryLookUp;
            repository.AllowNullInput = DefaultBoolean.True;
            repository.NullText = "<undefiniert>";
            repository.NullValuePrompt = "<undefiniert>";
            repository.NullValuePromptShowForEmptyValue = true;
        }
    }
}
