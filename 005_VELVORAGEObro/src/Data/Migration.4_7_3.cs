/*
 * Registers the 4.7.3 steps that introduce a company (#Firma) reference across the accounting
 * tables. FillMigrationDictionary adds nine entries, each a GUID string paired with a factory that
 * takes a Guid. Most factories return SQLMigrationItem batches defined below; the others create
 * the nested AddDefaultFirma, FirmenVerifier and CopyDatevToFirma classes. The entries follow
 * their data dependencies: GBAuftrag.#Firma is added and NULL company references are filled before
 * the NOT NULL constraints and the GBAuftrag foreign key are applied.
 */
using System;
using System.Text;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data
{
    internal partial class Migration_4_7_3 : IMigration
    {
        public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
        {
            dictionary.Add("336CB3B4-A936-47F0-8977-55FEAD0B0DFE", AddAutoSaveToBenutzereinstellungen);
            // The Lazy wrapper defers CoreFactory.CreateUserCommunicator until the verifier
            // actually has conflicts to report.
            dictionary.Add("1B80096E-625B-4D3F-9ADC-8B044AF35ADE", guid => new FirmenVerifier(guid,new Lazy<IUserCommunicator>(() => CoreFactory.CreateUserCommunicator())));
            dictionary.Add("84F203E8-4853-43AC-9C84-400BB883000C", guid => new AddDefaultFirma(guid));
            dictionary.Add("2ADC6BFF-1FEC-4A98-9BC5-55A51023AFD2", AddFirmaToAuftrag);
            dictionary.Add("9299FBB6-311F-4ED0-A2E2-7161047E3709", FehlendeFirmaHinzufügen);
            dictionary.Add("9E0B73B3-7853-4FE7-B54E-750713F912A8", KorrigiereFirma);
            dictionary.Add("154219F0-06D2-4177-9042-95E6796347EE", AddFirmaCheckNotNullConstraints);
            dictionary.Add("F0D71E3B-5CFF-4C36-A8E9-1E2842E5ED21", AddFirmaForeignKey);
            dictionary.Add("3B0495DF-1C43-4199-ADEA-3E871A7D96EA", guid => new CopyDatevToFirma(guid));
        }

        /// <summary>
        /// Restores companies that GBRechnung references but GBFirma lacks. It first adds Aktiv, so
        /// existing rows become 1. Each missing id is then re-inserted under identity_insert as an
        /// inactive 'wiederhergestellt' row that borrows the address of one existing company. Only
        /// then is the invoice foreign key added, which would fail while such orphan ids remained.
        /// </summary>
        private MigrationItem FehlendeFirmaHinzufügen(Guid guid) 
        {
            return new SQLMigrationItem(guid, "Gelöschte Firmen wiederherstellen.", new[] {
@"
ALTER TABLE GBFirma ADD Aktiv BIT NOT NULL DEFAULT 1;
", @"
SET identity_insert GBFirma ON;
declare @adr_id int;
select TOP 1 @adr_id=#Adresse from GBFirma;

INSERT INTO GBFirma( ID, Kurzname, Name, #Adresse, Lizenzname,Rechnungsnr,Angebotsnr, Aktiv)
select distinct #Firma,#Firma,'wiederhergestellt',@adr_id,'',1,1,0
from gbrechnung
left join gbfirma on GBFirma.ID=gbrechnung.#firma
where gbfirma.id is null AND gbrechnung.#firma IS NOT NULL;

SET identity_insert GBFirma OFF;
", @"
ALTER TABLE GBRechnung
ADD CONSTRAINT FK_GBRechnung_GBFirma_ID FOREIGN KEY([#Firma]) REFERENCES [dbo].[GBFirma] ([ID]);
" });
        }

        /// <summary>
        /// The column is nullable, so adding it leaves existing rows NULL while new rows get the
        /// default; the UPDATE sets every existing row to 1.
        /// </summary>
        private MigrationItem AddAutoSaveToBenutzereinstellungen(Guid guid)
        {
            return new SQLMigrationItem(guid, "Spalte AutoSave zu Benutzereinstellungen hinzufügen.", new[] {
@"
ALTER TABLE GBBenutzereinstellungen
ADD AutoSave BIT Default 1 NULL;
",@"
UPDATE GBBenutzereinstellungen
SET AutoSave=1;
" });
        }

        private MigrationItem AddFirmaToAuftrag(Guid guid)
        {
            return new SQLMigrationItem(guid, "In GBAuftrag Firma-Feld hinzufügen.", new[] {
@"
ALTER TABLE GBAuftrag
ADD #Firma int;
" });
        }

        private MigrationItem AddFirmaForeignKey(Guid guid)
        {
            return new SQLMigrationItem(guid, "Fremdschlüsseldefinition zu GBAuftrag.Firma hinzufügen.", new[] {
@"
ALTER TABLE GBAuftrag
ADD CONSTRAINT FK_GBAuftrag_Firma FOREIGN KEY (#Firma)     
    REFERENCES dbo.GBFirma (ID);
" });
        }

        /// <summary>
        /// Fills #Firma in dependency order. GBAuftrag takes it from its order type, and GBRechnung
        /// takes its order's type, which also overwrites mismatches. GBBuchung takes it from its
        /// invoice or from the order of its incoming invoice, and GBAngebot from its order.
        /// Anything still NULL, as well as GBÜberweisung, GBKraftfahrzeug and GBMitarbeiter rows,
        /// gets (SELECT TOP 1 ID FROM GBFirma). The InsteadOfUpdateGBRechnung trigger is disabled
        /// for the batch and re-enabled by its last statement.
        /// </summary>
        private MigrationItem KorrigiereFirma(Guid guid)
        {
            return new SQLMigrationItem(guid, "Firmenzuordnung korrigieren.", new[] {
@"
DISABLE TRIGGER dbo.InsteadOfUpdateGBRechnung ON dbo.GBRechnung;
",@"
UPDATE GBAuftrag
SET #firma=gbauftragsart.#firma
from GBAuftrag
join GBAuftragsart ON GBAuftragsart.ID=#Auftragsart
WHERE GBAuftrag.#Firma IS NULL;
",@"
update GBRechnung
set #firma=GBAuftragsart.#firma
from gbrechnung
join GBAuftrag ON GBAuftrag.id= gbrechnung.#auftrag
join GBAuftragsart ON GBAuftragsart.ID=GBAuftrag.#auftragsart
where gbrechnung.#Firma is null or gbrechnung.#Firma <> GBAuftragsart.#firma;
",@"
update GBBuchung
set #firma=GBRechnung.#firma
from GBBuchung
join GBRechnung ON GBRechnung.ID = GBBuchung.#Rechnung
where gbbuchung.#Firma is null;
",@"
update GBBuchung
set #firma=GBAuftrag.#firma
from GBBuchung
join GBEingangsrechnung ON GBEingangsrechnung.ID = GBBuchung.#Eingangsrechnung
join GBAuftrag ON GBEingangsrechnung.#Auftrag = GBAuftrag.ID
where gbbuchung.#Firma is null;
",@"
update GBBuchung
set #firma=(SELECT TOP 1 ID FROM GBFirma)
from GBBuchung
where gbbuchung.#Firma is null;
",@"
update GBAngebot
set #firma=GBAuftrag.#firma
from GBAngebot
join GBVorgang on GBVorgang.ID=GBAngebot.#Vorgang
join gbauftrag ON gbauftrag.id= GBVorgang.#auftrag
where GBAngebot.#Firma is null;
",@"
update GBAngebot
set #firma=(SELECT TOP 1 ID FROM GBFirma)
where GBAngebot.#Firma is null;
",@"
update GBÜberweisung
set #firma=(SELECT TOP 1 ID FROM GBFirma)
where GBÜberweisung.#Firma is null;
",@"
update GBKraftfahrzeug
set #firma=(SELECT TOP 1 ID FROM GBFirma)
where GBKraftfahrzeug.#Firma is null;
",@"
update GBMitarbeiter
set #firma=(SELECT TOP 1 ID FROM GBFirma)
where GBMitarbeiter.#Firma is null;
",@"
ENABLE TRIGGER dbo.InsteadOfUpdateGBRechnung ON dbo.GBRechnung;
" });
        }

        /// <summary>
        /// Builds one ALTER COLUMN ... NOT NULL statement per listed table into a single batch.
        /// AK_Nummer_Firma and firma_anummer_uk both include #Firma, so they are dropped before the
        /// column changes and recreated afterwards.
        /// </summary>
        private MigrationItem AddFirmaCheckNotNullConstraints(Guid guid)
        {
            string constraint=@"
ALTER TABLE {0}
ALTER COLUMN #Firma int NOT NULL;
";
            // Each of these tables must have no NULL #Firma left, or its ALTER fails; the earlier
            // steps fill them.
            string[] tables={"GBAuftragsart","GBMitarbeiter","GBAuftrag","GBKraftfahrzeug","GBRechnung","GBBuchung","GBAngebot","GBÜberweisung"};

            StringBuilder sb=new StringBuilder();
            foreach (var table in tables)
            {
                sb.Append(string.Format(constraint, table));
            }

            return new SQLMigrationItem(guid, "NOT NULL Constraint zu Firmenspalten hinzufügen.", new[] {
@"
DROP INDEX AK_Nummer_Firma ON GBRechnung;
ALTER TABLE dbo.gbangebot DROP CONSTRAINT firma_anummer_uk;
",
sb.ToString(),
$@"
CREATE UNIQUE INDEX AK_Nummer_Firma ON GBRechnung (_Nummer,#Firma);
ALTER TABLE gbangebot ADD CONSTRAINT firma_anummer_uk UNIQUE (#firma,nummer);
"
            });
        }
    }
}
