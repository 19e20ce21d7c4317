/*
 * Grid policy for the details rows of an order address. Adding and editing defer entirely to the
 * wrapped default policy. Deletion also refuses to remove the last details row that has a given
 * value in the configured details column.
 */
using System.Data;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.AuftragAdresse.Dal;

namespace VELVORA.GEObüro.AuftragAdresse
{
    public class AuftragAdresseDetailsPolicy : IPolicy
    {
        private readonly IPolicy defaultPolicy;
        private readonly DetailsGBAuftragAdresseRepository auftragAdresseDetailsRepository;
        private readonly string detailsColumnName;

        public AuftragAdresseDetailsPolicy(
            IPolicy defaultPolicy, DetailsGBAuftragAdresseRepository auftragAdresseDetailsRepository, string detailsColumnName)
        {
            this.defaultPolicy = defaultPolicy;
            this.auftragAdresseDetailsRepository = auftragAdresseDetailsRepository;
            this.detailsColumnName = detailsColumnName;
        }

        public bool AllowAdd()
        {
            return defaultPolicy.AllowAdd();
        }
        
        public bool IsDeletable(object value)
        {
            // Example: if the details table holds three rows whose details column equals 12,
            // deleting one of them is allowed, but with exactly one such row it is refused. A
            // value that is not a DataRowView is never deletable.
            if (!defaultPolicy.IsDeletable(value)) return false;
            var row = GetRow(value);
            return IsRowDeletable(row);
        }

        private bool IsRowDeletable(DataRowView row)
        {
            if (row is null) return false;
            int detailsColumnId = GetDetailsColumnId(row);
            return !IsLastDetailsColumnRow(detailsColumnId);
        }

        private int GetDetailsColumnId(DataRowView row)
        {
            return (int)row[detailsColumnName];
        }

        private bool IsLastDetailsColumnRow(int detailsColumnId)
        {
            return GetDetailsColumnRowCount(detailsColumnId) == 1;
        }

        private int GetDetailsColumnRowCount(int detailsColumnId)
        {
            // Counts via DataTable.Select with a bracketed column name and the int id inlined,
            // e.g. '[col]=12'; a filter-only Select returns current rows, so deleted rows do not
            // count.
            return auftragAdresseDetailsRepository.DataTable
                .Select($"[{detailsColumnName}]={detailsColumnId}").Length;
        }

        public bool IsEditable(object value, string name, bool isNewRow)
        {
            return defaultPolicy.IsEditable(value, name, isNewRow);
        }

        private DataRowView GetRow(object value)
        {
            return value as DataRowView;
        }
    }
}
