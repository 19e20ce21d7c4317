/*
 * Supplies an editor's lookup data: a data source with display and value members, the foreign
 * columns involved and a LoaderModel; AddEdit takes an editor.
 */
using System.Collections.Specialized;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Data;


namespace VELVORA.Core.Forms.Editors
{
    public interface IRepositoryItemLoader
    {
        StringCollection ForeignColumns { get; }

        object DataSource { get; }
        
        string DisplayMember { get; set; }
        
        string ValueMember { get; set; }
        
        LoaderModel Model { get; }
        
        void AddEdit(RepositoryItem editor);
    }
}
