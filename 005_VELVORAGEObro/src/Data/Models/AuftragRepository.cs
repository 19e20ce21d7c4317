using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data.Models
{
    /// <summary>
    /// Reads and writes single fields of an order row (GBAuftrag), named by the caller, such as the
    /// land and building values of the valuation modules, and names the order.
    /// </summary>
    public class AuftragRepository : INameProvider
    {
        private readonly IDbConnector connector;

        public AuftragRepository(IDbConnector connector)
        {
            this.connector = connector;
        }

        /// <summary>
        /// A NULL field or a missing order gives default(T).
        /// </summary>
        public T GetFieldValue<T>(string fieldName, int auftragsId)
        {
            return connector.ExecuteScalar<T>($"SELECT {QuoteIdentifier(fieldName)} FROM GBAuftrag WHERE ID=?", auftragsId);
        }

        public void UpdateFieldValue(string fieldName, int auftragsId, object value)
        {
            connector.ExecuteNonQuery($"UPDATE GBAuftrag SET {QuoteIdentifier(fieldName)}=? WHERE ID=?", value, auftragsId);
        }

        /// <summary>
        /// The order number, with "+" and the section appended for a section (e.g. "2021-5+2").
        /// </summary>
        public string GetNameFrom(int auftragsId)
        {
            return connector.ExecuteScalar<string>("SELECT GBAuftrag.Nummer + ISNULL('+' + CAST(GBAuftrag.Abschnitt AS varchar), '') FROM GBAuftrag WHERE ID=?", auftragsId);
        }

        private static string QuoteIdentifier(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }
    }
}
