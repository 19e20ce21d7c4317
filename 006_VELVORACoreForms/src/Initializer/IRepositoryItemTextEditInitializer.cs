using DevExpress.XtraEditors.Repository;

using System;

namespace VELVORA.Core.Forms.Initializer
{
    /// <summary>
    /// Interface for creating and configuring RepositoryItemTextEdits
    /// </summary>
    public interface IRepositoryItemTextEditInitializer
    {
        /// <summary>
        /// Configures an existing text editor for one field and its data type.
        /// </summary>
        void Init(RepositoryItemTextEdit edit, string fieldName, Type dataType);
    }
}
