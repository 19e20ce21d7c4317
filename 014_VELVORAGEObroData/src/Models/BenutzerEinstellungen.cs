using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data.Models
{
    /// <summary>
    /// The stored settings of one user (GBBenutzereinstellungen), one row per name. Where the user
    /// has no row of his own, the office default (#Benutzer -1) is read.
    /// </summary>
    public class BenutzerEinstellungen
    {
        private const int BürostandardId = -1;
        private readonly IDbConnector connector;
        private readonly int userId;

        public BenutzerEinstellungen(IDbConnector connector, int userId)
        {
            this.connector = connector;
            this.userId = userId;
        }

        /// <summary>
        /// The ID of the user's row of that name; unless nurEigene, else that of the office default.
        /// </summary>
        public int? GetIdBy(string name, bool nurEigene)
        {
            var sql = @"
SELECT ID
FROM GBBenutzereinstellungen WITH (NOLOCK)
WHERE #Benutzer=? AND Name=?";
            var id = connector.ExecuteScalar<int?>(sql, userId, name);
            if (!id.HasValue && !nurEigene)
            {
                id = connector.ExecuteScalar<int?>(sql, BürostandardId, name);
            }
            return id;
        }

        public int Create(string name)
        {
            var sql = @"
INSERT INTO GBBenutzereinstellungen(#Benutzer,Name)
VALUES(?,?);
SELECT coalesce(Scope_Identity(),@@IDENTITY);";
            return connector.ExecuteScalar<int>(sql, userId, name);
        }

        public bool ExistData()
        {
            var sql = @"
SELECT COUNT(ID)
FROM GBBenutzereinstellungen WITH (NOLOCK)
WHERE #Benutzer IN (?,?)";
            return connector.ExecuteScalar<int>(sql, userId, BürostandardId) > 0;
        }

        public byte[] GetDataBy(string name)
        {
            var id = GetIdBy(name, false);
            return id.HasValue ? connector.ExecuteScalar<byte[]>("SELECT Data FROM GBBenutzereinstellungen WITH (NOLOCK) WHERE ID=?", id.Value) : null;
        }

        /// <summary>
        /// Writes the data into the user's own row, which is created when missing.
        /// </summary>
        public void SetData(string name, byte[] data)
        {
            var id = GetIdBy(name, true) ?? Create(name);
            connector.ExecuteNonQuery("UPDATE GBBenutzereinstellungen SET Data=? WHERE ID=?", data, id);
        }

        public bool GetAutoSaveBy(string name)
        {
            var id = GetIdBy(name, false);
            return id.HasValue && connector.ExecuteScalar<bool?>("SELECT AutoSave FROM GBBenutzereinstellungen WITH (NOLOCK) WHERE ID=?", id.Value).GetValueOrDefault();
        }

        public void SetAutoSave(string name, bool autoSave)
        {
            var id = GetIdBy(name, true) ?? Create(name);
            connector.ExecuteNonQuery("UPDATE GBBenutzereinstellungen SET AutoSave=? WHERE ID=?", autoSave, id);
        }
    }
}
