/*
 * Builds one item that sets UstAlt on simple invoices whose bookings use an old VAT rate. The
 * factory itself reads the GBEinstellungen settings from GBParameter when it is invoked, so the
 * database is queried while the item is being built. The old rates are taken from that XML and
 * placed into the SQL text.
 */
using System;
using System.Xml.Linq;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;

using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data
{
  internal class Migration_200730: IMigration
  {
    #region IMigration Members

    public void FillMigrationDictionary( OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary )
    {
      dictionary.Add( "BE7A00F9-69B3-4081-ACFE-A04CA5F6F8C5", UpdateEinfacheRechungenUstAlt );
    }

    #endregion IMigration Members

    #region Members

    private MigrationItem UpdateEinfacheRechungenUstAlt( Guid guid )
    {
      // A null result means GBParameter has no GBEinstellungen row.
      string einstellungen = this.GetEinstellungenXml();
      if (einstellungen != null)
      {
        // Only direct children of GEObüroEinstellungen named UmsatzsteuerAlt or
        // UmsatzsteuerErmäßigtAlt are collected.
        List<XElement> xElements = this.GetGEObüroEinstellungenElement( this.CreateDocument( einstellungen ) ).
          Elements().Where( item => item.Name == "UmsatzsteuerAlt" || item.Name == "UmsatzsteuerErmäßigtAlt" ).ToList();

        // If the checks below fail, this empty array stays in place and the SQLMigrationItem is
        // built with no statements.
        string[] schritte = new string[0];
        if (xElements.Count == 2)
        {
          // Both values must parse as invariant decimals and must not be the literal "0"; if
          // either one fails, no statement is produced.
          if (xElements.All( u => u.Value != "0" && decimal.TryParse( u.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out _ ) ))
          {
            // Invariant formatting keeps "." as the decimal separator, so the comma joining the
            // values cannot clash with a decimal comma. For example, values 16 and 5 give "16,5",
            // and the SQL tests UStSatz in (16,5).
            string ust = string.Join( ",", xElements.Select( u => decimal.Parse( u.Value, NumberStyles.Float, CultureInfo.InvariantCulture ).ToString( CultureInfo.InvariantCulture ) ) );
            schritte = new[]
              {
                $@"
UPDATE GBRechnung Set UstAlt=1
where UstAlt=0
and #Rechnungsdaten is null 
and ID in (select distinct GBBuchung.#Rechnung from GBBuchung where UStSatz in ({ust}));
				"
              };
          }
        }

        return new SQLMigrationItem( guid,
          "In einfachen Rechnungen wird das UstAlt-Feld korrigiert.",
          schritte );
      }

      // Without settings, the item still exists under its GUID, but its action does nothing.
      return new DefaultMigrationItem( guid,
          "In einfachen Rechnungen wird das UstAlt-Feld korrigiert.", o => { } );
    }

    private XElement GetGEObüroEinstellungenElement( System.Xml.Linq.XDocument doc )
    {
      // Returns null when the document root is not named GEObüroEinstellungen.
      return doc.Elements( "GEObüroEinstellungen" ).FirstOrDefault();
    }

    private XDocument CreateDocument( string xml )
    {
      return XDocument.Load( new System.Xml.XmlTextReader( new System.IO.StringReader( xml ) ) );
    }

    private string GetEinstellungenXml()
    {
      string einstellungen = null;
      string sql = "SELECT Wert FROM GBParameter WHERE NAME='GBEinstellungen'";
      using (var reader = GBDB.Instance.CreateCommand( sql ).ExecuteReader())
      {
        // Only the first row is read, and Wert is converted with ToString.
        if (reader.Read())
        {
          einstellungen = reader[0].ToString();
        }
      }

      return einstellungen;
    }

    #endregion Members
  }
}
