/*
 * Contract that applies settings to a repository item: column captions, hidden fields, whether the
 * id shows and an optional custom find filter, plus appearance by value. Configure,
 * ConfigureFilter and ConfigureForEditorWrapperControl are separate entry points.
 */
using System.Collections.Generic;

using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;


namespace VELVORA.Core.Forms.Editors
{
    public interface IRepositoryItemConfigurator
    {
        IColumnCaption ColumnCaption { get; set; }
        List<string> HiddenFields { get; }
        bool IdVisible { get; set; }

        /// <summary>
        /// User-Defined "FindFilter"
        /// </summary>
        IFindFilter FindFilter { get; set; }

        void ConfigureForEditorWrapperControl();
        void Configure(RepositoryItem repositoryItem);
        void ConfigureFilter();
        void SetAppearanceByValue(RepositoryItem item, AppearanceObject appearance, object value);
    }
}
