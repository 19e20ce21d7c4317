/*
 * Gives a memo editor only for multi-line fields whose type is exactly string; otherwise it
 * returns null so another provider can handle the field.
 */
using System;
using DevExpress.XtraEditors.Repository;

namespace VELVORA.Core.Forms.Editors
{
    public class RepositoryItemMemoProvider : IRepositoryItemTextEditProvider
    {
        public RepositoryItemTextEdit TryCreateRepositoryItem(string fieldName, Type dataType, bool isMultiLine) {
            if (!isMultiLine || dataType != typeof(string)) {
                return null;
            }

            return new RepositoryItemMemoEdit();
        }
    }
}
