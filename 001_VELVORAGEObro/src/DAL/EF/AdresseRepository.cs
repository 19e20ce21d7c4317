/*
 * Reads and writes address records through the Entity Framework context and through raw SQL on the
 * same database. User-defined fields are columns of GBAdresseUserdaten, with one row per address
 * keyed by _#Adresse. SetUserdefined normalizes the field name, creates or widens the column to
 * suit the value's type, and then upserts the value. GetUserdefined applies the same name rule and
 * reads the value back as text. Create saves a new address and then rebuilds its search-word
 * index, and Find turns an entity into a row through the same mapper to query that index.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Data.Entity;
using System.Data.OleDb;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Domain;
using VELVORA.Core.Contracts.DI;
using VELVORA.Core.Extensions;
using AdresseKommunikationsTyp = VELVORA.GEObüro.Contracts.Data.Kommunikationstyp;

namespace VELVORA.GEObüro.DAL.EF
{
    [ScopedComponentService(typeof(AdresseRepository))]
    public class AdresseRepository
    {
        public AdresseRepository(GEObueroModel context, IAdressWortIndexCreator adressWortIndexCreator)
        {
            this.adressWortIndexCreator = adressWortIndexCreator;
            this.context = context;
            this.mapper = new EfDataTableMapper<GBAdresse>();
        }

        public GBAdresse GetBy(int id)
        {
            // AsNoTracking returns a detached entity, so changes to it are not saved through this
            // context. SingleOrDefault yields null for an unknown ID.
            return this.context.GBAdresse.AsNoTracking().Where(a => a.ID == id).SingleOrDefault();
        }

        /// <summary>
        /// Erzeugt eine Spalte in der Adressenerweiterungstabelle, falls diese noch nicht exisitiert.
        /// </summary>
        /// <param name="name">Name der hinzuzufügenden Spalte.</param>
        /// <param name="dbType">Bezeichnung des Datenbankdatentyps, z. B. "bit".</param>
        public void CreateUserDefinedIfNotExist(string name, string dbType)
        {
            // The name is used in two places: inside a string literal, where single quotes are
            // doubled, and as a bracketed column identifier, where closing brackets are doubled.
            var columnLiteral = name?.Replace("'", "''");
            var columnIdentifier = name?.Replace("]", "]]");
            string statement = $@"
IF NOT EXISTS(
  SELECT TOP 1 1
  FROM INFORMATION_SCHEMA.COLUMNS
  WHERE 
    [TABLE_NAME] = 'GBAdresseUserdaten'
    AND [COLUMN_NAME] = '{columnLiteral}')
BEGIN
  ALTER TABLE [GBAdresseUserdaten]
    ADD [{columnIdentifier}] {dbType} NULL
END;
";
            this.context.Database.ExecuteSqlCommand(statement);
        }

        public void SetUserdefined(int adresseId, string name, object value)
        {
            // Dots are dropped and spaces become underscores, so "Kd. Nr" becomes "Kd_Nr".
            // GetUserdefined applies the same rule, so both methods reach the same column.
            name = name.Replace(".", "").Replace(" ", "_");

            var dbValue = GetDbValue(value);
            var dbType = GetDbType(value);

            // This call only adds a missing column, and an existing column keeps its type. Strings
            // therefore get the separate widening step below.
            this.CreateUserDefinedIfNotExist(name, dbType);

            var columnIdentifier = name.Replace("]", "]]");

            // A narrower existing varchar column is widened first, or the value would not fit.
            if (value is string)
            {
                string widenStatement = $@"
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
    ALTER COLUMN [{columnIdentifier}] {dbType} NULL
END;
";
                // @p1 is the length minus one, so only a column shorter than the value is altered.
                // For example, a 60-character value matches columns of length 1 to 59 and turns
                // them into varchar(60). A 30-character value widens short columns to varchar(50).
                // varchar(max) reports length -1 and so is never in the range.
                this.context.Database.ExecuteSqlCommand(widenStatement, name, ((string)value).Length - 1);
            }

            // Update if there is already a row, Insert, if not
            string statement = $@"
IF EXISTS(
  SELECT _#Adresse
  FROM GBAdresseUserdaten
  WHERE _#Adresse = {adresseId})
BEGIN
	UPDATE [GBAdresseUserdaten] 
	SET [{columnIdentifier}]=@p0
	WHERE _#Adresse={adresseId};
END
ELSE
BEGIN
	INSERT [GBAdresseUserdaten] (_#Adresse,[{columnIdentifier}])
	VALUES ({adresseId},@p0);
END;
";
            // The value is passed as parameter @p0, while the address ID is written into the text.
            // IF EXISTS chooses between UPDATE and INSERT, so each address keeps a single row.
            this.context.Database.ExecuteSqlCommand(statement, dbValue);
        }

        public string GetUserdefined(int adresseId, string name)
        {
            name = name.Replace(".", "").Replace(" ", "_");
            string query = $@"SELECT CAST([{name.Replace("]", "]]")}] AS nvarchar(max))
  FROM GBAdresseUserdaten
  WHERE _#Adresse = {adresseId}";
            // The cast to nvarchar(max) lets a column of any type be read as a string. The result
            // is null when the address has no row or the column holds NULL.
            return this.context.Database.SqlQuery<string>(query).FirstOrDefault();
        }

        private string GetDbType(object value)
        {
            // Strings get at least 50 characters, so "abc" gives varchar(50) and a 120-character
            // string gives varchar(120).
            if (value is bool)
                return "bit";
            else if (value is string)
                return $"varchar({Math.Max(50, value.ToString().Length)})";
            else if (value is int)
                return "INT";
            // Types other than bool, string and int are stored as invariant text.
            return "varchar(max)";
        }

        private string GetDbValue(object value)
        {
            // Booleans become "0" or "1" to fit the bit column. A null value stays null and is
            // written as NULL.
            if (value is bool)
                return ((bool) value) == false ? "0" : "1";
            else if (value is string || value is int)
                return value.ToString();
            return value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public GBAdresse Create(string vorname, string nachname, string firma, string straße, string hausnr, string plz,
            string ort, string telefon)
        {
            var adresse = new GBAdresse
            {
                Vorname = vorname,
                Nachname = nachname,
                Firma = firma,
                Strasse = straße,
                Hausnr = hausnr,
                PLZ = plz,
                Ort = ort,
            };
            var adresseKommunikation = new GBAdresseKommunikation()
            {
                Typ = (int)AdresseKommunikationsTyp.Telefon,
                Wert = telefon,
                C_Wert = telefon,
                
            };
            adresse.GBAdresseKommunikation.Add(adresseKommunikation);

            this.context.GBAdresse.Add(adresse);
            // SaveChanges assigns adresse.ID, which the index rebuild below needs.
            this.context.SaveChanges();
            AddSuchWörter(adresse, context);
            return adresse;
        }

        public int[] Find(GBAdresse adresse)
        {
            var row = this.mapper.CreateRowFor(adresse);
            return this.adressWortIndexCreator.Find(row);
        }

        public void AddSuchWörter(GBAdresse adresse, GEObueroModel dbContext)
        {
            // Zuvor vorhandene Suchwörter löschen
            dbContext.Database.ExecuteNonQuery($"DELETE GBAdresseWortIndex WHERE #Adresse={adresse.ID}");

            var row = this.mapper.CreateRowFor(adresse);
            var insertStatement = this.adressWortIndexCreator.GenerateInsertStatement(row, adresse.ID);
            dbContext.Database.ExecuteNonQuery(insertStatement);
        }


        private readonly EfDataTableMapper<GBAdresse> mapper;
        private readonly IAdressWortIndexCreator adressWortIndexCreator;
        private readonly GEObueroModel context;
    }
}
