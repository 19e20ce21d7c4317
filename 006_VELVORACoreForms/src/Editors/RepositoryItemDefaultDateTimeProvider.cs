/*
 * Returns a date-time picker with its default settings for date-time fields and null for any other
 * type; the field name and the multi-line flag are ignored.
 */
using System;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Extensions;

namespace VELVORA.Core.Forms.Editors
{
    public class RepositoryItemDefaultDateTimeProvider : IRepositoryItemTextEditProvider
    {
        public RepositoryItemTextEdit TryCreateRepositoryItem(string fieldName, Type dataType, bool isMultiLine)
        {
            if (dataType.GetUnderlyingTypeCode() != TypeCode.DateTime) {
                return null;
            }
            return new RepositoryItemGBDateTimePicker();
        }
    }
}
