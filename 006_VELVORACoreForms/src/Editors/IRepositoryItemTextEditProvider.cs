/*
 * Builds a text editor for a field from its data type and multi-line flag.
 */
using System;

using DevExpress.XtraEditors.Repository;

namespace VELVORA.Core.Forms.Editors
{
    public interface IRepositoryItemTextEditProvider
    {
        RepositoryItemTextEdit TryCreateRepositoryItem(string fieldName, Type dataType, bool isMultiLine);
    }
}
