/*
 * Creates new Abschnitt records by building SQL text and running it either through the injected
 * connector or through the Database of an optional GEObueroModel. InsertAbschnittFor copies an
 * existing GBAuftrag row into a new row with a fresh identity and returns that id.
 * InsertAbschnittsGemarkungFor copies the GBAuftragGemarkung rows of one Auftrag to another.
 * InsertAbschnittsVorgangFor adds one GBVorgang row for an Auftrag.
 */
using System;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Domain;

namespace VELVORA.GEObüro.DAL {
    public class AbschnittRepository {
        private readonly IDbConnector connector;

        public AbschnittRepository(IDbConnector connector) {
            this.connector = connector;
        }

        public void InsertAbschnittsVorgangFor(int newAuftragsId, int vorgangsart, int benutzer) {
            // Datum and _erzeugt both get the current time, converted to Central European Standard
            // Time and cut to whole seconds by datetime2(0).
            string sql = $@"
INSERT INTO GBVorgang (#Auftrag, #Vorgangsart, Datum, _erzeugt, #benutzer#bearbeiter)
VALUES ({newAuftragsId}, {vorgangsart}, " + "CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'), CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')" + $", {benutzer});";

            connector.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// Neue Abschnitte / Flurstücke erzeugen
        /// </summary>
        public void InsertAbschnittsGemarkungFor(int newAuftragsId, int auftragsId, GEObueroModel dbContext = null) {
            string sql = $@"
					INSERT INTO GBAuftragGemarkung (#auftrag,#gemarkung,flur,flurstück,#adresse, #Flurstücksinfo) 
					SELECT {newAuftragsId},#gemarkung,flur,flurstück,#adresse, #Flurstücksinfo FROM GBAuftragGemarkung WHERE #auftrag={auftragsId};
				";

            // When a model is passed, the statement runs on that model's database instead of on
            // the connector.
            if (dbContext != null) {
                dbContext.Database.ExecuteNonQuery(sql);
            }
            else {
                connector.ExecuteNonQuery(sql);
            }
        }

        public int InsertAbschnittFor(int auftragsId, int? nummer = null, string name = null, int? auftragsartId = null, string betreff = null, string lage = null, GEObueroModel model = null) {
            // Without a number, SQL picks the next one as max(abschnitt)+1 over rows whose
            // #auftrag#hauptauftrag is auftragsId, or 1 if there are none; existing 1 and 2 give
            // 3.
            string abschnitt = nummer != null ? $"Abschnitt={nummer}" : $@"Abschnitt=(
	select isnull (max(abschnitt)+1,1) a
	from gbauftrag
	where #auftrag#hauptauftrag={auftragsId}
)";

            // Each optional value adds one more SET assignment, and single quotes are doubled so
            // that O'Brien becomes O''Brien inside the literal.
            if (!string.IsNullOrEmpty(name)) {
                abschnitt += ", Abschnittname='" + name.Replace("'", "''") + "' ";
            }
            if (auftragsartId != null) {
                abschnitt += $", #Auftragsart={auftragsartId} ";
            }
            if (!string.IsNullOrEmpty(betreff)) {
                abschnitt += ", Betreff='" + betreff.Replace("'", "''") + "' ";
            }
            if (!string.IsNullOrEmpty(lage)) {
                abschnitt += ", Lage='" + lage.Replace("'", "''") + "' ";
            }

            // The source row is copied into the temp table #1, the assignments are applied, and
            // the lock, archive, fixed price and Lagerort fields are reset. The id column is
            // dropped so that the insert gets a new identity; the insert relies on #1's remaining
            // columns lining up with gbauftrag's columns.
            string sql = @"
select *
into #1
from gbauftrag
where id={0};

update #1
set {1};

update #1
set gesperrt_seit=null,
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

            sql = string.Format(sql, auftragsId, abschnitt);

            // The new row's id comes from coalesce(Scope_Identity(), @@IDENTITY) and is converted
            // to int on either path.
            if (model != null) {
                return Convert.ToInt32(model.Database.ExecuteScalar(sql));
            }
            else {
                return connector.ExecuteScalar<int>(sql);
            }
        }
    }
}
