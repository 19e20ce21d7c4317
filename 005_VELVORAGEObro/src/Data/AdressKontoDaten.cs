using System.Collections.Generic;
using System.Data;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data
{
    /// <summary>
    /// Account number and bank code of an address (GBAdresse.Kontonr and #BLZ, the bank code that
    /// is the ID of GBBlz).
    /// </summary>
    public class AdressKontoDaten : DataRowItem
    {
        public AdressKontoDaten(DataRow row) : base(row)
        {
        }

        public string Kontonummer
        {
            get => GetValue<string>("Kontonr");
            set => SetValue("Kontonr", value);
        }

        public string Blz => GetValue<int?>("#BLZ")?.ToString();
    }

    /// <summary>
    /// The addresses that have an account number and a bank code.
    /// </summary>
    public class AdressKontoDatenQuery : ISelectQuery
    {
        public IEnumerable<object> Parameters => null;

        public string Select => TableSelect + " WHERE Kontonr IS NOT NULL AND [#BLZ] IS NOT NULL";

        public string TableSelect => "SELECT ID, Kontonr, [#BLZ] FROM GBAdresse";
    }
}
