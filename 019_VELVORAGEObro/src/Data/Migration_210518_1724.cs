/*
 * Defines database migration steps for the Vorgang, Vorgangsart, Auftrag and Druckart tables and
 * for management-cockpit dashboards, registered as GUID-keyed factories. Six steps are registered
 * only when the licence module flag BSPORTBW is set; the reminder-selection copy and the dashboard
 * data conversion are always registered. Most steps return a SQLMigrationItem holding a
 * description and T-SQL statements, while two delegate to separate item classes. The dashboard
 * step builds its SQL from the dataSources fragment through DashboardXmlMigration.
 */
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Data
{
    internal class Migration_210518_1724 : IMigration
    {
        /// <summary>
        /// XML fragment spliced into dashboard definitions: one named connection followed by an
        /// SqlDataSource per report, each pointing at that connection. It opens &lt;DataSources&gt;
        /// but never closes it, because the closing tag is either kept from the replaced original
        /// or appended by DashboardXmlMigration. It contains no single quotes, which keeps it
        /// intact inside the N'...' literal it is embedded in.
        /// </summary>
        string dataSources =@"
	<DataConnections>
    <DataConnection Name=""GEObüroConnection"" ConnectionString=""XpoProvider=MSSqlServer;Data Source=.\VELVORA2019;User ID=sa;Initial Catalog=geobürodemo;Persist Security Info=true"" />
  </DataConnections>
  <DataSources>
    <SqlDataSource Name=""Abrechnungspotentiale"" ComponentName=""Abrechnungspotentiale"">
      <Connection Name=""GEObüroConnection"" ConnectionString=""XpoProvider=MSSqlServer;Data Source=.\VELVORA2019;User ID=sa;Initial Catalog=geobürodemo;Persist Security Info=true"" />
      <ConnectionOptions CloseConnection=""true"" />
    </SqlDataSource>
    <SqlDataSource Name=""AdressAktivitäten"" ComponentName=""AdressAktivitäten"">
      <Connection Name=""GEObüroConnection"" ConnectionString=""XpoProvider=MSSqlServer;Data Source=.\VELVORA2019;User ID=sa;Initial Catalog=geobürodemo;Persist Security Info=true"" />
      <ConnectionOptions CloseConnection=""true"" />
    </SqlDataSource>
    <SqlDataSource Name=""AuftragsAktivitäten"" ComponentName=""AuftragsAktivitäten"">
      <Connection Name=""GEObüroConnection"" ConnectionString=""XpoProvider=MSSqlServer;Data Source=.\VELVORA2019;User ID=sa;Initial Catalog=geobürodemo;Persist Security Info=true"" />
      <ConnectionOptions CloseConnection=""true"" />
    </SqlDataSource>
    <SqlDataSource Name=""Auftragseingang"" ComponentName=""Auftragseingang"">
      <Connection Name=""GEObüroConnection"" ConnectionString=""XpoProvider=MSSqlServer;Data Source=.\VELVORA2019;User ID=sa;Initial Catalog=geobürodemo;Persist Security Info=true"" />
      <ConnectionOptions CloseConnection=""true"" />
    </SqlDataSource>
    <SqlDataSource Name=""Einsatzplanung"" ComponentName=""Einsatzplanung"">
      <Connection Name=""GEObüroConnection"" ConnectionString=""XpoProvider=MSSqlServer;Data Source=.\VELVORA2019;User ID=sa;Initial Catalog=geobürodemo;Persist Security Info=true"" />
      <ConnectionOptions CloseConnection=""true"" />
    </SqlDataSource>
    <SqlDataSource Name=""FehlendeTagebücher"" ComponentName=""FehlendeTagebücher"">
      <Connection Name=""GEObüroConnection"" ConnectionString=""XpoProvider=MSSqlServer;Data Source=.\VELVORA2019;User ID=sa;Initial Catalog=geobürodemo;Persist Security Info=true"" />
      <ConnectionOptions CloseConnection=""true"" />
    </SqlDataSource>
    <SqlDataSource Name=""Forderungen"" ComponentName=""Forderungen"">
      <Connection Name=""GEObüroConnection"" ConnectionString=""XpoProvider=MSSqlServer;Data Source=.\VELVORA2019;User ID=sa;Initial Catalog=geobürodemo;Persist Security Info=true"" />
      <ConnectionOptions CloseConnection=""true"" />
    </SqlDataSource>
    <SqlDataSource Name=""ForderungsVerlust"" ComponentName=""ForderungsVerlust"">
      <Connection Name=""GEObüroConnection"" ConnectionString=""XpoProvider=MSSqlServer;Data Source=.\VELVORA2019;User ID=sa;Initial Catalog=geobürodemo;Persist Security Info=true"" />
      <ConnectionOptions CloseConnection=""true"" />
    </SqlDataSource>
    <SqlDataSource Name=""GeplanteVorgänge"" ComponentName=""GeplanteVorgänge"">
      <Connection Name=""GEObüroConnection"" ConnectionString=""XpoProvider=MSSqlServer;Data Source=.\VELVORA2019;User ID=sa;Initial Catalog=geobürodemo;Persist Security Info=true"" />
      <ConnectionOptions CloseConnection=""true"" />
    </SqlDataSource>
    <SqlDataSource Name=""Gewinnverteilung"" ComponentName=""Gewinnverteilung"">
      <Connection Name=""GEObüroConnection"" ConnectionString=""XpoProvider=MSSqlServer;Data Source=.\VELVORA2019;User ID=sa;Initial Catalog=geobürodemo;Persist Security Info=true"" />
      <ConnectionOptions CloseConnection=""true"" />
    </SqlDataSource>
    <SqlDataSource Name=""GewinnverteilungNachAuftragsart"" ComponentName=""GewinnverteilungNachAuftragsart"">
      <Connection Name=""GEObüroConnection"" ConnectionString=""XpoProvider=MSSqlServer;Data Source=.\VELVORA2019;User ID=sa;Initial Catalog=geobürodemo;Persist Security Info=true"" />
      <ConnectionOptions CloseConnection=""true"" />
    </SqlDataSource>
    <SqlDataSource Name=""MitarbeiterHeute"" ComponentName=""MitarbeiterHeute"">
      <Connection Name=""GEObüroConnection"" ConnectionString=""XpoProvider=MSSqlServer;Data Source=.\VELVORA2019;User ID=sa;Initial Catalog=geobürodemo;Persist Security Info=true"" />
      <ConnectionOptions CloseConnection=""true"" />
    </SqlDataSource>
    <SqlDataSource Name=""ÜberschritteneVorgänge"" ComponentName=""ÜberschritteneVorgänge"">
      <Connection Name=""GEObüroConnection"" ConnectionString=""XpoProvider=MSSqlServer;Data Source=.\VELVORA2019;User ID=sa;Initial Catalog=geobürodemo;Persist Security Info=true"" />
      <ConnectionOptions CloseConnection=""true"" />
    </SqlDataSource>
    <SqlDataSource Name=""Umsätze"" ComponentName=""Umsätze"">
      <Connection Name=""GEObüroConnection"" ConnectionString=""XpoProvider=MSSqlServer;Data Source=.\VELVORA2019;User ID=sa;Initial Catalog=geobürodemo;Persist Security Info=true"" />
      <ConnectionOptions CloseConnection=""true"" />
    </SqlDataSource>
    <SqlDataSource Name=""Umsatz"" ComponentName=""Umsatz"">
      <Connection Name=""GEObüroConnection"" ConnectionString=""XpoProvider=MSSqlServer;Data Source=.\VELVORA2019;User ID=sa;Initial Catalog=geobürodemo;Persist Security Info=true"" />
      <ConnectionOptions CloseConnection=""true"" />
    </SqlDataSource>
    <SqlDataSource Name=""UmsatzJeAuftraggeber"" ComponentName=""UmsatzJeAuftraggeber"">
      <Connection Name=""GEObüroConnection"" ConnectionString=""XpoProvider=MSSqlServer;Data Source=.\VELVORA2019;User ID=sa;Initial Catalog=geobürodemo;Persist Security Info=true"" />
      <ConnectionOptions CloseConnection=""true"" />
    </SqlDataSource>
    <SqlDataSource Name=""UmsatzJeKunde"" ComponentName=""UmsatzJeKunde"">
      <Connection Name=""GEObüroConnection"" ConnectionString=""XpoProvider=MSSqlServer;Data Source=.\VELVORA2019;User ID=sa;Initial Catalog=geobürodemo;Persist Security Info=true"" />
      <ConnectionOptions CloseConnection=""true"" />
    </SqlDataSource>
    <SqlDataSource Name=""Umsatzverluste"" ComponentName=""Umsatzverluste"">
      <Connection Name=""GEObüroConnection"" ConnectionString=""XpoProvider=MSSqlServer;Data Source=.\VELVORA2019;User ID=sa;Initial Catalog=geobürodemo;Persist Security Info=true"" />
      <ConnectionOptions CloseConnection=""true"" />
    </SqlDataSource>
";

        public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
        {
            // Registration order follows the schema dependencies: ServiceBw is added to
            // GBVorgangsart before the step that selects rows by ServiceBw, and GBVorgang gains
            // Senden before the print type whose mail text sets it.
            if(GEObüroMain.LizenzManager.Module.BSPORTBW)
            { 
                dictionary.Add("247D6F80-29DC-48E1-A499-557C91756686", AlterVorgangsart);
                dictionary.Add("5239A229-ED68-481C-A50E-50EABB63A44B", AlterVorgang);
                dictionary.Add("15703B60-A4FB-40BC-B5A3-4B0F3D70C3BB", AlterGBAuftrag);
                dictionary.Add("7C082BA0-2C48-433E-B751-AB412B052A34", ChangeBsPortalBwVorgangsartNamen);
                dictionary.Add("DA19E094-1B6A-46E9-B51D-32473EE0966E", InsertOrVorgangsarten);
                dictionary.Add("C936FE65-EAF1-4322-892A-A111069B3493", AddDruckart);
            }
            dictionary.Add("5B983B94-49D1-48FA-8A58-0AEF622B0248", CopyErinnerungenAuswahl);
            dictionary.Add("A3358529-F204-40D6-AF42-7D3E729DBCAC", AddMmcDataColumn);
        }

        /// <summary>
        /// Moves scale 1:1500 print types to 1:1000 for paper and PDF. In each group the ServiceBw
        /// update runs first, and the Name and Kurzname updates then filter on the new ServiceBw
        /// value, so moving them ahead would match no rows. Names and short names are rewritten
        /// only when they still hold the old standard text; a renamed row keeps its own name but
        /// still gets the new ServiceBw.
        /// </summary>
        private MigrationItem ChangeBsPortalBwVorgangsartNamen(Guid guid)
        {
            return new SQLMigrationItem(guid, "Maßstab 1:1500 in 1:1000 ändern", new string[]
            {@"
UPDATE GBVorgangsart
SET ServiceBw='Papier_1_1000'
WHERE ServiceBw='Papier_1_1500'",
            @"
UPDATE GBVorgangsart
SET Name = 'sPapier 1:1000'
WHERE ServiceBw='Papier_1_1000' AND Name='sPapier 1:1500'
",
            @"
UPDATE GBVorgangsart
SET Kurzname = 'P10'
WHERE ServiceBw='Papier_1_1000' AND Kurzname='P15'
",
            @"
UPDATE GBVorgangsart
SET ServiceBw='PDF_1_1000'
WHERE ServiceBw='PDF_1_1500'",
            @"
UPDATE GBVorgangsart
SET Name = 'sPDF 1:1000'
WHERE ServiceBw='PDF_1_1000' AND Name='sPDF 1:1500'
",
            @"
UPDATE GBVorgangsart
SET Kurzname = 'PD10'
WHERE ServiceBw='PDF_1_1000' AND Kurzname='PD15'
"
            });
        }

        /// <summary>
        /// Adds the Daten column and fills it from XmlDaten with the connection fragment inserted.
        /// The first replacement handles an opening &lt;DataSources&gt; tag, whose existing entries
        /// and closing tag follow the inserted text; the second handles an empty
        /// &lt;DataSources/&gt; element, which needs the closing tag appended. Rows whose XmlDaten
        /// is NULL or contains neither tag keep Daten NULL.
        /// </summary>
        private MigrationItem AddMmcDataColumn(Guid arg)
        {
            return new SQLMigrationItem(arg, "MMC Datenkonvertierung", new string[]
            {@"
ALTER TABLE GBManagementCockpit
ADD Daten nvarchar(max);
",
            DashboardXmlMigration("<DataSources>"),
            DashboardXmlMigration("<DataSources/>", true)
            }
            );
        }

        /// <summary>
        /// Builds one UPDATE that replaces each occurrence of the given tag in XmlDaten, cast to
        /// nvarchar(max), with a tab, the dataSources fragment, a newline and tab, and the closing
        /// tag when ending is true. The WHERE clause limits it to rows whose XML contains the tag.
        /// For example, with "&lt;DataSources/&gt;" and ending true, the empty element becomes the
        /// fragment followed by &lt;/DataSources&gt;. The tag is pasted unescaped into both the
        /// replace call and the LIKE pattern, so it must contain no quotes or LIKE wildcards.
        /// </summary>
        private string DashboardXmlMigration(string replace, bool ending = false)
        {
            string endingTag = ending ? "</DataSources>" : string.Empty;
            return @"
update GBManagementCockpit
SET Daten=replace(CAST(XmlDaten as nvarchar(max)), '"+ replace +@"', N'	"+ dataSources +@"
	"+ endingTag +@"
')
WHERE XmlDaten IS NOT NULL AND CAST(XmlDaten as nvarchar(max)) like '%"+replace+@"%';
";
        }

        /// <summary>
        /// The work is done by ServiceBwVorgangsartenMigrationsItem; this factory only passes on
        /// the step GUID.
        /// </summary>
        private MigrationItem InsertOrVorgangsarten(Guid arg)
        {
            return new ServiceBwVorgangsartenMigrationsItem(arg);
        }

        /// <summary>
        /// Delegates to ErinnerungenMigrationsItem with the step description; registered regardless
        /// of the licence flag.
        /// </summary>
        private MigrationItem CopyErinnerungenAuswahl(Guid arg)
        {
            return new ErinnerungenMigrationsItem(arg, "Migration der Erinnerungenauswahl");
        }

        /// <summary>
        /// Inserts one GBDruckart row named BSPortalBW with no computer or user assignment and a
        /// serialized DruckartKonfig. The doubled quotes are verbatim-string escapes and reach the
        /// database as single double quotes. The printer section is a DataSet schema with an empty
        /// diffgram, so it carries no printer rows. MailText embeds an UPDATE that sets SENDEN=1
        /// with a {VORGANGID} placeholder, aimed at the Senden column added by AlterVorgang.
        /// </summary>
        private MigrationItem AddDruckart(Guid arg)
        {
            return new SQLMigrationItem(arg, "Druckart hinzufügen", new string[]
            {
                @"
INSERT INTO [dbo].[GBDruckart]
           ([Name]
           ,[#Computer]
           ,[#Benutzer]
           ,[Konfig])
     VALUES
           ('BSPortalBW',
           NULL,
           NULL,
           '<?xml version=""1.0"" encoding=""Windows-1252""?>
<DruckartKonfig xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"">
  <DruckerKonfig>
    <xs:schema id=""NewDataSet"" xmlns="""" xmlns:xs=""http://www.w3.org/2001/XMLSchema"" xmlns:msdata=""urn:schemas-microsoft-com:xml-msdata"">
      <xs:element name=""NewDataSet"" msdata:IsDataSet=""true"" msdata:UseCurrentLocale=""true"">
        <xs:complexType>
          <xs:choice minOccurs=""0"" maxOccurs=""unbounded"">
            <xs:element name=""Konfig"">
              <xs:complexType>
                <xs:sequence>
                  <xs:element name=""Drucker"" type=""xs:string"" />
                  <xs:element name=""Schacht"" type=""xs:string"" minOccurs=""0"" />
                  <xs:element name=""Kopien"" type=""xs:int"" default=""1"" minOccurs=""0"" />
                  <xs:element name=""Seite_von"" type=""xs:int"" minOccurs=""0"" />
                  <xs:element name=""Seite_bis"" type=""xs:int"" minOccurs=""0"" />
                  <xs:element name=""Duplex"" type=""xs:boolean"" default=""false"" />
                  <xs:element name=""Makro"" type=""xs:string"" minOccurs=""0"" />
                  <xs:element name=""Quer"" type=""xs:boolean"" default=""false"" />
                  <xs:element name=""PrinterSettings"" type=""xs:base64Binary"" minOccurs=""0"" />
                </xs:sequence>
              </xs:complexType>
            </xs:element>
          </xs:choice>
        </xs:complexType>
      </xs:element>
    </xs:schema>
    <diffgr:diffgram xmlns:msdata=""urn:schemas-microsoft-com:xml-msdata"" xmlns:diffgr=""urn:schemas-microsoft-com:xml-diffgram-v1"" />
  </DruckerKonfig>
  <MailArt>5</MailArt>
  <MailText>\VORGANGSQL(""UPDATE GBVorgang SET SENDEN=1 WHERE ID={VORGANGID}"")</MailText>
  <MailAnhänge />
  <MailBearbeiten>false</MailBearbeiten>
  <FaxMerken>false</FaxMerken>
  <RtfToPdfByWord>true</RtfToPdfByWord>
  <MailAnhängeMitUnterverzeichnissen>false</MailAnhängeMitUnterverzeichnissen>
</DruckartKonfig>');
"
            }
            );
        }

        /// <summary>
        /// Adds a nullable ProzessId column of up to 100 characters to GBAuftrag; existing rows get
        /// NULL.
        /// </summary>
        private MigrationItem AlterGBAuftrag(Guid arg)
        {
            return new SQLMigrationItem(arg, "Hinzufügen Spalte ProzessId in GBAuftrag", new string[]
            {
                @"
ALTER TABLE GBAuftrag
ADD ProzessId varchar(100);
"
            });
        }

        /// <summary>
        /// Adds ServiceBw and Betreff as nullable columns; ChangeBsPortalBwVorgangsartNamen selects
        /// and rewrites rows by ServiceBw, so this step has to run first.
        /// </summary>
        private MigrationItem AlterVorgangsart(Guid guid)
        {
            return new SQLMigrationItem(guid, "Hinzufügen Spalte ServiceBw in GBVorgangsart", new string[]
            {
                @"
ALTER TABLE GBVorgangsart
ADD
	ServiceBw varchar(100),
	Betreff varchar(200);
"
            });
        }

        /// <summary>
        /// Anzahl and _MessageId are nullable. Gr_DIN_A3 and Senden are NOT NULL with default 0, so
        /// existing rows get 0 and inserts that omit them stay valid. Gesendet_am is a computed
        /// column that mirrors _Gesendet_am, so it is read-only and the send time has to be written
        /// to _Gesendet_am.
        /// </summary>
        private MigrationItem AlterVorgang(Guid guid)
        {
            return new SQLMigrationItem(guid, "Hinzufügen ServiceBw-Spalten in GBVorgang", new string[]
            {
                @"
ALTER TABLE GBVorgang
ADD
	Anzahl INT,
	Gr_DIN_A3 BIT NOT NULL DEFAULT(0),
	Senden BIT NOT NULL DEFAULT(0),
	Gesendet_am as (_Gesendet_am),
	_Gesendet_am datetime,
	_MessageId NVARCHAR(100)
;
"
            });
        }
    }
}
