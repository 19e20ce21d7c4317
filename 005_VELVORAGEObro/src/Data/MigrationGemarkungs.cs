/*
 * Provides two migration steps for the Gemarkung hierarchy of Land, Bezirk, Kreis and Gemeinde.
 * The first step creates the level tables and the address link tables, adds columns to GBGemarkung
 * and creates views that resolve each row's ancestor levels. The second step fills Land and
 * Gemeinde from the existing GBGemarkung rows, links every Gemarkung and drops the old Gemeinde
 * column. FillMigrationDictionary registers both factories under fixed GUID keys, table creation
 * first, because the fill step writes into the new tables and columns.
 */
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.Data.OleDb;

using VELVORA.GEObüro.Gemarkungen;
using System;
using System.Linq;
using System.Text;

namespace VELVORA.GEObüro.Data
{
    class MigrationGemarkungs : IMigration
    {
        /// <summary>
        /// Each level row may point to at most one parent level, as the CHECK constraints require.
        /// GBGemarkung may likewise point to at most one of the four levels, so ancestors have to
        /// be resolved through the views. The composite keys on the address tables stop the same
        /// address and type from being linked twice to one level.
        /// </summary>
        private const string createTables = @"

CREATE TABLE dbo.GBGemarkungsLand(
	ID int not null IDENTITY PRIMARY KEY,
	Name varchar(100)
);

CREATE TABLE dbo.GBGemarkungsBezirk(
	ID int not null IDENTITY PRIMARY KEY,
	#GemarkungsLand int REFERENCES GBGemarkungsLand(ID),
	Name varchar(100)
);

CREATE TABLE dbo.GBGemarkungsKreis(
	ID int not null IDENTITY PRIMARY KEY,
	#GemarkungsLand int REFERENCES GBGemarkungsLand(ID),
	#GemarkungsBezirk int REFERENCES GBGemarkungsBezirk(ID),
	Name varchar(100),
	CONSTRAINT lbcheck CHECK (#GemarkungsLand is null AND #GemarkungsBezirk is NULL 
										OR #GemarkungsBezirk is not null AND #GemarkungsLand is NULL
										or #GemarkungsLand is not null AND #GemarkungsBezirk is NULL)
);

CREATE TABLE dbo.GBGemarkungsGemeinde(
	ID int not null IDENTITY PRIMARY KEY,
	#GemarkungsLand int REFERENCES GBGemarkungsLand(ID),
	#GemarkungsBezirk int REFERENCES GBGemarkungsBezirk(ID),
	#GemarkungsKreis int REFERENCES GBGemarkungsKreis(ID),
	Name varchar(100),
	CONSTRAINT lbkcheck CHECK (#GemarkungsLand IS NULL AND #GemarkungsBezirk IS NULL AND #GemarkungsKreis IS NULL
										OR #GemarkungsBezirk IS NOT NULL AND #GemarkungsLand IS NULL AND #GemarkungsKreis IS NULL
										OR #GemarkungsLand IS NOT NULL AND #GemarkungsBezirk IS NULL AND #GemarkungsKreis IS NULL
										OR #GemarkungsKreis IS NOT NULL AND #GemarkungsBezirk IS NULL AND #GemarkungsLand IS NULL)
);

ALTER TABLE GBGemarkung 
ADD 
Rechtswert FLOAT, 
Hochwert FLOAT,
#GemarkungsLand int REFERENCES GBGemarkungsLand(ID),
#GemarkungsBezirk int REFERENCES GBGemarkungsBezirk(ID),
#GemarkungsKreis int REFERENCES GBGemarkungsKreis(ID),
#GemarkungsGemeinde int REFERENCES GBGemarkungsGemeinde(ID),
CONSTRAINT lbkgcheck CHECK (#GemarkungsLand IS NULL AND #GemarkungsBezirk IS NULL AND #GemarkungsKreis IS NULL AND #GemarkungsGemeinde IS NULL 
										OR #GemarkungsBezirk IS NOT NULL AND #GemarkungsLand IS NULL AND #GemarkungsKreis IS NULL AND #GemarkungsGemeinde IS NULL 
										OR #GemarkungsLand IS NOT NULL AND #GemarkungsBezirk IS NULL AND #GemarkungsKreis IS NULL AND #GemarkungsGemeinde IS NULL 
										OR #GemarkungsKreis IS NOT NULL AND #GemarkungsBezirk IS NULL AND #GemarkungsLand IS NULL AND #GemarkungsGemeinde IS NULL 
										OR #GemarkungsGemeinde IS NOT NULL AND #GemarkungsBezirk IS NULL AND #GemarkungsLand IS NULL AND #GemarkungsKreis IS NULL );

CREATE TABLE dbo.GBGemarkungsLandAdresse(
	#GemarkungsLand int NOT NULL REFERENCES GBGemarkungsLand(ID),
	#Adresse int NOT NULL REFERENCES GBAdresse(ID),	
	#Adresstyp int NOT NULL REFERENCES GBAdresstyp(ID),
	CONSTRAINT gla_pk PRIMARY KEY (#GemarkungsLand,#Adresse,#Adresstyp)
);

CREATE TABLE dbo.GBGemarkungsBezirkAdresse(
	#GemarkungsBezirk int NOT NULL REFERENCES GBGemarkungsBezirk(ID),
	#Adresse int NOT NULL REFERENCES GBAdresse(ID),	
	#Adresstyp int NOT NULL REFERENCES GBAdresstyp(ID),	
	CONSTRAINT gba_pk PRIMARY KEY (#GemarkungsBezirk,#Adresse,#Adresstyp)
);

CREATE TABLE dbo.GBGemarkungsKreisAdresse(
	#GemarkungsKreis int NOT NULL REFERENCES GBGemarkungsKreis(ID),
	#Adresse int NOT NULL REFERENCES GBAdresse(ID),	
	#Adresstyp int NOT NULL REFERENCES GBAdresstyp(ID),
	CONSTRAINT gka_pk PRIMARY KEY (#GemarkungsKreis,#Adresse,#Adresstyp)
);

CREATE TABLE dbo.GBGemarkungsGemeindeAdresse(
	#GemarkungsGemeinde int NOT NULL REFERENCES GBGemarkungsGemeinde(ID),
	#Adresse int NOT NULL REFERENCES GBAdresse(ID),	
	#Adresstyp int NOT NULL REFERENCES GBAdresstyp(ID),	
	CONSTRAINT gga_pk PRIMARY KEY (#GemarkungsGemeinde,#Adresse,#Adresstyp)
);
";

        /// <summary>
        /// For each Gemarkung, walks up from Gemeinde to Kreis to Bezirk and fills in missing
        /// ancestors. COALESCE keeps a directly stored value ahead of an inherited one. Example:
        /// Gemarkung 9 points only to Gemeinde 5, Gemeinde 5 points to Kreis 3, Kreis 3 to Bezirk 2
        /// and Bezirk 2 to Land 1; the view row is then (1, 2, 3, 5, 9).
        /// </summary>
        private const string CreateViewGemarkung=@"
CREATE VIEW dbo.GBGemarkungsLinks AS
WITH Link1
AS
(
	SELECT COALESCE(E.#GemarkungsLand, D.#GemarkungsLand) AS #GemarkungsLand
		,COALESCE(E.#GemarkungsBezirk, D.#GemarkungsBezirk) AS #GemarkungsBezirk
		,COALESCE(E.#GemarkungsKreis, D.#GemarkungsKreis) AS #GemarkungsKreis
		,E.#GemarkungsGemeinde 
		,E.ID AS #Gemarkung
	FROM GBGemarkung E
		LEFT JOIN GBGemarkungsGemeinde D
			ON E.#GemarkungsGemeinde = D.ID
)
,Link2
AS
(
	SELECT COALESCE(L.#GemarkungsLand, C.#GemarkungsLand) AS #GemarkungsLand
		,COALESCE(L.#GemarkungsBezirk, C.#GemarkungsBezirk) AS #GemarkungsBezirk
		,L.#GemarkungsKreis
		,L.#GemarkungsGemeinde
		,L.#Gemarkung
	FROM Link1 L
		LEFT JOIN GBGemarkungsKreis C
			ON L.#GemarkungsKreis = C.ID
)
SELECT COALESCE(L.#GemarkungsLand, B.#GemarkungsLand) AS #GemarkungsLand
	,L.#GemarkungsBezirk
	,L.#GemarkungsKreis
	,L.#GemarkungsGemeinde
	,L.#Gemarkung
FROM Link2 L
	LEFT JOIN GBGemarkungsBezirk B
		ON L.#GemarkungsBezirk = B.ID;
";

        /// <summary>
        /// Gathers for each Gemarkung the addresses attached at any level above it or to the
        /// Gemarkung itself. It depends on GBGemarkungsLinks, and UNION removes duplicate rows.
        /// </summary>
        private const string CreateViewAdresse = @"
CREATE VIEW dbo.GBLinkGemarkungAdresse AS
select GBGemarkungsLinks.#Gemarkung
, #Adresse
, #Adresstyp
from GBGemarkungsLinks
join GBGemarkungsLandAdresse on GBGemarkungsLandAdresse.#GemarkungsLand = GBGemarkungsLinks.#GemarkungsLand

union

select GBGemarkungsLinks.#Gemarkung
, #Adresse
, #Adresstyp
from GBGemarkungsLinks
join GBGemarkungsBezirkAdresse on GBGemarkungsBezirkAdresse.#GemarkungsBezirk = GBGemarkungsLinks.#GemarkungsBezirk

union

select GBGemarkungsLinks.#Gemarkung
, #Adresse
, #Adresstyp
from GBGemarkungsLinks
join GBGemarkungsKreisAdresse on GBGemarkungsKreisAdresse.#GemarkungsKreis = GBGemarkungsLinks.#GemarkungsKreis

union

select GBGemarkungsLinks.#Gemarkung
, #Adresse
, #Adresstyp
from GBGemarkungsLinks
join GBGemarkungsGemeindeAdresse on GBGemarkungsGemeindeAdresse.#GemarkungsGemeinde = GBGemarkungsLinks.#GemarkungsGemeinde

union

select GBGemarkungsLinks.#Gemarkung
, #Adresse
, #Adresstyp
from GBGemarkungsLinks
join GBGemarkungAdresse on GBGemarkungAdresse.#Gemarkung = GBGemarkungsLinks.#Gemarkung;";

        /// <summary>
        /// Same resolution as GBGemarkungsLinks, but starting from each Gemeinde: its Kreis can
        /// supply Land and Bezirk, and the Bezirk can supply Land.
        /// </summary>
        private const string CreateViewGemeinde = @"
CREATE VIEW dbo.GBGemarkungsGemeindeLinks AS
WITH Link1
AS
(
	SELECT D.#GemarkungsLand,
		D.#GemarkungsBezirk,
		D.#GemarkungsKreis,
		D.ID AS #GemarkungsGemeinde 		
	FROM GBGemarkungsGemeinde D
)
,Link2
AS
(
	SELECT COALESCE(L.#GemarkungsLand, C.#GemarkungsLand) AS #GemarkungsLand
		,COALESCE(L.#GemarkungsBezirk, C.#GemarkungsBezirk) AS #GemarkungsBezirk
		,L.#GemarkungsKreis
		,L.#GemarkungsGemeinde		
	FROM Link1 L
		left JOIN GBGemarkungsKreis C
			ON L.#GemarkungsKreis = C.ID
)
SELECT COALESCE(L.#GemarkungsLand, B.#GemarkungsLand) AS #GemarkungsLand
	,L.#GemarkungsBezirk
	,L.#GemarkungsKreis
	,L.#GemarkungsGemeinde	
FROM Link2 L
	left JOIN GBGemarkungsBezirk B
		ON L.#GemarkungsBezirk = B.ID;
";

        /// <summary>
        /// Starts from each Kreis; only its Bezirk can supply a missing Land.
        /// </summary>
        private const string CreateViewKreis = @"
CREATE VIEW dbo.GBGemarkungsKreisLinks AS
WITH Link2
AS
(
	SELECT C.#GemarkungsLand
		,C.#GemarkungsBezirk
		,C.ID as #GemarkungsKreis		
	FROM GBGemarkungsKreis C
)
SELECT COALESCE(L.#GemarkungsLand, B.#GemarkungsLand) AS #GemarkungsLand
	,L.#GemarkungsBezirk
	,L.#GemarkungsKreis
FROM Link2 L
	left JOIN GBGemarkungsBezirk B
		ON L.#GemarkungsBezirk = B.ID;
";

        /// <summary>
        /// Moves the text Gemeinde and the Land encoded in the key of GBGemarkung rows into the new
        /// level tables. The steps in ProcessMigration must run in the order given.
        /// </summary>
        public class LandGemeindeMigrationItem : MigrationItem
        {
            public LandGemeindeMigrationItem(Guid guid) : base(guid, "Länder und Gemeinden migrieren.") { }

            /// <summary>
            /// Inserts one Land per distinct CASE result, including 'Undefiniert' if any key
            /// matches no prefix.
            /// </summary>
            private void InsertLänder(string länderCase)
            {
                var insertQuery = @"
INSERT INTO GBGemarkungsLand (Name)
SELECT Distinct {0} as Name 
FROM GBGemarkung a";
                insertQuery = string.Format(insertQuery, länderCase);
                GBDB.Instance.CreateCommand(insertQuery).ExecuteNonQuery();
            }

            /// <summary>
            /// Builds a SQL CASE expression that maps the two-digit prefix of a six-character
            /// Schlüssel to an enum name, by the name's position. Index 0 matches '01' and index 2
            /// matches '03', and underscores become hyphens, so a name "A_B" yields 'A-B'. Keys of
            /// any other length map to 'Undefiniert'.
            /// </summary>
            private string GetLänderCase()
            {
                var insertCase = new StringBuilder("case ");
                var bundesländer = Enum.GetNames(typeof(GemarkungController.Bundesländer));
                for (int i = 0; i < bundesländer.Length; i++)
                {
                    var bundesland = bundesländer[i].Replace('_', '-');
                    insertCase.Append($"when LEN(a.Schlüssel)=6 AND SUBSTRING(a.Schlüssel,1,2) = '{(i + 1):00}' then '{bundesland}' ");
                }
                insertCase.Append("else 'Undefiniert' end ");
                return insertCase.ToString();
            }

            /// <summary>
            /// Inserts one row per distinct pair of Land and Gemeinde name, so the same Gemeinde
            /// name under two Länder becomes two rows. Every CASE result was inserted earlier, so
            /// the join finds a Land for each row.
            /// </summary>
            private void InsertGemeinden(string länderCase)
            {
                var insertQuery = @"
INSERT INTO GBGemarkungsGemeinde (#GemarkungsLand, Name)
SELECT Distinct GBGemarkungsLand.ID, b.Gemeinde
FROM (
SELECT Gemeinde, {0} Name 
From GBGemarkung a
) b 
left JOIN GBGemarkungsLand on GBGemarkungsLand.Name=b.Name";
                insertQuery = string.Format(insertQuery, länderCase);
                GBDB.Instance.CreateCommand(insertQuery).ExecuteNonQuery();
            }

            /// <summary>
            /// Links Gemarkungen by matching both the Gemeinde name and the Land name. Rows with a
            /// null Gemeinde cannot match in the join, so they stay unlinked for the next step.
            /// </summary>
            private void LinkGemarkungenToGemeinden(string länderCase)
            {
                var updateQuery = @"
UPDATE GBGemarkung
SET #GemarkungsGemeinde=GBGemarkungsGemeinde.id
FROM GBGemarkungsGemeinde
join GBGemarkungsLand ON GBGemarkungsLand.ID=GBGemarkungsGemeinde.#GemarkungsLand
join (SELECT ID, Gemeinde, {0} Name From GBGemarkung a WHERE #GemarkungsGemeinde is NULL) b 
on b.Gemeinde=GBGemarkungsGemeinde.Name and GBGemarkungsLand.Name = b.Name 
WHERE b.ID=GBGemarkung.ID;
";
                updateQuery = string.Format(updateQuery, länderCase);
                GBDB.Instance.CreateCommand(updateQuery).ExecuteNonQuery();
            }

            /// <summary>
            /// Gives a direct Land link only to rows that are still without a Gemeinde. This keeps
            /// the one-level-only CHECK constraint, so it must run after
            /// LinkGemarkungenToGemeinden.
            /// </summary>
            private void LinkGemarkungenToLänder(string länderCase)
            {
                var updateQuery = @"
UPDATE GBGemarkung
SET #GemarkungsLand=GBGemarkungsLand.id
FROM GBGemarkungsLand
join (SELECT ID, {0} Name From GBGemarkung a WHERE #GemarkungsGemeinde is NULL) b 
on GBGemarkungsLand.Name = b.Name
WHERE b.id=GBGemarkung.id;
";
                updateQuery = string.Format(updateQuery, länderCase);
                GBDB.Instance.CreateCommand(updateQuery).ExecuteNonQuery();
            }

            /// <summary>
            /// Runs last because all earlier queries read the Gemeinde column.
            /// </summary>
            private void DropGemeindeColumn()
            {
                var alterQuery = @"
ALTER TABLE GBGemarkung
Drop Column Gemeinde;
";
                GBDB.Instance.CreateCommand(alterQuery).ExecuteNonQuery();
            }

            protected override void ProcessMigration()
            {
                var länderCase = GetLänderCase();

                InsertLänder(länderCase);
                InsertGemeinden(länderCase);

                LinkGemarkungenToGemeinden(länderCase);
                LinkGemarkungenToLänder(länderCase);

                DropGemeindeColumn();
            }
        }

        /// <summary>
        /// The keys are fixed GUID strings, so each migration keeps its identity across runs.
        /// </summary>
        public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
        {
            dictionary.Add("AABAA880-6075-42D4-A633-B6DA8C5E483F", CreateGemarkungsTables);
            dictionary.Add("6D920B2B-F1C9-402B-9CC2-31364B9EEC68", FillGemarkungsTables);
        }

        MigrationItem CreateGemarkungsTables(Guid guid)
        {
            // createTables comes first because the views select from those tables.
            // GBGemarkungsLinks is created before the address view, which reads from it.
            var createViews = new string[] { createTables, MigrationGemarkungs.CreateViewGemarkung, CreateViewAdresse, CreateViewKreis, CreateViewGemeinde };
            return new SQLMigrationItem(guid, "Gemarkungstabellen erzeugen", createViews);

        }

        MigrationItem FillGemarkungsTables(Guid guid)
        {
            return new LandGemeindeMigrationItem(guid);
        }
    }
}
