/*
 * Creates editors, loaders and configurators from a resolve name; CanResolveName tells whether a
 * name is known.
 */
using DevExpress.XtraEditors.Repository;


namespace VELVORA.Core.Forms.Editors
{
    public interface IRepositoryItemFactory
    {
        bool CanResolveName(string name);
        RepositoryItem CreateRepositoryItem(string resolveName,string fieldName=null);
        IRepositoryItemLoader CreateLoader(string resolveName);
        IRepositoryItemConfigurator CreateConfigurator(string resolveName);
    }
}
