using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Forms.Editors;

namespace VELVORA.GEObüro.Editors
{
    /// <summary>
    /// Registers configurators for editors per table name.
    /// </summary>
    public interface IRepositoryItemBehaviors
    {
        void Add(RepositoryItem editor, string tabellenName, IRepositoryItemConfigurator configurator);
    }
}
