/*
 * Stores per-user settings rows in GBBenutzereinstellungen, where #Benutzer holds a user id and
 * the value -1 marks the office-wide default. The connector comes from the base class, and
 * statements pass values through positional ? parameters. BüroStandardSpeichern turns one user's
 * named setting into the default in three steps: delete old rows, copy the row and fetch its new
 * ID, then copy its detail rows under that ID.
 */
using System.Data;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBBenutzereinstellungenRepository : DataTableRepository
    {
        /// <summary>
        /// Rows whose #Benutzer equals this value are the office default, not a real user's
        /// settings.
        /// </summary>
        public const int BürostandardId = -1;
        public GBBenutzereinstellungenRepository(IDbConnector connector, BenutzereinstellungenQuery select)
            : base(connector, select)
        { }
        public void BüroStandardLöschen()
        {
            var sql = string.Format(@"delete from GBBenutzereinstellungen where #Benutzer={0}", BürostandardId);
            connector.ExecuteNonQuery(sql);
        }
        public void BüroStandardSpeichern(DataRow dr, bool delete)
        {
            // With delete true, every row of this Name not owned by the source user is removed,
            // e.g. source user 5 gives "#Benutzer<>5"; otherwise only rows with negative
            // #Benutzer, the old default, go.
            var sql = string.Format(@"
delete from GBBenutzereinstellungen 
where #Benutzer{0} and Name=?;"
                , delete ? "<>" + dr["#Benutzer"] : string.Format(" < {0}", 0));
            sql += string.Format(@"
insert into GBBenutzereinstellungen (#Benutzer,Name,Data, AutoSave) 
select {0},Name,Data, AutoSave 
from GBBenutzereinstellungen 
where #Benutzer={1} and Name=?;
select coalesce(Scope_Identity(),@@IDENTITY);"
                , BürostandardId, dr["#Benutzer"]);
            // The two arguments fill the two Name placeholders of the delete and the
            // insert-select; the trailing select yields the identity of the new default row.
            var id = connector.ExecuteScalar<int>(sql, dr["Name"], dr["Name"]);
            // Detail rows are copied from the source user's setting of the same Name and pointed
            // at the new default ID.
            var sql2 = string.Format(@"
INSERT INTO [dbo].[GBBenutzereinstellungenDetails]
           ([Identifier]
           ,[#Benutzereinstellungen]
           ,[Name]
           ,[Control]
           ,[DataType]
           ,[Data])
select GBBenutzereinstellungenDetails.[Identifier]
           ,{0}
           ,GBBenutzereinstellungenDetails.[Name]
           ,GBBenutzereinstellungenDetails.[Control]
           ,GBBenutzereinstellungenDetails.[DataType]
           ,GBBenutzereinstellungenDetails.[Data]
from GBBenutzereinstellungenDetails
join GBBenutzereinstellungen ON GBBenutzereinstellungen.ID=GBBenutzereinstellungenDetails.[#Benutzereinstellungen]
where GBBenutzereinstellungen.#Benutzer={1} and GBBenutzereinstellungen.Name=?;
"
                , id, dr["#Benutzer"]);
            connector.ExecuteNonQuery(sql2, dr["Name"]);
        }
        public void DeleteGEObüroMainSettingsFor(int userId)
        {
            var sql = string.Format("delete GBBenutzereinstellungen where Name='GEObüroMain' and #Benutzer={0}", userId);
            connector.ExecuteNonQuery(sql);
        }
        /// <summary>
        /// Das GridView und ggf. Image und Ordnername können nicht einfach so abgefragt werden, falls es von einem anderen Benutzer stammt.
        /// </summary>
        public string GetViewNameFor(int benutzerId, DataRow dataRow)
        {
            string title = null;
            // The Original version is read, so unsaved owner or name changes are ignored; a DBNull
            // owner becomes null and yields null.
            if (dataRow["#Benutzer", DataRowVersion.Original] as int? == benutzerId)
            {
                title = dataRow["Name", DataRowVersion.Original].ToString();
            }
            return title;
        }
        internal byte[] GetSettingsFor(int id)
        {
            var sql = string.Format(@"
SELECT Data
FROM GBBenutzereinstellungen WITH (NOLOCK)
WHERE ID={0}
", id);
            var data = connector.ExecuteScalar<byte[]>(sql);
            return data;
        }
        public int? GetId(int userId, string name)
        {
            var sql = @"
SELECT ID
FROM GBBenutzereinstellungen WITH (NOLOCK)
WHERE #Benutzer=? AND Name=?
";
            var id = connector.ExecuteScalar<int?>(sql, userId, name);
            return id;
        }
        /// <summary>
        /// AutoSave is not written here, unlike in the default copy.
        /// </summary>
        internal int Insert(int userId, string name, byte[] data)
        {
            var sql = @"
INSERT INTO GBBenutzereinstellungen(#Benutzer,Name,Data)
VALUES(?,?,?);
SELECT coalesce(Scope_Identity(),@@IDENTITY);
";
            var id = connector.ExecuteScalar<int>(sql, userId, name, data);
            return id;
        }
        internal void Update(int id, byte[] data)
        {
            var sql = @"
UPDATE GBBenutzereinstellungen
SET data=?
WHERE id=?
";
            connector.ExecuteNonQuery(sql, data, id);
        }
    }
}
