/*
 * Edit and delete rules for Flurstücksinfo rows. Adding is always allowed and new rows are always
 * editable. Existing rows are editable or deletable only when they are DataRowViews whose ID lies
 * outside 0 through 4.
 */
using VELVORA.Core.Contracts;
using System.Data;

namespace VELVORA.GEObüro.Flurstücksinfo
{
    public class FlurstücksinfoPolicy : IPolicy
    {
        private const int lastProvidedID = 4;

        private readonly IZugriffsrecht zugriffsrecht;

        public FlurstücksinfoPolicy(IZugriffsrecht zugriffsrecht)
        {
            this.zugriffsrecht = zugriffsrecht;
        }

        public bool AllowAdd()
        {
            return true;
        }

        public bool IsDeletable(object value)
        {
            // Deletion also needs the delete right from zugriffsrecht.
            return zugriffsrecht.Löschen.Erlaubt && IsModifiableRow(value);
        }

        public bool IsEditable(object value, string name, bool isNewRow)
        {
            if (isNewRow)
                return true;

            return IsModifiableRow(value);
        }

        private bool IsModifiableRow(object value)
        {
            var row = GetRow(value);

            return ExistsDataRow(row) && IsProvidedID(row);
        }

        private bool ExistsDataRow(DataRowView row)
        {
            return row != null;
        }

        private bool IsProvidedID(DataRowView row)
        {
            var id = (int)row.Row["ID"];
            // Example: IDs 0 and 3 are locked, while -2 and 5 are modifiable. The ID cell must
            // hold an Int32, or the cast throws.
            return id < 0 || id > lastProvidedID;
        }

        private DataRowView GetRow(object value)
        {
            return value as DataRowView;
        }
    }
}
