/*
 * Registers twenty migration steps, each keyed by a fixed GUID string, into an ordered dictionary
 * of factories that take a Guid and build a MigrationItem. Nearly every factory wraps a list of
 * SQL Server command strings in an SQLMigrationItem. Those strings are either written inline or
 * produced by the Index, Table, Constraint and ZusätzlicheDaten helpers. One factory builds an
 * InfoMigrationItem whose last argument depends on a licence check. The methods only build command
 * text and items; nothing here runs SQL.
 */
using System;
using VELVORA.Core.Data;
using VELVORA.Core.Data.Queries;
using VELVORA.Core.Collections.Generic;
using VELVORA.GEObüro.Data.Queries;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data
{
    /// <summary>
    /// Holds no fields; every method builds a new item from the Guid passed in, so the class can be
    /// created and filled any number of times.
    /// </summary>
    internal class Migration_211011 : IMigration
    {
        #region IMigration Members

        /// <summary>
        /// Method groups are stored as Func&lt;Guid, MigrationItem&gt; delegates, so no SQL text is
        /// built here; an item exists only once the caller invokes an entry with its Guid. The key
        /// text and the Guid handed to the factory are separate values, and this code does not tie
        /// one to the other.
        /// </summary>
        public void FillMigrationDictionary(OrderedDictionary<String, Func<Guid, MigrationItem>> dictionary)
        {
            dictionary.Add("FECDDA6F-CB55-4181-9F0D-B624607999DC", AddNewXRechnungFelder);
            dictionary.Add("20D04C97-FEE4-4E87-823F-D793365B524D", AddAuftragTreeView);
            dictionary.Add("B7A0E436-759B-4735-B01E-F48A3BFE88F3", AddAdressTreeView);
            dictionary.Add("8A18795C-5460-4B47-90FB-0A0EBC6FAB6C", IndexFürAuftragUndAdressTree);
            dictionary.Add("A91E4BD8-49B3-485B-B9CA-57D88B3784B5", AddMissingUserdaten);
            dictionary.Add("6F658B81-2795-46E0-AA76-F524BB4E6908", AddDateForBenutzerWarning);
            dictionary.Add("11C0E18A-4A4B-44A5-97BA-F5EE456346C3", InfoHeRohbaukosten);
            dictionary.Add("0BFFCD09-8CAB-499B-9223-40BD3AF98B8C", IndexFürAbrechnungsmodule);
            dictionary.Add("DA13DEC9-DDD7-4D43-98AA-4CE7F743E40E", IndexFürGBVorgang);
            dictionary.Add("DDFD964A-B0E8-4CF2-BC7D-029608F3A6E5", IndexFürGBAuftrag);
            dictionary.Add("A9E5B8F0-5972-4E34-ADCC-7932C678EF49", IndexFürGBDruckliste);
            dictionary.Add("3DC201AF-FF2F-4022-BA0F-9D6C1FA980DD", IndexFürGBDokumentInfo);
            dictionary.Add("BF517209-E129-4ED0-B482-57C21FF93EEB", IndexFürGBDokumentMonitor);
            dictionary.Add("1E5731CD-F93D-49D7-B6BD-B23C1F5BA979", IndexFürGBAuftragAdresse);
            dictionary.Add("537C7842-934C-47AA-A650-09694B4BFFA8", IndexFürGBVorgang_fürAuftragssuche);
            dictionary.Add("AA18F204-978F-48A3-9472-AA8796DD4805", AlterColumnNummer);
            dictionary.Add("95F0C587-12B8-4ABD-8073-6A5B1CA8B534", AddBT11XRechnungFeld);
            dictionary.Add("92FBAB23-3AA9-411F-88A9-5EC6FAA0B7CB", AddXRechnungLieferinfoFelder);
            dictionary.Add("74EF3C80-155B-4706-8EC0-4DF4BD02A1DD", AddBT17XRechnungFeld);
            dictionary.Add("CE88F9D3-00AE-4C7D-9148-2816DAAE3C84", AddBT14XRechnungFeld);
        }
        private MigrationItem InfoHeRohbaukosten(Guid guid)
        {
            // The last argument is true only when HasLizenzFor("BSHE") returns true.
            return new InfoMigrationItem(guid,
                "Neue Rohbaukosten für Hessen",
                "Wir haben die aktuellen Rohbaukosten implementiert. Wenn Sie diese nutzen wollen, beachten Sie bitte die Hinweise auf der Neuigkeiten-Seite im GEObüro.",
                GBDB.LizenzManager.HasLizenzFor("BSHE") == true);
        }
        private MigrationItem AddMissingUserdaten(Guid guid)
        {
            // Three commands, one per user-data table; each call passes the user-data table, the
            // table it belongs to and a column marker, and ZusätzlicheDaten builds the insert text
            // from them.
            return new SQLMigrationItem(guid, "Ergänzen fehlender zusätzlicher Daten", new string[] { ZusätzlicheDaten.CreateInsertDefaultValueCommandText("GBAuftragUserdaten", "GBAuftrag", "_#Auftrag"),
                                        ZusätzlicheDaten.CreateInsertDefaultValueCommandText("GBAdresseUserdaten", "GBAdresse", "_#Adresse"),
                                        ZusätzlicheDaten.CreateInsertDefaultValueCommandText("GBMitarbeiterUserdaten", "GBMitarbeiter", "_#Mitarbeiter") }, null, null);
        }
        private MigrationItem IndexFürGBAuftragAdresse(Guid guid)
        {
            // Each Index.CreateIndex call takes table, column and index name, in that order, and
            // returns command text; here one index each covers #Adresstyp, #Auftrag and #Adresse.
            return new SQLMigrationItem(guid, "Indices für AuftragAdresse", new string[] {
                                        Index.CreateIndex("GBAuftragAdresse", "#Adresstyp", "GBAuftragAdresse_adresstyp_idx"),
                                        Index.CreateIndex("GBAuftragAdresse", "#Auftrag", "GBAuftragAdresse_auftrag_idx"),
                                        Index.CreateIndex("GBAuftragAdresse", "#Adresse", "GBAuftragAdresse_adresse_idx") }, null, null);
        }
        private MigrationItem IndexFürGBDokumentMonitor(Guid guid)
        {
            return new SQLMigrationItem(guid, "Indices für DokumentMonitor", new string[] {
                                        Index.CreateIndex("GBDokumentMonitor", "#DokumentInfo", "DokumentMonitor_dokument_idx"),
                                        Index.CreateIndex("GBDokumentMonitor", "Computer", "DokumentMonitor_computer_idx"),
                                        Index.CreateIndex("GBDokumentMonitor", "#Benutzer#Bearbeiter", "DokumentMonitor_benutzer_idx") }, null, null);
        }
        private MigrationItem IndexFürGBDokumentInfo(Guid guid)
        {
            return new SQLMigrationItem(guid, "Indices für Dokumentinfo", new string[] {
                                        Index.CreateIndex("GBDokumentInfo", "#Dokument", "DokumentInfo_dokument_idx"),
                                        Index.CreateIndex("GBDokumentInfo", "#Benutzer", "DokumentInfo_benutzer_idx") }, null, null);
        }
        private MigrationItem IndexFürGBDruckliste(Guid guid)
        {
            return new SQLMigrationItem(guid, "Indices für Druckliste", new string[] {
                                        Index.CreateIndex("GBDruckliste", "#Dokument", "Druckliste_dokument_idx"),
                                        Index.CreateIndex("GBDruckliste", "#Benutzer", "Druckliste_benutzer_idx"),
                                        Index.CreateIndex("GBDruckliste", "#Auftrag", "Druckliste_auftrag_idx"),
                                        Index.CreateIndex("GBDruckliste", "#Adresse", "Druckliste_adresse_idx"),
                                        Index.CreateIndex("GBDruckliste", "#Benutzer#Übergeben_von", "Druckliste_benutzer_ü_idx"),
                                        Index.CreateIndex("GBDruckliste", "#Druckart", "Druckliste_druckart_idx") }, null, null);
        }
        private MigrationItem IndexFürAbrechnungsmodule(Guid guid)
        {
            return new SQLMigrationItem(guid, "Index für #Artikelstamm und #Rechnungsdaten", new string[] {
                                        Index.CreateIndex("GBRechnungsdatenArtikelstamm", "#Artikelstamm", "ArtikelstammId_idx"),
                                        Index.CreateIndex("GBRechnungsdatenArtikelstamm", "#Rechnungsdaten", "RechnungsdatenId_idx") }, null, null);
        }
        private MigrationItem IndexFürGBVorgang(Guid guid)
        {
            // Ende and Frist come from the public static helpers below instead of inline calls, so
            // the same command text can also be obtained outside this step.
            return new SQLMigrationItem(guid, "Indizes in GBVorgang hinzufügen", new string[] {
                                        Index.CreateIndex("GBVorgang", "#Vorgang#übergeordnet", "gbvorgang_Uebergeordnet_idx"),
                                        Index.CreateIndex("GBVorgang", "#GEOgrafHistorie", "gbvorgang_geograf_idx"),
                                        Index.CreateIndex("GBVorgang", "#Benutzer#Bearbeiter", "gbvorgang_bearbeiter_idx"),
                                        CreateIndexInGBVorgangForEnde(),
                                        CreateIndexInGBVorgangForFrist() }, null, null);
        }
        /// <summary>
        /// Returns only the CREATE INDEX text for GBVorgang.Frist; nothing runs until an item
        /// holding it is executed.
        /// </summary>
        public static string CreateIndexInGBVorgangForFrist()
        {
            return Index.CreateIndex("GBVorgang", "Frist", "gbvorgang_Frist_idx");
        }
        /// <summary>
        /// Same as the Frist helper, for column Ende with index gbvorgang_Ende_idx.
        /// </summary>
        public static string CreateIndexInGBVorgangForEnde()
        {
            return Index.CreateIndex("GBVorgang", "Ende", "gbvorgang_Ende_idx");
        }
        private MigrationItem IndexFürGBVorgang_fürAuftragssuche(Guid guid)
        {
            // The new clustered index on Datum takes the dropped Datum index's name, differing
            // only in letter case, and a table may hold just one clustered index, so both drops
            // come first in the array.
            return new SQLMigrationItem(guid, "Indizes in GBVorgang hinzufügen", new string[] {
                                        Index.DropIndex("GBVorgang", "AuftragVorgang"),
                                        Index.DropIndex("GBVorgang", "GBVorgang_Datum_idx"),
                                        Index.CreateIndex("GBVorgang", "#Auftrag", "gbvorgang_Auftrag_idx"),
                                        Index.CreateIndex("GBVorgang", "#Vorgangsart", "gbvorgang_vorgangsart_idx"),
                                        Index.CreateClusteredIndex("GBVorgang", "Datum", "gbvorgang_Datum_idx") }, null, null);
        }
        private MigrationItem IndexFürGBAuftrag(Guid guid)
        {
            // Column names with two # parts are passed whole; for example,
            // "#Mitarbeiter#verantwortlich" is a single column.
            return new SQLMigrationItem(guid, "Indizes in GBAuftrag hinzufügen", new string[] {
                                        Index.CreateIndex("GBAuftrag", "#Lagerort", "gbauftrag_lagerort_idx"),
                                        Index.CreateIndex("GBAuftrag", "#Mitarbeiter#verantwortlich", "gbauftrag_mitarbeiterverantwortlich_idx"),
                                        Index.CreateIndex("GBAuftrag", "#Mitarbeiter#VorOrtTermin", "gbauftrag_mitarbeiterVorOrt_idx") }, null, null);
        }
        private MigrationItem IndexFürAuftragUndAdressTree(Guid guid)
        {
            // These are the parent-link columns that AuftragTree and AdressTree join on in each
            // recursion step, so the indexes serve those joins.
            return new SQLMigrationItem(guid, "Index für #Auftrag#Hauptauftrag und #Adresse#Hauptadresse", new string[] {
                                        Index.CreateIndex("GBAuftrag", "#Auftrag#Hauptauftrag", "HaupauftragId_idx"),
                                        Index.CreateIndex("GBAdresse", "#Adresse#übergeordnet", "ÜbergeordneteAdressId_idx") }, null, null);
        }
        private MigrationItem AlterColumnNummer(Guid guid)
        {
            // Widens the number columns to BIGINT. On GBRechnung, both indexes and the computed
            // Name column depend on Nummer, so they are dropped before the type change and rebuilt
            // after it. Name becomes varchar(20), which fits the widest BIGINT,
            // -9223372036854775808, at 20 characters. The defaults on Angebotsnr and
            // GBAuftrag.Korrespondenznr are dropped before each ALTER and re-added as 1 and 0. The
            // GBVorgang index is likewise dropped and recreated around its ALTER, since SQL Server
            // refuses to change a column's type while an index or default depends on it.
            return new SQLMigrationItem(guid, "Vergrößern des Rechnungsnummernzählers.", new string[] {
                                        Index.DropIndex("GBRechnung", "NameRechnung"),
                                        Index.DropIndex("GBRechnung", "NummerRechnung"),
                                        Table.DropColumn("GBRechnung", "Name"),
                                        Table.AlterColumn("GBRechnung", "Nummer", "BIGINT NOT NULL"),
                                        Table.AddColumn("GBRechnung", "Name", "as convert (varchar(20), Nummer)"),
                                        Index.CreateClusteredIndex("GBRechnung", "Name", "NameRechnung"),
                                        Index.CreateIndex("GBRechnung", "Nummer", "NummerRechnung"),

                                        Table.AlterColumn("GBFirma", "Rechnungsnr", "BIGINT NOT NULL"),
                                        Constraint.Drop(Constraint.ConstraintType.DEFAULT, "GBFirma", "Angebotsnr", false),
                                        Table.AlterColumn("GBFirma", "Angebotsnr", "BIGINT NOT NULL"),
                                        Constraint.AddDefault("GBFirma", "Angebotsnr", "1"),

                                        Index.DropIndex("GBVorgang", "KorrespondenznrVorgang"),
                                        Table.AlterColumn("GBVorgang", "Korrespondenznr", "BIGINT"),
                                        Index.CreateIndex("GBVorgang", "Korrespondenznr", "KorrespondenznrVorgang"),

                                        Constraint.Drop(Constraint.ConstraintType.DEFAULT, "GBAuftrag", "Korrespondenznr", false),
                                        Table.AlterColumn("GBAuftrag", "Korrespondenznr", "BIGINT"),
                                        Constraint.AddDefault("GBAuftrag", "Korrespondenznr", "0") }, null, null);
        }
        private MigrationItem AddXRechnungLieferinfoFelder(Guid guid)
        {
            // All nine columns are nullable with no default, so existing GBAuftrag rows simply get
            // NULL and one ALTER needs no data; Plz is varchar(10), Kennung and Land are INT, the
            // rest varchar(64).
            return new SQLMigrationItem(guid, "Zusätzliche XRechnung-Felder (Lieferinfos) zu GBAuftrag hinzufügen.", new string[] {
                                        @"
alter table GBAuftrag
add
	[XRechnungLieferName] [varchar](64) NULL,
	[XRechnungLieferKennung] INT NULL,
	[XRechnungLieferKennungID] [varchar](64) NULL,
	[XRechnungLieferStraßeHausnummer] [varchar](64) NULL,
	[XRechnungLieferinfoPlz] [varchar](10) NULL,
	[XRechnungLieferinfoOrt] [varchar](64) NULL,
	[XRechnungLieferinfoLand] INT NULL,
	[XRechnungLieferinfoAdressZusatz1] [varchar](64) NULL,
	[XRechnungLieferinfoAdressZusatz2] [varchar](64) NULL;
" }, null, null);
        }
        private MigrationItem AddNewXRechnungFelder(Guid guid)
        {
            // Two separate commands, one ALTER per table; the GBAuftrag one adds five nullable
            // columns in one statement, leaving existing rows at NULL in each.
            return new SQLMigrationItem(guid, "Zusätzliche XRechnung-Felder zu GBAdresse, GBAuftrag hinzufügen.", new string[] {
                                        @"
alter table GBAdresse
  add [Kontoinhaber] [varchar](64) NULL;
",
                                        @"
alter table GBAuftrag
  add [XRechnungProjektnummer] [varchar](64) NULL,
[XRechnungVertragsnummer] [varchar](64) NULL,
[XRechnungBemerkungsart] int NULL,
[XRechnungGeschäftsnummer] [varchar](64) NULL,
[XRechnungBestellnummer] [varchar](64) NULL;
" }, null, null);
        }
        private MigrationItem AddBT14XRechnungFeld(Guid guid)
        {
            // Adds a single nullable varchar(64) column; like the other XRechnung steps, it leaves
            // existing rows at NULL.
            return new SQLMigrationItem(guid, "XRechnung-Feld BT14 zu GBAuftrag hinzufügen.", new string[] { @"
alter table GBAuftrag
  add [XRechnungAuftragsnummer] [varchar](64) NULL;
" }, null, null);
        }
        private MigrationItem AddBT11XRechnungFeld(Guid guid)
        {
            return new SQLMigrationItem(guid, "XRechnung-Feld BT11 Projekt-Name zu GBAuftrag hinzufügen.", new string[] { @"
alter table GBAuftrag
  add [XRechnungProjektname] [varchar](64) NULL;
" }, null, null);
        }
        private MigrationItem AddBT17XRechnungFeld(Guid guid)
        {
            // Same pattern as the BT14 and BT11 steps, for column XRechnungVergabenummer.
            return new SQLMigrationItem(guid, "XRechnung-Feld BT17 Vergabenummer zu GBAuftrag hinzufügen.", new string[] { @"
alter table GBAuftrag
  add [XRechnungVergabenummer] [varchar](64) NULL;
" }, null, null);
        }
        private MigrationItem AddAuftragTreeView(Guid guid)
        {
            // The drop is its own command because CREATE VIEW fails when the view exists and must
            // open its batch. The recursive CTE starts with every order whose
            // #Auftrag#Hauptauftrag is NULL, giving RootId = ID and Sort 0. It then adds each
            // child of a row already found, carrying the parent's RootId and Sort + 1. Example,
            // ignoring #Projekt: order 1 with child 2 and grandchild 3 yields (1, NULL, 1, 0), (1,
            // 1, 2, 1) and (1, 2, 3, 2).
            return new SQLMigrationItem(guid, "View für den Auftragsbaum.", new string[] {
                                        @"
IF EXISTS(select 1 from sys.views where name='AuftragTree' and type='v')
	drop view AuftragTree;",
                                        @"
CREATE VIEW AuftragTree AS 
with Aufträge(#Projekt, RootId,ParentId, ID, Sort) AS
(
SELECT GBAuftrag.#Projekt, ID,NULL,ID, 0 Sort
FROM GBAuftrag WITH (NOLOCK)
WHERE #Auftrag#Hauptauftrag IS NULL

UNION ALL

SELECT GBAuftrag.#Projekt, Aufträge.RootId, GBAuftrag.#Auftrag#Hauptauftrag,GBAuftrag.ID, Aufträge.Sort+1 
FROM GBAuftrag WITH (NOLOCK)
JOIN Aufträge on Aufträge.ID=GBAuftrag.#Auftrag#Hauptauftrag
)

SELECT * FROM Aufträge;
" }, null, null);
        }
        private MigrationItem AddAdressTreeView(Guid guid)
        {
            // Same shape as AuftragTree over #Adresse#übergeordnet, but Sort starts at 1 for root
            // addresses, so a grandchild gets Sort 3 where an order at that depth gets 2. A view
            // cannot carry a MAXRECURSION hint, so a query on it fails past 100 levels of nesting
            // unless that query sets its own option.
            return new SQLMigrationItem(guid, "View für den Adressbaum.", new string[] {
                                        @"
IF EXISTS(select 1 from sys.views where name='AdressTree' and type='v')
	drop view AdressTree;",
                                        @"
CREATE VIEW AdressTree AS 
with Adressen(RootId,#Übergeordnet, #Adresse, Sort) as  (  
select ID, NULL, ID, 1
from gbadresse WITH (NOLOCK)
where #adresse#übergeordnet is null  

UNION all

SELECT d.RootId, a.#Adresse#übergeordnet, a.ID, d.Sort+1
FROM gbadresse a WITH (NOLOCK)
INNER JOIN Adressen d ON a.#adresse#übergeordnet = d.#adresse  
)  

SELECT * FROM Adressen;
" }, null, null);
        }
        private MigrationItem AddDateForBenutzerWarning(Guid guid)
        {
            // The new SmallDateTime column is nullable, so every existing user starts with NULL.
            return new SQLMigrationItem(guid, "SQL2014-Warnung dem Benutzer hinzufügen.", new string[] {
                                        @"
ALTER TABLE GBBenutzer
ADD _Sql2014Warnung SmallDateTime;
" }, null, null);
        }
        #endregion
    }
}
