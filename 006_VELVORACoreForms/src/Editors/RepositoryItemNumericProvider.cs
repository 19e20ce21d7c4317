/*
 * Gives a plain text editor for any type that IsNumeric accepts and null for other types; the
 * field name and the multi-line flag are ignored.
 */
using System;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Extensions;

namespace VELVORA.Core.Forms.Editors
{
    public class RepositoryItemNumericProvider : IRepositoryItemTextEditProvider
    {
        public RepositoryItemTextEdit TryCreateRepositoryItem(string fieldName, Type dataType, bool isMultiLine) {
            if (!dataType.IsNumeric()) {
                return null;
            }

            return new RepositoryItemTextEdit();
        }
    }
}
