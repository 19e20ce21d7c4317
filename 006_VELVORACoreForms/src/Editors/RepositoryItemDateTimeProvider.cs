/*
 * Supplies a date-time picker for date-time fields and null for any other type, so callers can try
 * another provider. Fields named in expectFields, matched ignoring case, keep the picker's default
 * mask. All other date-time fields get the date-and-time mask.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Extensions;

namespace VELVORA.Core.Forms.Editors
{
    public class RepositoryItemDateTimeProvider : IRepositoryItemTextEditProvider
    {
        /// <summary>
        /// The lazy list is evaluated when the first date-time field arrives and reused for every
        /// later one.
        /// </summary>
        private Lazy<IEnumerable<string>> expectFields;

        public RepositoryItemDateTimeProvider(Lazy<IEnumerable<string>> expectFields){
            this.expectFields = expectFields;
        }

        public RepositoryItemTextEdit TryCreateRepositoryItem(string fieldName, Type dataType, bool isMultiLine)
        {
            if (!IsDateTime(dataType)) {
                return null;
            }

            return CreateRepositoryItem(fieldName);
        }
        
        private bool IsDateTime(Type dataType) {
            return dataType.GetUnderlyingTypeCode() == TypeCode.DateTime;
        }

        private RepositoryItemDateEdit CreateRepositoryItem(string fieldName) {
            var item = new RepositoryItemGBDateTimePicker();
            if (!expectFields.Value.Contains(fieldName, StringComparer.OrdinalIgnoreCase)) {
                item.SetMaskForDateAndTime();
            }
            return item;
        }
    }
}
