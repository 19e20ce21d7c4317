/*
 * Wraps a default policy for Bemerkung rows. Adding and deleting are passed through unchanged. For
 * editing, the default policy can veto first, and then two columns get their own rule.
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

        public bool AllowAdd()
        {
            return defaultPolicy.AllowAdd();
        }

        public bool IsDeletable(object value)
        {
            return defaultPolicy.IsDeletable(value);
        }

        public bool IsEditable(object value, string name, bool isNewRow)
        {
            if (!defaultPolicy.IsEditable(value, name, isNewRow))
            {
                return false;
            }

            // Columns not named in the switch keep what the default policy allowed.
            bool allowEdit = true;

            var row = GetRow(value);

            switch (name)
            {
                case "#Benutzer#Bearbeiter":
                    // The delegate is called on every check, so a change to the setting takes
                    // effect without rebuilding the policy.
                    allowEdit = getBearbeiterBemerkungEnabled();
                    break;
                case "Datum":
                    // Datum stays editable when the value is not a DataRowView, or the row is
                    // Added or Detached. Once a row is Unchanged or Modified, its date is locked.
                    allowEdit = row == null || (row.Row.RowState != DataRowState.Unchanged && row.Row.RowState != DataRowState.Modified);
                    break;
            }

            return allowEdit;
        }

        private DataRowView GetRow(object value)
        {
            return value as DataRowView;
        }
    }
}
