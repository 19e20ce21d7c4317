/*
 * Data access for GBBenutzereinstellungen and, when copying to the office standard, for
 * GBBenutzereinstellungenDetails. A row belongs to the user in #Benutzer, and BürostandardId (-1)
 * marks office-standard rows. Integer ids are formatted into the SQL text, while names and data go
 * through positional '?' parameters whose order must match their placeholders.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System.Data;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBBenutzereinstellungenRepository : DataTableRepository
    {
        public const int BürostandardId = -1;
        public GBBenutzereinstellungenRepository(IDbConnector connector, BenutzereinstellungenQuery select)
            :base(connector, select)
        {
        }

        public void BüroStandardLöschen()
        {
            var sql = $@"delete from GBBenutzereinstellungen where #Benutzer={BürostandardId}";
            connector.ExecuteNonQuery(sql);
        }
        public void BüroStandardSpeichern(DataRow dr, bool delete)
        {
            // With delete, the first statement removes every row of that name whose owner differs
            // from the source row's owner, so private copies and the old standard both go. Without
            // it, only rows of that name with a negative owner go. The copy is then inserted with
            // owner -1 and its new ID is selected.
            var sql = $@"
delete from GBBenutzereinstellungen 
where #Benutzer{(delete ? "<>?" : $" < {0}")} and Name=?;";
                
            sql += $@"
insert into GBBenutzereinstellungen (#Benutzer,Name,Data, AutoSave) 
select {BürostandardId},Name,Data, AutoSave 
from GBBenutzereinstellungen 
where #Benutzer=? and Name=?;
select coalesce(Scope_Identity(),@@IDENTITY);";
            // Values follow the placeholders in order. The delete branch has an extra owner
            // placeholder ('<>?') while the other branch hard-codes '< 0', which gives four values
            // against three.
            var parameters = delete
                ? new object[] { dr["#Benutzer"], dr["Name"], dr["#Benutzer"], dr["Name"] }
                : new object[] { dr["Name"], dr["#Benutzer"], dr["Name"] };
            var benutzereinstellungenId = connector.ExecuteScalar<int>(sql, parameters);
            // Copies every detail of the source row to the new office-standard row, whose ID is
            // written directly into the select list.
            var sql2 = 
$@"
INSERT INTO [dbo].[GBBenutzereinstellungenDetails]
           ([Identifier]
           ,[#Benutzereinstellungen]
           ,[Name]
           ,[Control]
           ,[DataType]
           ,[Data])
select GBBenutzereinstellungenDetails.[Identifier]
           ,{benutzereinstellungenId}
           ,GBBenutzereinstellungenDetails.[Name]
           ,GBBenutzereinstellungenDetails.[Control]
           ,GBBenutzereinstellungenDetails.[DataType]
           ,GBBenutzereinstellungenDetails.[Data]
from GBBenutzereinstellungenDetails
join GBBenutzereinstellungen ON GBBenutzereinstellungen.ID=GBBenutzereinstellungenDetails.[#Benutzereinstellungen]
where GBBenutzereinstellungen.#Benutzer=? and GBBenutzereinstellungen.Name=?;
";
            connector.ExecuteNonQuery(sql2, dr["#Benutzer"], dr["Name"]);
        }

        public void DeleteGEObüroMainSettingsFor(int userId)
        {
            var sql = $"delete GBBenutzereinstellungen where Name='GEObüroMain' and #Benutzer={userId}";
            connector.ExecuteNonQuery(sql);
        }

        public string GetViewNameFor(int benutzerId, DataRow dataRow)
        {
            string view = null;
            // The Original version is read because a row marked Deleted has no Current values. The
            // result is null when the original owner is not benutzerId.
            if (dataRow["#Benutzer", DataRowVersion.Original] is int bId && 
                bId == benutzerId)
            {
                view = dataRow["Name", DataRowVersion.Original].ToString();
            }
            return view;
        }

        internal byte[] GetSettingsFor(int id)
        {
            var sql = $@"/* GBBenutzereinstellungenRepository-> GetSettingsFor */
SELECT Data
FROM GBBenutzereinstellungen WITH (NOLOCK)
WHERE ID={id}
";
            return connector.ExecuteScalar<byte[]>(sql);

        }
        public int? GetId(int userId, string name)
        {
            var sql = $@"/* GBBenutzereinstellungen-> GetId userId={userId} */
SELECT ID
FROM GBBenutzereinstellungen WITH (NOLOCK)
WHERE #Benutzer=? AND Name=?
";
            return connector.ExecuteScalar<int?>(sql, userId, name);
        }

        internal int Insert(int userId, string name, byte[] data)
        {
            var sql = @"
INSERT INTO GBBenutzereinstellungen(#Benutzer,Name,Data)
VALUES(?,?,?);
SELECT coalesce(Scope_Identity(),@@IDENTITY);
";
            return connector.ExecuteScalar<int>(sql, userId, name, data);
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
