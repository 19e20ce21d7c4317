/*
 * Adds the schema, lookup data and print configuration for a portal module, and converts stored
 * management-cockpit dashboards into a new column. FillMigrationDictionary registers six steps
 * only when the license reports the BSPORTBW module, and two steps for every installation. Within
 * the licensed group, the ALTER steps come first because the rename update and the inserted print
 * configuration rely on the ServiceBw and Senden columns they add. Most steps wrap fixed T-SQL in
 * SQLMigrationItem, while the dashboard step builds its UPDATE text from DashboardXmlMigration and
 * the dataSources fragment.
 */
using System;
using System.Windows.Forms;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Data {
	class Migration_210518 : IMigration {
		public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
		{
			// Without the module none of these six keys is registered, so their columns, rows and
			// renames never appear.
			if (GEObüroMain.LizenzManager.Module.BSPORTBW)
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
		/// Moves both print variants from the 1:1500 to the 1:1000 service value. ServiceBw is
		/// updated first, and each later Name or Kurzname update matches the new ServiceBw together
		/// with the old text, so a name changed by hand is kept. For example, a row Papier_1_1500 /
		/// sPapier 1:1500 / P15 ends as Papier_1_1000 / sPapier 1:1000 / P10.
		/// </summary>
		private MigrationItem ChangeBsPortalBwVorgangsartNamen(Guid guid)
		{
			string[] s = {@"
UPDATE GBVorgangsart
SET ServiceBw='Papier_1_1000'
WHERE ServiceBw='Papier_1_1500'",
 @"
UPDATE GBVorgangsart
SET Name = 'sPapier 1:1000'
WHERE ServiceBw='Papier_1_1000' AND Name='sPapier 1:1500'
",@"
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
",@"
UPDATE GBVorgangsart
SET Kurzname = 'PD10'
WHERE ServiceBw='PDF_1_1000' AND Kurzname='PD15'
"};
			return new GEObüro.Data.OleDb.SQLMigrationItem(guid, "Maßstab 1:1500 in 1:1000 ändern", s);
		}

		/// <summary>
		/// The ALTER must precede both updates because they write Daten. The first update handles
		/// dashboards with an opening &lt;DataSources&gt; tag, and the second handles those with an
		/// empty &lt;DataSources/&gt; element.
		/// </summary>
		private MigrationItem  AddMmcDataColumn(Guid arg)
		{
			string[] s = {@"
ALTER TABLE GBManagementCockpit
ADD Daten nvarchar(max);
",
			DashboardXmlMigration("<DataSources>"),
			DashboardXmlMigration("<DataSources/>",true)
		};

			return new GEObüro.Data.OleDb.SQLMigrationItem(arg, "MMC Datenkonvertierung", s);
		}

		/// <summary>
		/// Builds an UPDATE that copies XmlDaten as text into Daten with every occurrence of
		/// replace swapped for the dataSources fragment. With ending false, the fragment's own open
		/// &lt;DataSources&gt; takes the place of the original tag, and the original children and
		/// closing tag follow it. With ending true, the self-closing tag becomes the fragment plus
		/// a closing &lt;/DataSources&gt;. Rows whose XmlDaten is NULL or lacks the tag are
		/// skipped.
		/// </summary>
		private string DashboardXmlMigration(string replace, bool ending = false)
		{
			string end = ending ? "</DataSources>" : string.Empty;
			// replace and the fragment are pasted into the SQL without escaping, so neither may
			// contain a single quote. The % on both sides lets LIKE find the tag anywhere in the
			// text.
			return $@"
update GBManagementCockpit
SET Daten=replace(CAST(XmlDaten as nvarchar(max)), '{replace}', N'	{dataSources}
	{end}
')
WHERE XmlDaten IS NOT NULL AND CAST(XmlDaten as nvarchar(max)) like '%{replace}%';
";
		}
		/// <summary>
		/// Connection definitions followed by an opened DataSources element with one SqlDataSource
		/// per dashboard source. The element is left unclosed here; its closing tag comes either
		/// from the original XML or from the ending argument.
		/// </summary>
		const string dataSources = @"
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

		/// <summary>
		/// Registered after AlterVorgangsart and the rename step, so ServiceBw already exists when
		/// it runs.
		/// </summary>
		private MigrationItem InsertOrVorgangsarten(Guid arg) { return new ServiceBwVorgangsartenMigrationsItem(arg); }

		private MigrationItem CopyErinnerungenAuswahl(Guid arg) { return new ErinnerungenMigrationsItem(arg,"Migration der Erinnerungenauswahl"); }

		/// <summary>
		/// Inserts one print type named BSPortalBW, with #Computer and #Benutzer left NULL,
		/// carrying a fixed configuration XML. The string is verbatim but not interpolated, so
		/// {VORGANGID} reaches the database literally and each doubled quote arrives as one double
		/// quote. The mail text updates GBVorgang.Senden, which AlterVorgang adds earlier in the
		/// same group.
		/// </summary>
		private MigrationItem AddDruckart(Guid arg)
		{
			string[] cmds = {@"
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
"};
			return new GEObüro.Data.OleDb.SQLMigrationItem(arg, "Druckart hinzufügen", cmds);
		}

		/// <summary>
		/// ProzessId is nullable, so existing orders simply get no value.
		/// </summary>
		private MigrationItem AlterGBAuftrag(Guid arg)
		{
			string[] cmds = {
				@"
ALTER TABLE GBAuftrag
ADD ProzessId varchar(100);
"
			};
			return new GEObüro.Data.OleDb.SQLMigrationItem(arg, "Hinzufügen Spalte ProzessId in GBAuftrag", cmds);
		}

		/// <summary>
		/// Adds the ServiceBw key that the rename step matches on, plus a Betreff text. Both
		/// columns are nullable, so existing rows stay valid.
		/// </summary>
		private MigrationItem AlterVorgangsart(Guid guid) {
			string[] cmds = {
				@"
ALTER TABLE GBVorgangsart
ADD
	ServiceBw varchar(100),
	Betreff varchar(200);
"
			};
			return new GEObüro.Data.OleDb.SQLMigrationItem(guid, "Hinzufügen Spalte ServiceBw in GBVorgangsart", cmds);
		}

		/// <summary>
		/// Gr_DIN_A3 and Senden are NOT NULL with default 0, which fills existing rows with 0 so
		/// the ALTER succeeds on a populated table. Gesendet_am is a computed column reading
		/// _Gesendet_am, so values are written to _Gesendet_am.
		/// </summary>
		private MigrationItem AlterVorgang(Guid guid) {
			string[] cmds = {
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
			};
			return new GEObüro.Data.OleDb.SQLMigrationItem(guid, "Hinzufügen ServiceBw-Spalten in GBVorgang", cmds);
		}
	}
}
