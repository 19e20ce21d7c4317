/*
 * Wraps a default IPolicy and only tightens its edit rule. Adding and deleting are passed through,
 * and a field the default forbids stays read-only. Whether the Bearbeiter column is editable
 * follows the injected setting, read on each call.
 */
using VELVORA.Core.Contracts;
using System;
using System.Data;

namespace VELVORA.GEObüro.Auftrag.Bemerkung
{
    public class BemerkungPolicy : IPolicy
    {
        private readonly IPolicy defaultPolicy;
        private readonly Func<bool> getBearbeiterBemerkungEnabled;

        public BemerkungPolicy(IPolicy defaultPolicy, Func<bool> getBearbeiterBemerkungEnabled)
        {
            this.defaultPolicy = defaultPolicy;
            this.getBearbeiterBemerkungEnabled = getBearbeiterBemerkungEnabled;
        }

        public bool AllowAdd() => defaultPolicy.AllowAdd();
        public bool IsDeletable(object value) => defaultPolicy.IsDeletable(value);

        public bool IsEditable(object value, string name, bool isNewRow)
        {
            if (!defaultPolicy.IsEditable(value, name, isNewRow))
            {
                return false;
            }

            var editable = true;
            switch (name)
            {
                case "#Benutzer#Bearbeiter":
                    editable = getBearbeiterBemerkungEnabled.Invoke();
                    break;
                case "Datum":
                    DataRowView row = GetRow(value);
                    // Datum is locked once the row is Unchanged or Modified. An Added row, or a
                    // value that is not a DataRowView, keeps it editable.
                    editable = row is null || !(row.Row.RowState == DataRowState.Unchanged || row.Row.RowState == DataRowState.Modified);
                    break;
            }

            return editable;
        }

        private DataRowView GetRow(object value) => value as DataRowView;
    }
}
