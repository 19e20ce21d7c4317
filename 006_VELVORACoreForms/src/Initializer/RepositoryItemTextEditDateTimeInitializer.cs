/*
 * Gives the text editors of listed date-time fields a day.month.year hours:minutes:seconds mask,
 * which is also used as the display format. Field names are matched ignoring case. Fields that are
 * not listed are left alone, and the dataType argument is not used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace VELVORA.Core.Forms.Initializer
{
    /// <summary>
    /// Initialzer für RepositoryItem (TextEdit), der eines TT.MM.YYYY HH:mm:ss abbildet
    /// </summary>
    public class RepositoryItemTextEditDateTimeInitializer : IRepositoryItemTextEditInitializer
    {
        private readonly List<string> dateTimeFields;

        /// <summary>
        /// The list is kept by reference, so later changes by the caller affect which fields match.
        /// </summary>
        public RepositoryItemTextEditDateTimeInitializer(List<string> dateTimeFields)
        {
            this.dateTimeFields = dateTimeFields;
        }

        public void Init(RepositoryItemTextEdit edit, string fieldName, Type dataType)
        {
            if (this.dateTimeFields.Contains(fieldName, StringComparer.OrdinalIgnoreCase))
            {
                this.Init(edit);
            }
        }
                
        private void Init(RepositoryItemTextEdit edit)
        {
            edit.Mask.MaskType = MaskType.DateTime;
            edit.Mask.EditMask = "dd.MM.yyyy HH:mm:ss";
            edit.Mask.UseMaskAsDisplayFormat = true;
        }
    }
}
