/*
 * Reads and writes orders through an Entity Framework context, using raw SQL on the same database
 * where needed. Orders are created from an order type, copied into numbered sections along with
 * their parcel rows, and given user-defined fields. Those fields are columns of a separate table
 * that are added or widened on demand. Section creation and user-defined fields run their SQL at
 * once, while CreateBy only adds the entity for a later save.
 */
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.Domain;
using System;
using System.Data.Entity;
using System.Linq;
using System.Data.Entity.Validation;
using System.Globalization;

namespace VELVORA.GEObüro.DAL.EF
{
    public class AuftragRepository : IAuftragRepository
    {
        private readonly GEObueroModel context;

        public AuftragRepository(GEObueroModel context)
        {
            this.context = context;
        }

        public GBAuftrag CreateBy(string nummer, int auftragsartId, string betreff = null)
        {
            // First throws when the order type ID is unknown; the type's name becomes the subject
            // when no betreff is given.
            var name = context.GBAuftragsart.First(a => a.ID == auftragsartId).Name;
            var result = context.GBAuftrag.Create();
            result.Nummer = nummer;
            result.C_Auftragsart = auftragsartId;
            result.Betreff = betreff ?? name;
            // The hourly rate is the first ID the rate table returns, and the company is taken
            // from the order type.
            result.C_Stundensatz = context.GBStundensatz.Select(s => s.ID).First();
            result.C_Firma = context.GBAuftragsart.Where(a => a.ID == auftragsartId).Select(a => a.C_Firma).Single();
            return context.GBAuftrag.Add(result);
        }

        public bool Exist(string nummer)
        {
            // Only main orders count, since sections carry an Abschnitt value; SingleOrDefault
            // throws if several main orders share the number.
            var find = context.GBAuftrag
                .Where(a => a.Nummer == nummer && a.Abschnitt == null)
                .SingleOrDefault();
            return find != null;
        }

        public GBAuftrag Get(int id)
        {
            return context.GBAuftrag.FirstOrDefault(a => a.ID == id);
        }

        public string GetAuftragsNummer(DateTime gesperrtDate, int auftragsID)
        {
            // Yields the number only when the order's gesperrt_seit lies after gesperrtDate,
            // otherwise null.
            var value = context.GBAuftrag
                .Where(a => a.ID == auftragsID && gesperrtDate < a.gesperrt_seit)
                .Select(a => a.Nummer)
                .SingleOrDefault();
            return value;
        }

        public GBAuftrag CreateAbschnittFor(int auftragsId)
        {
            // The section row must exist before its parcel rows can refer to its new ID, so the
            // two inserts run in this order.
            var abschnittAuftragId = InsertAbschnittFor(auftragsId);
            InsertAbschnittsGemarkungFor(abschnittAuftragId, auftragsId);
            context.SaveChanges();
            return context.GBAuftrag.FirstOrDefault(a => a.ID == abschnittAuftragId);
        }

        private int InsertAbschnittFor(int auftragsId)
        {
            // Copies the order row into a temp table and sets Abschnitt to one past this main
            // order's highest section, so sections 1 and 2 give 3 and none gives 1. It clears the
            // lock, archive, fixed-price and storage fields and links the copy to the main order.
            // Dropping id lets the insert draw a new identity, which the final select returns.
            var sql = @"
select *
into #1
from gbauftrag where id={0};                

update #1
set abschnitt=
	(
		select isnull (max(abschnitt)+1,1) a
		from gbauftrag
		where #auftrag#hauptauftrag={0});

update #1
set
	gesperrt_seit=null,
	korrespondenznr=0,
	archiviert=0,
	festpreis=null,
	#Lagerort=null,
	#auftrag#hauptauftrag={0};

alter table #1
drop column id;

insert into gbauftrag
select *
from #1;

drop table #1;

select coalesce(Scope_Identity(),@@IDENTITY);
";
            sql = string.Format(sql, auftragsId);
            // The identity comes back as decimal, hence the decimal query and the conversion to
            // int.
            var abschnittAuftragId = context.Database.SqlQuery<decimal>(sql).FirstOrDefault();
            context.SaveChanges();
            return Convert.ToInt32(abschnittAuftragId);
        }

        private void InsertAbschnittsGemarkungFor(int abschnittId, int auftragsId)
        {
            // Duplicates every parcel row of the source order under the new section ID.
            var insertGemarkungSql = string.Format(@"
					INSERT INTO GBAuftragGemarkung (#auftrag,#gemarkung,flur,flurstück,#adresse, #Flurstücksinfo) 
					SELECT {0},#gemarkung,flur,flurstück,#adresse, #Flurstücksinfo FROM GBAuftragGemarkung WHERE #auftrag={1};
				", abschnittId, auftragsId);
            context.Database.ExecuteSqlCommand(insertGemarkungSql);
        }

        public void CreateUserDefinedIfNotExist(string name, string dbType)
        {
            // The column is added as nullable only when INFORMATION_SCHEMA shows no column of this
            // name in GBAuftragUserdaten, so repeated calls change nothing.
            var sql = @"
IF NOT EXISTS(
  SELECT TOP 1 1
  FROM INFORMATION_SCHEMA.COLUMNS
  WHERE 
    [TABLE_NAME] = 'GBAuftragUserdaten'
    AND [COLUMN_NAME] = @p0)
BEGIN
  ALTER TABLE [GBAuftragUserdaten]
    ADD " + QuoteIdentifier(name) + " " + dbType + @" NULL
END;
";
            context.Database.ExecuteSqlCommand(sql, name ?? string.Empty);
        }

        public void SetUserdefined(int auftragId, string name, object value)
        {
            // Dots are removed and spaces become underscores, so "Plan Nr." maps to column
            // Plan_Nr; GetUserdefined applies the same mapping.
            name = name.Replace(".", "").Replace(" ", "_");
            var dbValue = GetDbValue(value);
            // Value types other than bool, string and int are stored as invariant text.
            var dbType = GetDbType(value);
            CreateUserDefinedIfNotExist(name, dbType);
            var column = QuoteIdentifier(name);
            if (value is string)
            {
                // A varchar column narrower than the value is widened first.
                var widenSql = @"
IF EXISTS(
  SELECT TOP 1 1
  FROM INFORMATION_SCHEMA.COLUMNS
  WHERE 
    [TABLE_NAME] = 'GBAuftragUserdaten'
    AND [COLUMN_NAME] = @p0
    AND [DATA_TYPE] = 'varchar'
    AND [CHARACTER_MAXIMUM_LENGTH] BETWEEN 1 AND @p1)
BEGIN
  ALTER TABLE [GBAuftragUserdaten]
    ALTER COLUMN " + column + " " + dbType + @" NULL
END;
";
                // Passing length minus one widens only columns strictly narrower than the value:
                // an 80-character value turns varchar(50) into varchar(80), while varchar(80)
                // stays.
                context.Database.ExecuteSqlCommand(widenSql, name, ((string)value).Length - 1);
            }
            // The row keyed by the order ID is updated when it exists and inserted otherwise, with
            // the value bound as @p0.
            var sql = $@"
IF EXISTS(
  SELECT _#Auftrag
  FROM GBAuftragUserdaten
  WHERE _#Auftrag = {auftragId})
BEGIN
	UPDATE [GBAuftragUserdaten] 
	SET {column}=@p0
	WHERE _#Auftrag={auftragId};
END
ELSE
BEGIN
	INSERT [GBAuftragUserdaten] (_#Auftrag,{column})
	VALUES ({auftragId},@p0);
END;
";
            context.Database.ExecuteSqlCommand(sql, dbValue);
        }

        public string GetUserdefined(int auftragId, string name)
        {
            name = name.Replace(".", "").Replace(" ", "_");
            // The column is read as text whatever its type; when the order has no row, the result
            // is null.
            var sql = $@"SELECT CONVERT(varchar(max), {QuoteIdentifier(name)})
  FROM GBAuftragUserdaten
  WHERE _#Auftrag = {auftragId}";
            return context.Database.SqlQuery<string>(sql).FirstOrDefault();
        }

        private static string QuoteIdentifier(string name)
        {
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }

        private string GetDbType(object value)
        {
            if (value is bool)
                return "bit";
            if (value is string)
                return $"varchar({Math.Max(50, value.ToString().Length)})";
            if (value is int)
                return "INT";
            return "varchar(max)";
        }

        private string GetDbValue(object value)
        {
            if (value is bool)
                return ((bool)value) ? "1" : "0";
            if (value is string || value is int)
                return value.ToString();
            return value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public bool IsTätigkeitsartErlaubt(int auftragId, int tätigkeitsartId)
        {
            var sql = $@"
SELECT COUNT(a.ID) Anzahl
FROM GBAuftrag a
JOIN GBAuftragsartTätigkeitsart at ON a.#Auftragsart=at.#Auftragsart
WHERE at.#Tätigkeitsart={tätigkeitsartId} AND a.ID={auftragId};
";
            // Returns true only when the count is zero, that is when no link exists between the
            // order's type and this activity type.
            var ungleich0 = context.Database.SqlQuery<int>(sql).Single();
            return ungleich0 == 0;
        }
    }
}
