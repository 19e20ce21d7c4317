/*
 * Reads and updates user rows in GBBenutzer. The base class loads every row through the select
 * constant. GetAktiveBenutzer and GetBenutzerFromId filter those loaded items in memory, while the
 * other methods send their own SQL through the shared connector. Most of that SQL binds values to
 * positional ? markers in the order the markers appear. Several queries treat a NULL gesperrt
 * column the same as 0.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.DAL;
using SqlKata.Compilers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.Data.Models
{
    public class BenutzerRepository : DataRowItemRepository<Benutzer, Benutzer>, IBenutzerRepository
    {
        /// <summary>
        /// Hands the base class the select constant defined further down; ToBindingList works on
        /// the items loaded from it.
        /// </summary>
        public BenutzerRepository(IDbConnector connector) : base(connector, select)
        {
        }

        public bool IsGesperrt(string userName)
        {
            var sql = @"/* UserLogin->IsGesperrt */
Select gesperrt
from GBBenutzer
where GBBenutzer.Name=?";

            // A null scalar result becomes false, so an unmatched name or a NULL gesperrt column
            // reports the user as not gesperrt.
            return this.connector.ExecuteScalar<bool?>(sql, userName).GetValueOrDefault();
        }

        public bool ExistsUser(string userName)
        {
            var sql = @"/* BenutzerRepository->ExistsUser */
Select count (ID)
from
GBBenutzer
where GBBenutzer.Name=?";

            // Only a count of exactly one gives true; no match, or two rows with the same Name,
            // gives false.
            return this.connector.ExecuteScalar<int>(sql, userName) == 1;
        }

        public string GetPassword(string userName)
        {
            var sql = @"SELECT passwort FROM GBBenutzer where Name=?";
            return this.connector.ExecuteScalar<string>(sql, userName);
        }

        public bool SetPassword(int userId, string password)
        {
            var sql = "UPDATE GBBenutzer set passwort=? where ID=?";
            // The arguments follow the order of the ? markers, password then ID; the result is
            // true only when exactly one row was updated.
            return 1 == this.connector.ExecuteNonQuery(sql, password, userId);
        }

        const string select = @"Select * from GBBenutzer";

        public IEnumerable<IBenutzer> GetAktiveBenutzer()
        {
            // BenutzerId > 0 leaves out ID 0 and negative IDs, just as GetBenutzerDaten excludes
            // ID 0 in SQL.
            return this.ToBindingList().Where(o => o.Gesperrt==false && o.BenutzerId > 0);
        }

        public string GetName(int benutzerId)
        {
            var sql = string.Format("SELECT Name From GBBenutzer WHERE ID={0}", benutzerId);
            return this.connector.ExecuteScalar<string>(sql);
        }

        public IBenutzer GetBenutzerFromId(int benutzerId)
        {
            // Gives null when no loaded item has this ID.
            return this.ToBindingList().FirstOrDefault(o => o.BenutzerId == benutzerId);
        }

        /// <summary>
        /// The out values stay -1, null and null when no row matches, when the row has ID 0 or when
        /// the row is gesperrt.
        /// </summary>
        public void GetBenutzerDaten(string name, out int id, out string userName, out string password)
        {
            id = -1;
            password = null;
            userName = null;

            var sql = @"
Select ID, passwort, gesperrt, Name
from GBBenutzer
where GBBenutzer.ID != 0 and GBBenutzer.Name=?;
";

            using var command = this.connector.CreateCommand(sql);
            command.Parameters.Add(this.connector.CreateParameter(name));

            using var reader = command.ExecuteReader();
            // Only the first row is read; a NULL gesperrt value turns into null through the
            // as-cast and then counts as false.
            if (reader.Read() && (reader[2] as bool?).GetValueOrDefault() == false)
            {
                id = reader.GetInt32(0);
                // A NULL passwort becomes an empty string, so a found user never gets a null
                // password, and callers can tell a found user from a missing one.
                password = reader.IsDBNull(1) == false ? reader.GetString(1) : string.Empty;
                userName = reader.GetString(3);
            }
        }

        public (DateTime? lastFeedback, int? waitDays) GetFeedback(int benutzerId)
        {
            var sql = $@"
SELECT _LastFeedback, _FeedbackInterval
FROM GBBenutzer
WHERE ID={benutzerId};
";
            using var command = this.connector.CreateCommand(sql);
            
            using var reader = command.ExecuteReader();
            if (reader.Read())
            {
                // The column may arrive as a DateTime or as a string; a string is parsed with the
                // current culture, and any other value leaves null.
                DateTime? lastFeedback = reader[0] as DateTime?;
                if (reader[0] is string datum)
                {
                    lastFeedback = DateTime.Parse(datum);
                }
                // waitDays is null when the column is NULL or is not an int.
                int? waitDays = reader[1] as int?;
                
                return (lastFeedback, waitDays);
            }

            // No matching row gives (null, null).
            return (null, null);
        }

        public void SetFeedback(int benutzerId, int waitDaysForFeedback, DateTime lastFeedback)
        {
            var sql = $@"
UPDATE GBBenutzer
SET _LastFeedback=?, _FeedbackInterval=?
WHERE ID=?;
";
            // Values follow the marker order: the date, then the interval, then the ID; the
            // affected-row count is discarded.
            this.connector.ExecuteNonQuery(sql, lastFeedback, waitDaysForFeedback, benutzerId);
        }

        public int? GetBenutzerId(Guid fingerprintGuid)
        {
            var sql = $@"/* UserLogin.VerifyFingerprint */
SELECT #Benutzer
FROM GBMitarbeiter
JOIN GBMitarbeiterFingerprint ON GBMitarbeiterFingerprint.#Mitarbeiter = GBMitarbeiter.ID
JOIN GBBenutzer ON GBBenutzer.ID = GBMitarbeiter.#Benutzer
WHERE TemplateGuid = '{fingerprintGuid}' AND (GBBenutzer.gesperrt = 0 OR GBBenutzer.gesperrt IS NULL)
";

            // Returns the #Benutzer of the employee whose fingerprint template has this Guid, and
            // only when that user is not gesperrt (0 or NULL).
            return this.connector.ExecuteScalar<int?>(sql);
        }

        /// <summary>
        /// Stellt fest ob mindestens eine Benutzerlizenz aktiv ist
        /// </summary>
        public bool HasAnyUserLizenzActive()
        {
            const string sql = @"
SELECT COUNT(ID)
FROM GBBenutzer
WHERE (GBBenutzer.gesperrt = 0 OR GBBenutzer.gesperrt IS NULL);
";
            // True when at least one row has gesperrt 0 or NULL.
            return this.connector.ExecuteScalar<int>(sql) > 0;
        }

        public bool IsAnmeldenAlsFremdUserErlaubt(string userName)
        {
            // Konfig.exist tests the XML of the user's Rechtegruppe for a GBZugriffsrecht node
            // with this ClassName and Aufrufen/Erlaubt set to true.
            var sql = @"
SELECT Konfig.exist('//GBZugriffsrecht[ClassName=""Benutzer abmelden"" and Aufrufen/Erlaubt=""true""]')
FROM GBBenutzer
JOIN GBRechtegruppe ON GBRechtegruppe.ID = GBBenutzer.#Rechtegruppe
WHERE GBBenutzer.Name = ? 
";

            // A null result, for example from no matching user or from a NULL Konfig, gives true.
            return this.connector.ExecuteScalar<bool?>(sql, userName).GetValueOrDefault(true);
        }

        const string automatikZugangOrZugewiesen = "(GBBenutzer.gesperrt = 0 OR GBBenutzer.gesperrt IS NULL)";
    }
}
