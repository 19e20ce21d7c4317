/*
 * Registers five schema changes, each under a fixed GUID key, and builds each one as a
 * SQLMigrationItem that carries a GUID, a German description and SQL text. The dictionary receives
 * factories, not items: each private method runs only when the caller invokes it with a Guid. The
 * SQL is returned as text and is not run in this class.
 */
using System;

using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Data.Queries;

namespace VELVORA.GEObüro.Data
{
  class Migration_191028: IMigration
  {
    #region IMigration Members

    /// <summary>
    /// Entries are added in the order shown; Add on a key that is already present depends on
    /// OrderedDictionary, so each key must stay unique across all migration classes.
    /// </summary>
    public void FillMigrationDictionary( OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary )
    {
      dictionary.Add( "CF8FA37E-886E-4884-B94D-C077AB16D915", ChangeDokumentHistorieRecht );
      dictionary.Add( "20E054E8-6C4C-4C91-B59C-DF3F4A6B563C", ProjektAusblendbar );
      dictionary.Add( "8E48EBF9-00B2-4EEB-8B3A-4C1B711ABF32", CreateGBNamenszusatz );
      dictionary.Add( "F3496A38-FA29-4AFD-BC94-95C4701F3698", AddGBTitelSpalten );
      dictionary.Add( "A2E37CB4-AEF5-42F1-A2A9-677138F880B0", RenameDateiGesperrtSpalte );
    }

    #endregion IMigration Members

    #region Members

    private MigrationItem ProjektAusblendbar(Guid guid)
    {
      // The default of 0 lets the NOT NULL column be added to a table that already has rows, since
      // each existing row receives 0.
      return new SQLMigrationItem( guid, "GBProjekt erhält neue Spalte \"ausblenden\"",
        @"
ALTER TABLE GBProjekt
ADD ausblenden BIT Default 0 NOT NULL;
"
        );
    }

    private MigrationItem ChangeDokumentHistorieRecht(Guid guid)
    {
      // Konfig is cast to varchar(max) so that REPLACE can work on it as a string; only the exact
      // text with the value false is rewritten, and rows without that text are left as they are.
      return new SQLMigrationItem(guid, "Zusatzrecht 'Dokumenthistorie aufrufbar' anpassen.",
@"
update GBRechtegruppe set Konfig = replace (
	cast(Konfig as varchar(max)),
	'<ShowDocumentHistory>false</ShowDocumentHistory>',
	'<ShowDocumentHistory>Nein</ShowDocumentHistory>')
from GBRechtegruppe" );
    }

    private MigrationItem CreateGBNamenszusatz(Guid guid)
    {
      // The UNIQUE constraint on Name means a second insert of the same name fails, and Name is
      // capped at 50 characters.
      return new SQLMigrationItem(guid, "Tabelle GBNamenszusatz erstellen",
@"
CREATE TABLE [dbo].[GBNamenszusatz](
	[ID] [int] IDENTITY(1,1) NOT NULL,
	[Name][varchar](50) NOT NULL,
PRIMARY KEY CLUSTERED
(
	[ID] ASC
)WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY],
UNIQUE NONCLUSTERED
(
	[Name] ASC
)WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]
) ON[PRIMARY]"
);
    }

    private MigrationItem AddGBTitelSpalten(Guid guid)
    {
      // Both new columns allow NULL, so existing GBTitel rows need no values.
      return new SQLMigrationItem(guid, "Spalten Adelstitel und akademischer Titel zu GBTitel hinzufügen",
        @"alter table GBTitel add Adelstitel varchar(50), akademischer_Titel varchar(50)"
        );
    }

    private MigrationItem RenameDateiGesperrtSpalte(Guid guid) {
      // The sp_rename 'COLUMN' form keeps the column's data and type and changes only its name.
      return new SQLMigrationItem(guid, "Spalte Datei gesperrt umbenennen",
        @"sp_rename 'GBDokumentMonitor.Datei_gesperrt', 'Überwachung_aktiv', 'COLUMN';"
        );
    } 
    #endregion Members
  }
}
