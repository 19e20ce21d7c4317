/*
 * Registers five changes, each keyed by a GUID. Two are SQL items, two are trigger items built
 * inline from lambdas, and one is SteuerkennzeichenMigration, which edits the settings XML rather
 * than running SQL. SteuerkennzeichenMigration reads four tax-code values from the settings
 * document and writes them back as a table of rate/flag/code rows under the SAP section. Its
 * ProcessKonfiguration override calls the base version first and then adds its own elements to the
 * same document.
 */
using System;
using System.Linq;
using System.Xml.Linq;

using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Data.Queries;

namespace VELVORA.GEObüro.Data
{
  public class Migration_200629: IMigration
  {
    #region IMigration Members

    public void FillMigrationDictionary( OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary )
    {
      // Lambdas are used where the item type's constructor is called directly instead of through a
      // private factory method.
      dictionary.Add( "33FE17B7-8A6C-416E-94B5-E058B8C9E0C5", guid => new SteuerkennzeichenMigration( guid ) );
      dictionary.Add( "8FA6BFDA-4906-4974-A594-602A54D9E5ED", SetVorgangsartReseedID );
      dictionary.Add( "D2D49799-4536-4E50-BF48-0B4F2244B085", AddLeistungsdatumToRechnung );
      dictionary.Add( "E40840AD-01D9-4FE6-B49B-78661DF601FE", guid => new InsteadOfInsertGBRechnungMigrationItem( guid, "Aktualisere Rechnungs INSERT Trigger."));
      dictionary.Add( "84A80AA2-2FD7-4F6B-8E4A-4A02A44EAEC3", guid => new InsteadOfUpdateGBRechnungMigrationItem( guid, "Aktualisere Rechnungs UPDATE Trigger."));
    }

    #endregion IMigration Members

    #region Members

    private MigrationItem SetVorgangsartReseedID( Guid guid )
    {
      // This item holds only the reseed statement; unlike the insert migrations, it neither moves
      // nor inserts a row.
      return new SQLMigrationItem( guid, "Nächster ID für GBVorgangsart setzen.",
        GBVorgangsart.Reseed() );
    }

    private MigrationItem AddLeistungsdatumToRechnung( Guid guid )
    {
      // Leistungsdatum is added as nullable DATE, so existing invoices keep NULL.
      return new SQLMigrationItem( guid, "Nächster ID für GBVorgangsart setzen.",
@"
ALTER TABLE GBRechnung
ADD Leistungsdatum DATE NULL;"
        );
    }

    #endregion Members

    /// <summary>
    /// Moves four separate tax-code settings into one UstSatzTabelle element inside the
    /// SFibuSap_MDAT_IDATEinstellungen section.
    /// </summary>
    public class SteuerkennzeichenMigration : GEObüroEinstellungenMigrationsItem
    {
      public SteuerkennzeichenMigration( Guid guid )
        :base(guid, "Steuerkennzeichen Umstellung für SAP MDAT-IDAT")
      { }

      protected override void ProcessKonfiguration( XDocument doc )
      {
        // The base processing runs before any reading here, so this method sees the document as
        // the base class left it.
        base.ProcessKonfiguration( doc );
        var root = GetRootElement( doc );
        // Descendants searches the whole tree below the root; SingleOrDefault returns null when no
        // element matches and throws when two or more share the name.
        string ustProzÖrf19 = root.Descendants().SingleOrDefault( e => e.Name == "Steuerkennzeichen19ProzentÖRF" )?.Value;
        string ustProz19 = root.Descendants().SingleOrDefault( e => e.Name == "Steuerkennzeichen19Prozent" )?.Value;
        string ustProz7 = root.Descendants().SingleOrDefault( e => e.Name == "Steuerkennzeichen7Prozent" )?.Value;
        string ustProz0 = root.Descendants().SingleOrDefault( e => e.Name == "SteuerkennzeichenSteuerfrei" )?.Value;
        // A missing or empty value falls back to a fixed code, so each of the table rows below
        // always gets a non-empty Steuerkennzeichen.
        if (string.IsNullOrEmpty( ustProzÖrf19 ))
        {
          ustProzÖrf19 = "A4";
        }
        if (string.IsNullOrEmpty( ustProz19 ))
        {
          ustProz19 = "A4";
        }
        if (string.IsNullOrEmpty( ustProz7 ))
        {
          ustProz7 = "A2";
        }
        if (string.IsNullOrEmpty( ustProz0 ))
        {
          ustProz0 = "A0";
        }

        // Unlike the lookups above, this one checks only direct children of the root; if there is
        // no such section, the method returns and the document keeps only the base changes.
        var sapSection = root.Elements().Where( ( item ) => item.Name == "SFibuSap_MDAT_IDATEinstellungen" ).SingleOrDefault();
        if (sapSection == null) {
          return;
        }

        // Five rows are written: 19 percent without and with Örf, 7 percent without and with Örf,
        // and 0 percent. Both 7 percent rows reuse ustProz7, because there is no separate Örf
        // value for 7 percent.
        sapSection.Add( new XElement( "UstSatzTabelle",
                                      new XElement( "UstSatzSteuerkennzeichen",
                                                    new XElement( "Umsatzsteuer", 19 ),
                                                    new XElement( "Örf", false ),
                                                    new XElement( "Steuerkennzeichen", ustProz19 ) ),
                                      new XElement( "UstSatzSteuerkennzeichen",
                                                    new XElement( "Umsatzsteuer", 19 ),
                                                    new XElement( "Örf", true ),
                                                    new XElement( "Steuerkennzeichen", ustProzÖrf19 ) ),
                                      new XElement( "UstSatzSteuerkennzeichen",
                                                    new XElement( "Umsatzsteuer", 7 ),
                                                    new XElement( "Örf", false ),
                                                    new XElement( "Steuerkennzeichen", ustProz7 ) ),
                                      new XElement( "UstSatzSteuerkennzeichen",
                                                    new XElement( "Umsatzsteuer", 7 ),
                                                    new XElement( "Örf", true ),
                                                    new XElement( "Steuerkennzeichen", ustProz7 ) ),
                                      new XElement( "UstSatzSteuerkennzeichen",
                                                    new XElement( "Umsatzsteuer", 0 ),
                                                    new XElement( "Örf", false ),
                                                    new XElement( "Steuerkennzeichen", ustProz0 ) )
                           )
                  );
      }
    }
  }
}
