/*
 * Keeps user licences in the database (GBBenutzer.gesperrt: 0 means a licence is assigned, NULL
 * means one can be assigned) and detects tampering with them. Save writes a random GUID into a
 * system file and stores a SHA-256 hash over the active user names, that file's last-write time
 * and the licence manager's Pwd in GBParameter. IsLizenzManipuliert rebuilds the same hash without
 * touching the file and compares it with the stored one. HasBenutzerLizenzOrTryToAssign compares
 * the counts against lizenzManager.AnzahlZugriffsLizenzen, assigns free licences and calls Save,
 * so the stored hash keeps covering the new user list.
 */
using VELVORA.Core;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.IO;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace VELVORA.GEObüro.Lizenzen
{
    /// <summary>
    /// Verwaltung der Benutzerlizenzen.
    /// </summary>
    public class BenutzerLizenzManager
    {
        /// <summary>
        /// Name of the GBParameter row that holds the stored hash.
        /// </summary>
        private const string STR_BA16Konfiguration = "BA16Konfiguration";

        private Lazy<Data.DbApplicationName> dbApplicationName;

        private readonly IDbConnector dbConnector;

        private readonly ILizenzManager lizenzManager;

        private const string automatikZugangOrZugewiesen = "(GBBenutzer.gesperrt = 0 OR GBBenutzer.gesperrt IS NULL)";

        private string fileName = "System.dat";

        /// <summary>
        /// The system file lives in the data directory; both its content and its last-write time
        /// are part of the hash.
        /// </summary>
        private string FilePath => Path.Combine(DataDirectory.GetDataPath(), fileName);

        /// <summary>
        /// Counts users whose rights group XML grants both Aufrufen and Speichern on ClassName
        /// "Benutzer". The text ends inside the WHERE clause, so callers append further "AND ..."
        /// conditions.
        /// </summary>
        private string selectBenutzerRechtegruppen = @"
SELECT Count(GBBenutzer.ID) AS AnzahlBenutzer
FROM dbo.GBRechtegruppe
join GBBenutzer on GBBenutzer.#Rechtegruppe = GBRechtegruppe.ID
WHERE Konfig.exist('//GBZugriffsrecht[ClassName=""Benutzer""]') = 1
AND 
Konfig.value('(//GBZugriffsrecht[ClassName=""Benutzer""]/Aufrufen/Erlaubt)[1]', 'VARCHAR(10)') = 'true'
AND
Konfig.value('(//GBZugriffsrecht[ClassName=""Benutzer""]/Speichern/Erlaubt)[1]', 'VARCHAR(10)') = 'true'
";

        private static NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        public BenutzerLizenzManager(IDbConnector dbConnector, ILizenzManager lizenzManager, Lazy<Data.DbApplicationName> dbApplicationName)
        {
            this.lizenzManager = lizenzManager;
            this.dbConnector = dbConnector;
            this.dbApplicationName = dbApplicationName;
        }

        /// <summary>
        /// The file must be written inside CreateHash and before the hash is stored, because its
        /// new last-write time is part of the hashed text.
        /// </summary>
        public void Save()
        {
            var hash = CreateHash(WriteSystemfile);
            WriteHash(hash);
        }

        /// <summary>
        /// The user list is read before the optional action runs and the file time after it, so a
        /// file written by Save is hashed with its fresh timestamp. The parts are joined one per
        /// line in a fixed order (users, password, time) and then hashed.
        /// </summary>
        private string CreateHash(Action action = null)
        {
            var userString = GetBenutzer();

            action?.Invoke();

            var fileTime = GetFileTime();
            var pwd = lizenzManager.Pwd;
            var contents = CreateText(userString, pwd, fileTime);
            return CreateHash(contents);
        }

        /// <summary>
        /// Any mismatch or a missing system file takes away every assigned licence (0 to NULL)
        /// rather than blocking the caller.
        /// </summary>
        public void Verify()
        {
            if (IsLizenzManipuliert())
                ResetAllUserLicences();
        }

        /// <summary>
        /// A missing file counts as tampering without any hashing. Otherwise the hash is rebuilt
        /// without rewriting the file, so a file edited or copied from elsewhere changes the time
        /// part and no longer matches.
        /// </summary>
        public bool IsLizenzManipuliert()
        {
            if (!ExistsSystemFile())
                return true;

            var hash = CreateHash();
            var storedHash = GetStoredHash();

            return IsLizenzManipuliert(hash, storedHash);
        }

        private bool ExistsSystemFile()
        {
            return File.Exists(FilePath);
        }

        private bool IsLizenzManipuliert(string hash, string storedHash)
        {
            return hash != storedHash;
        }

        private string GetStoredHash()
        {
            // A missing parameter row yields an empty string, which never equals a 64-character
            // hash, so it also reads as manipulated.
            return dbConnector.ExecuteScalar<string>($@"SELECT Wert FROM GBParameter WHERE Name='{STR_BA16Konfiguration}'") ?? string.Empty;
        }

        /// <summary>
        /// Each argument gets its own line terminator, e.g. ("a","b") gives "a" newline "b"
        /// newline, so moving text between parts changes the result.
        /// </summary>
        private string CreateText(params string[] args)
        {
            var result = new StringBuilder();
            foreach (var item in args)
            {
                result.AppendLine(item);
            }
            return result.ToString();
        }

        private void WriteHash(string hash)
        {
            // Upsert: updates the existing row by name or inserts it; the hash is passed as the
            // positional parameter.
            var query = $@"
MERGE INTO GBParameter AS target
USING (SELECT '{STR_BA16Konfiguration}' AS Name, ? AS Wert) AS source
ON target.Name = source.Name
WHEN MATCHED THEN
    UPDATE SET target.Wert = source.Wert
WHEN NOT MATCHED THEN
    INSERT (Name, Wert)
    VALUES (source.Name, source.Wert);
";
            dbConnector.ExecuteNonQuery(query, hash);
        }

        private string CreateHash(string content)
        {
            using (var sha256 = SHA256.Create())
            {
                // 32 hash bytes become 64 lowercase hex characters once the dashes are removed.
                var hash = sha256.ComputeHash(Encoding.UTF8.GetBytes(content));
                return BitConverter.ToString(hash).Replace("-", "").ToLower();
            }
        }

        private string GetFileTime()
        {
            var fileInfo = new FileInfo(FilePath);
            return fileInfo.LastWriteTime.ToIso8601();
        }

        private void WriteSystemfile()
        {
            // A new GUID makes every Save change the file, and with it the last-write time.
            var content = Guid.NewGuid().ToString();
            File.WriteAllText(FilePath, content);
        }

        private string GetBenutzer()
        {
            // Comma-joined names of all users with gesperrt=0. Unlike the counting queries there
            // is no ID filter, and an empty result becomes an empty string.
            var query = $@"
SELECT STRING_AGG(name, ',')
FROM GBBenutzer
WHERE gesperrt=0";

            return dbConnector.ExecuteScalar<string>(query) ?? string.Empty;
        }

        public int GetAnzahlZugewieseneLizenzen()
        {
            // Counts assigned licences (gesperrt=0), leaving out users with ID 0 or below.
            var query = @"
SELECT COUNT(ID)
FROM GBBenutzer
WHERE gesperrt=0 AND ID > 0;
";
            return dbConnector.ExecuteScalar<int>(query);
        }

        public int GetAnzahlZuweisbareLizenzen()
        {
            // Counts users who could receive a licence (gesperrt NULL), also only those with ID
            // above 0.
            var query = @"
SELECT COUNT(ID)
FROM GBBenutzer
WHERE gesperrt IS NULL AND ID > 0;
";
            return dbConnector.ExecuteScalar<int>(query);
        }

        /// <summary>
        /// Needs both a free licence and a candidate, e.g. 5 licences with 5 assigned gives false;
        /// 5 with 3 assigned and one NULL user gives true.
        /// </summary>
        public bool IsLizenzAssignmentPossible()
        {
            var anzahlZugewieseneLizenzen = GetAnzahlZugewieseneLizenzen();

            if (lizenzManager.AnzahlZugriffsLizenzen - anzahlZugewieseneLizenzen <= 0)
                return false;

            return GetAnzahlZuweisbareLizenzen() > 0;
        }

        public bool ExistsBenutzerDieSichAnmeldenDürfen()
        {
            var query = @"
SELECT COUNT(ID)
FROM GBBenutzer
WHERE (GBBenutzer.gesperrt = 0 OR GBBenutzer.gesperrt IS NULL) AND ID > 0;
";
            return dbConnector.ExecuteScalar<int>(query) > 0;
        }

        /// <summary>
        /// If more licences are assigned than are available (e.g. 6 assigned, 5 allowed), all of
        /// them are reset and the count restarts at 0. A user with gesperrt 0 or another set value
        /// gets true or false directly. Only a NULL user is assigned when a slot is free, and Save
        /// then refreshes the file and hash.
        /// </summary>
        public bool HasBenutzerLizenzOrTryToAssign(int benutzerId)
        {
            int anzahlZugewieseneLizenzen = GetAnzahlZugewieseneLizenzen();
            if (lizenzManager.AnzahlZugriffsLizenzen < anzahlZugewieseneLizenzen)
            {
                ResetAllUserLicences();
                anzahlZugewieseneLizenzen = 0;
            }

            var result = GetBenutzerLizenz(benutzerId);
            if (result.HasValue)
                return result.Value;

            if (lizenzManager.AnzahlZugriffsLizenzen == anzahlZugewieseneLizenzen)
            {
                return false;
            }

            AssignBenutzerLizenz(benutzerId);
            Save();

            return true;
        }

        public bool IsBenutzerAlreadyLoggedIn(int benutzerId)
        {
            // Looks for other connections to the current database whose trimmed program name ends
            // in "#<benutzerId>", leaving out names matching '%#%#-%' and PrintManager ones. The
            // part after the first '#' is returned as the client name, with duplicates removed.
            var query = $@"
SELECT DISTINCT
	substring(program_name, CHARINDEX('#',program_name)+1,255) AS [ClientName]
FROM
	(
		SELECT
			Status, 
			dbid,
			loginame,
			hostname,
			/* Hinter dem program_name kommen einige Leerzeichen */
			TRIM(program_name) as program_name
		FROM sys.sysprocesses
		WHERE
			dbid=db_id()
		AND
			Program_Name like '%#%'
		AND
			Program_Name not like '%#%#-%'
		AND
			Program_Name NOT like 'PrintManager%'
	) z
WHERE Program_Name like '%#%#{benutzerId}'
";
            using (var command = dbConnector.CreateCommand(query))
            using (var reader = command.ExecuteReader())
            {
                var result = new System.Collections.Generic.List<string>();

                while (reader.Read())
                {
                    result.Add(reader.GetString(0));
                }

                // Der Benutzer ist noch nicht am Programm angemeldet
                if (result.Count == 0)
                    return false;

                // Der Benutzer ist schon am Programm angemeldet
                if (result.Count > 1)
                    return true;

                // Der Benutzer hat die gleiche Anwendung mehrfach geöffnet
                string clientName = dbApplicationName.Value.GetClientName(benutzerId);
                // One distinct entry equal to this application's own client name comes from this
                // program itself, not from another login.
                if (result[0] == clientName)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Maps gesperrt to a result: 0 gives true, any other non-null value gives false, and NULL
        /// or a missing user gives null, which callers treat as "not yet assigned".
        /// </summary>
        public bool? GetBenutzerLizenz(int benutzerId)
        {
            var query = @"
SELECT gesperrt
FROM GBBenutzer
WHERE Id=?";
            var result = dbConnector.ExecuteScalar<bool?>(query, benutzerId);
            if (!result.HasValue)
                return null;
            return result == false;
        }

        private void AssignBenutzerLizenz(int benutzerId)
        {
            var query = @"
UPDATE GBBenutzer
SET gesperrt=0
WHERE Id=?";
            dbConnector.ExecuteNonQuery(query, benutzerId);
        }

        /// <summary>
        /// Only assigned licences (0) go back to NULL, so those users can be reassigned later; any
        /// other gesperrt value stays as it is.
        /// </summary>
        public void ResetAllUserLicences()
        {
            LogWriter.Info(Logger, this, "Alle Benutzerlizenzen werden zurückgesetzt.");

            Logger.LogAction(Core.NLog.BrimetoAnalyticsGroups.Logon, m =>
            {
                m.Method = nameof(ResetAllUserLicences);
            });
            var query = @"
UPDATE GBBenutzer
SET gesperrt=NULL
WHERE gesperrt=0;
";
            dbConnector.ExecuteNonQuery(query);
        }

        internal bool ExistsBenutzerMitEditRecht()
        {
            // Same count restricted to users who currently hold a licence.
            var query = selectBenutzerRechtegruppen + @"
AND
GBBenutzer.gesperrt=0
";
            return dbConnector.ExecuteScalar<int>(query) > 0;
        }

        internal bool HasBenutzerEditRecht(int userID)
        {
            // Same count restricted to one user ID, whatever its licence state.
            var query = selectBenutzerRechtegruppen + @"
AND
GBBenutzer.ID=?
";
            return dbConnector.ExecuteScalar<int>(query, userID) > 0;
        }
    }
}
