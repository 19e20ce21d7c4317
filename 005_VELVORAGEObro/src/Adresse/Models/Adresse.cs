using System;
using System.Data;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Adresse.Models
{
    /// <summary>
    /// The postal fields of the address that the binding manager's current row holds. Values are
    /// read from and written to that row; an empty field reads as null.
    /// </summary>
    public class Adresse
    {
        private readonly BindingManagerBase bindingManager;

        public Adresse(BindingManagerBase bindingManager)
        {
            this.bindingManager = bindingManager;
        }

        public string Plz { get => Get("Plz"); set => Set("Plz", value); }

        public string Ort { get => Get("Ort"); set => Set("Ort", value); }

        public string Strasse { get => Get("Strasse"); set => Set("Strasse", value); }

        public string PostfachPlz { get => Get("PostfachPlz"); set => Set("PostfachPlz", value); }

        public string PostfachOrt { get => Get("PostfachOrt"); set => Set("PostfachOrt", value); }

        private DataRowView Current => bindingManager.Count > 0 ? bindingManager.Current as DataRowView : null;

        private string Get(string column)
        {
            var value = Current?[column];
            return value == null || value == DBNull.Value ? null : value.ToString();
        }

        private void Set(string column, string value)
        {
            var row = Current;
            if (row == null || Equals(Get(column), value))
                return;

            row[column] = (object)value ?? DBNull.Value;
        }
    }
}
