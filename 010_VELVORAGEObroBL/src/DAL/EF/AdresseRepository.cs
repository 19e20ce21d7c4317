/*
 * Reads and creates address records through an Entity Framework context, and stores user-defined
 * values in the side table GBAdresseUserdaten, whose columns are added when first needed.
 * SetUserdefined normalizes the name and derives a SQL type and a text value from the object. It
 * then ensures the column exists through CreateUserDefinedIfNotExist, widens a too-narrow varchar
 * column for strings, and updates or inserts the row for the address. Create saves the new address
 * before calling AddSuchWörter, which rebuilds the word index and uses adresse.ID. Find and
 * AddSuchWörter both turn the entity into a DataRow with the shared mapper and hand it to the
 * index creator.
 */
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Domain;
using System;
using System.Data;
using System.Data.Entity;
using System.Globalization;
using System.Linq;

namespace VELVORA.GEObüro.DAL.EF
{
    public class AdresseRepository
    {
        private readonly GEObueroModel context;
        /// <summary>
        /// Built once per repository, so the DataTable schema taken from the GBAdresse properties
        /// is reused by every Find and AddSuchWörter call.
        /// </summary>
        private readonly EfDataTableMapper<GBAdresse> mapper;
        private readonly IAdressWortIndexCreator adressWortIndexCreator;

        public AdresseRepository(GEObueroModel context, IAdressWortIndexCreator adressWortIndexCreator)
        {
            this.adressWortIndexCreator = adressWortIndexCreator;
            this.context = context;
            this.mapper = new EfDataTableMapper<GBAdresse>();
        }

        /// <summary>
        /// The returned entity is not tracked, so changes made to it are not written by a later
        /// SaveChanges. No match gives null, and more than one match makes SingleOrDefault throw.
        /// </summary>
        public GBAdresse GetBy(int id)
        {
            return context.GBAdresse
                .AsNoTracking()
                .Where(a => a.ID == id)
                .SingleOrDefault();
        }

        /// <summary>
        /// The name is escaped two ways: quotes are doubled for the string comparison against
        /// COLUMN_NAME, and ']' is doubled for the bracketed identifier. If the column already
        /// exists, nothing changes, even when its type differs from dbType.
        /// </summary>
        public void CreateUserDefinedIfNotExist(string name, string dbType)
        {
            // https://dba.stackexchange.com/questions/1109/safely-adding-a-new-column-only-if-it-does-not-already-exist
            string columnLiteral = name?.Replace("'", "''");
            string quotedName = name?.Replace("]", "]]");
            string add_database_if_not_exists_sql =
            $@"
IF NOT EXISTS(
  SELECT TOP 1 1
  FROM INFORMATION_SCHEMA.COLUMNS
  WHERE 
    [TABLE_NAME] = 'GBAdresseUserdaten'
    AND [COLUMN_NAME] = '{columnLiteral}')
BEGIN
  ALTER TABLE [GBAdresseUserdaten]
    ADD [{quotedName}] {dbType} NULL
END;
";
            context.Database.ExecuteSqlCommand(add_database_if_not_exists_sql);
        }

        /// <summary>
        /// Setzt die Def_ Datenbankfelder
        /// </summary>
        public void SetUserdefined(int adresseId, string name, object value)
        {
            // Dots are removed and spaces become underscores, so "Kunden Nr." maps to the column
            // Kunden_Nr. GetUserdefined applies the same mapping, so both methods reach the same
            // column.
            name = name.Replace(".", "").Replace(" ", "_");

            string val = GetDbValue(value);
            string type = GetDbType(value);

            CreateUserDefinedIfNotExist(name, type);
            string quotedName = name.Replace("]", "]]");
            // A string longer than its varchar column would not fit, so the column is widened
            // first. For example, an existing varchar(50) with a 60-character value has 50 between
            // 1 and 59, so it becomes varchar(60). varchar(max) reports length -1 and is left
            // alone.
            if (value is string)
            {
                string widenSql = $@"
IF EXISTS(
  SELECT TOP 1 1
  FROM INFORMATION_SCHEMA.COLUMNS
  WHERE 
    [TABLE_NAME] = 'GBAdresseUserdaten'
    AND [COLUMN_NAME] = @p0
    AND [DATA_TYPE] = 'varchar'
    AND [CHARACTER_MAXIMUM_LENGTH] BETWEEN 1 AND @p1)
BEGIN
  ALTER TABLE [GBAdresseUserdaten]
    ALTER COLUMN [{quotedName}] {type} NULL
END;
";
                // The upper bound is the length minus one, so columns already at least as wide as
                // the value are not altered.
                context.Database.ExecuteSqlCommand(widenSql, name, ((string)value).Length - 1);
            }
            // https://stackoverflow.com/questions/18887417/set-value-of-an-field-if-it-exists-and-insert-it-otherwise
            string sql =
                $@"
IF EXISTS(
  SELECT _#Adresse
  FROM GBAdresseUserdaten
  WHERE _#Adresse = {adresseId})
BEGIN
	UPDATE [GBAdresseUserdaten] 
	SET [{quotedName}]=@p0
	WHERE _#Adresse={adresseId};
END
ELSE
BEGIN
	INSERT [GBAdresseUserdaten] (_#Adresse,[{quotedName}])
	VALUES ({adresseId},@p0);
END;
";

            // The value goes in as parameter @p0 and SQL Server converts the text to the column
            // type. The address ID is an int, so it is written into the statement directly.
            context.Database.ExecuteSqlCommand(sql, val);
        }

        /// <summary>
        /// Gibt einen Wert als String zurück.
        /// </summary>
        public string GetUserdefined(int adresseId, string name)
        {
            name = name.Replace(".", "").Replace(" ", "_");
            string quotedName = name.Replace("]", "]]");

            // The cast lets any column type be read back as a string, so a bit comes back as "1"
            // or "0". The result is null when the address has no row or the stored value is NULL.
            string cmd = $@"SELECT CAST([{quotedName}] AS nvarchar(max))
  FROM GBAdresseUserdaten
  WHERE _#Adresse = {adresseId}";

            return context.Database.SqlQuery<string>(cmd).FirstOrDefault();
        }

        /// <summary>
        /// Gives the type used when the column is first created. A null value matches none of the
        /// checks and gets varchar(max).
        /// </summary>
        private string GetDbType(object value)
        {
            if (value is bool) return "bit";
            // Width is at least 50, or the value's length if longer; a 120-character string
            // creates varchar(120). A narrower existing varchar column is widened before storing.
            if (value is string) return $"varchar({Math.Max(50, value.ToString().Length)})";
            if (value is int) return "INT";

            // Types other than bool, string and int are stored as invariant text.
            return "varchar(max)";
        }

        private string GetDbValue(object value)
        {
            // Other non-null values are converted with the invariant culture, so a double 3.5 is
            // stored as "3.5" and not "3,5". A null value stays null.
            if (value is bool) return (bool)value ? "1" : "0";
            if (value is string || value is int) return value.ToString();

            return value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public GBAdresse Create(string vorname, string nachname, string firma, string straße, string hausnr, string plz, string ort, string telefon)
        {
            GBAdresse gb = new GBAdresse()
            {
                Vorname = vorname,
                Nachname = nachname,
                Firma = firma,
                Strasse = straße,
                Hausnr = hausnr,
                PLZ = plz,
                Ort = ort,
            };

            // The phone number is always stored as a communication entry of type 0, with Wert and
            // C_Wert both set, even when it is null or empty.
            GBAdresseKommunikation kommTelefon = new GBAdresseKommunikation()
            {
                Typ = 0, /* Telefon */
                Wert = telefon,
                C_Wert = telefon
            };
            gb.GBAdresseKommunikation.Add(kommTelefon);

            context.GBAdresse.Add(gb);
            context.SaveChanges();

            AddSuchWörter(gb, context);

            return gb;
        }

        public int[] Find(GBAdresse adresse)
        {
            var adressRow = mapper.CreateRowFor(adresse);
            return adressWortIndexCreator.Find(adressRow);
        }

        /// <summary>
        /// Existing index rows for the address are deleted first, so calling this again replaces
        /// the entries instead of duplicating them. It runs on the dbContext passed in, not on the
        /// repository's own context.
        /// </summary>
        public void AddSuchWörter(GBAdresse adresse, GEObueroModel dbContext)
        {
            dbContext.Database.ExecuteNonQuery($"DELETE GBAdresseWortIndex WHERE #Adresse={adresse.ID}");
            var adressRow = mapper.CreateRowFor(adresse);
            var sql = adressWortIndexCreator.GenerateInsertStatement(adressRow, adresse.ID);
            dbContext.Database.ExecuteNonQuery(sql);
        }
    }
}
