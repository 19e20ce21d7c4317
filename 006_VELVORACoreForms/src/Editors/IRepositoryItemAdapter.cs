/*
 * Contract over an IRepositoryItemFactory that manages editors by resolve name: it hands out
 * loaders and configurators, initializes editors for a table, keeps per-editor filters that can be
 * set or reset, loads data and looks up tooltip texts.
 */
using System.Collections.Generic;
using VELVORA.Core.Contracts;
using DevExpress.XtraEditors.Repository;

namespace VELVORA.Core.Forms.Editors
{
    public interface IRepositoryItemAdapter
    {
        void ResetFilterFor(string editorName);
        void Invalidate();
        IRepositoryItemFactory Factory { get; }

        bool ExistInitializer(RepositoryItem editor);
        IRepositoryItemLoader GetLoader(string resolveName);
        IRepositoryItemConfigurator GetConfigurator(string resolveName);

        void Initialize(RepositoryItem editor, string resolveName, string tabellenName);
        void SetFilter(string editorName, object dataSource, string columnName, object defaultRow);

        void LoadData();

        ICollection<string> GetFilterListFor(string editorName);
        IToolTipText GetToolTipText(string name);
    }
}
