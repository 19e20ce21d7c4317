/*
 * Stops the migration when invoice numbers are duplicated within a company. The query finds every
 * GBRechnung whose _Nummer occurs more than once for the same order-type company, which it reaches
 * through GBAuftrag and GBAuftragsart. Each such invoice is listed next to its own company and the
 * company of its order type. If any row comes back, the user sees an error and the rows are
 * rendered through the embedded XSLT into an HTML file on the desktop. That file is opened, and an
 * ApplicationException then aborts the step.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data
{
    internal partial class Migration_4_7_3
    {
        class FirmenVerifier : MigrationItem
        {
            /// <summary>
            /// Lazy, so the communicator is created only when a conflict has to be reported.
            /// </summary>
            private Lazy<IUserCommunicator> user;

            public FirmenVerifier(Guid guid, Lazy<IUserCommunicator> user)
                : base(guid, "Prüfe Firmenzuordnungskonsistenz")
            {
                this.user = user;
            }

            protected override void ProcessMigration()
            {
                // The inner query groups by company and number: two invoices numbered 100 under
                // company 3 give a count of 2 and select number 100. The outer join then matches
                // on _Nummer alone, so every invoice numbered 100 is listed, including ones under
                // other companies.
                string query =
@"
SELECT GBRechnung.ID RechnungsId, GBRechnung._Nummer RechnungsNr, GBRechnung.#Firma RechnungsfirmaId, a.Name Rechnungsfirma, gbauftragsart.#firma AuftragsartFirmaId, b.Name AuftragsartFirma
FROM GBRechnung 
join (

	SELECT GBRechnung._Nummer
	FROM GBRechnung
	join gbauftrag on gbauftrag.ID=gbrechnung.#Auftrag
	join gbauftragsart on gbauftragsart.ID=gbauftrag.#auftragsart
	group by gbauftragsart.#Firma,GBRechnung._Nummer
	having Count(GBRechnung._Nummer) > 1

) doppelt on doppelt._Nummer=GBRechnung._Nummer
join gbauftrag on gbauftrag.ID=gbrechnung.#Auftrag
join gbauftragsart on gbauftragsart.ID=gbauftrag.#auftragsart
left join gbfirma a on a.ID=GBRechnung.#Firma
left join gbfirma b on b.ID=gbauftragsart.#Firma;";

                using (OleDbDataAdapter odbda = MigrationItem.DbConnector.CreateDataAdapter(query))
                {
                    using (DataSet ds = new DataSet())
                    {
                        // Naming the table Konflikt makes ds.GetXml emit Konflikt row elements
                        // under the default NewDataSet root, which are exactly what the two XSL
                        // templates match.
                        odbda.Fill(ds, "Konflikt");
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            string pfad = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "GEObüro-Rechnung-Firma-Konflikte.html");
                            user.Value.Error("Firmenzuordnungsprüfung", "Bei der Korrektur der Firmenzuordnung gab es Fehler. \r\n" +
                                "Bitte beheben Sie diese Fehler mithilfe der zuletzt eingesetzten GEObüro-Version oder per SQL.\r\n" +
                                "Im Anschluss an diese Meldung wird eine Log-Datei generiert mit deren Hilfe Sie die fehlerhaften Zuordnungen finden können.\r\n" + pfad);

                            KonfliktAusgabe(ds, pfad);
                            // Opens the report with the shell's default handler for .html files.
                            System.Diagnostics.Process.Start(pfad);

                            // Thrown only after the report is written and opened, so the file the
                            // message points to already exists.
                            throw new ApplicationException(@"Firmenzuordnungsprüfung nicht bestanden.
Zur Behebung prüfen Sie die Datei '" + pfad + @"'.

");
                        }
                    }
                }
            }

            /// <summary>
            /// The root template writes the heading, the explanation and the header row. Each
            /// Konflikt element becomes one table row whose six cells are selected by the same
            /// column aliases the query produces.
            /// </summary>
            private const string xsl =
@"<xsl:stylesheet xmlns:xsl=""http://www.w3.org/1999/XSL/Transform"" version=""1.0"">
<xsl:output method=""html"" indent=""yes"" version=""4.0""/>
<xsl:template match=""NewDataSet"">
  <HTML>
  <BODY>
<H1>Rechnungsnummern - Firmen - Konflikte</H1>
<P>
		Rechnungsnummern dürfen in jeder Firma nur einmal verwendet werden. <BR />
		Sind diese mehrmals vorhanden kann die Migration nicht durchgeführt werden.</P> 
    <TABLE BORDER=""1"">
			<TR>
				<TH>RechnungsId</TH>
				<TH>RechnungsNr</TH>
				<TH>RechnungsfirmaId</TH>
				<TH>Rechnungsfirma</TH>
				<TH>AuftragsartFirmaId</TH>
				<TH>AuftragsartFirma</TH>
			</TR>	
      <xsl:apply-templates select=""Konflikt""/>
    </TABLE>
    </BODY>
  </HTML>
</xsl:template>

<xsl:template match=""Konflikt"">
	<TR>
		<TD>
			<xsl:value-of select=""RechnungsId""/>
		</TD>
		<TD>
			<xsl:value-of select=""RechnungsNr""/>
		</TD>
		<TD>
			<xsl:value-of select=""RechnungsfirmaId""/>
		</TD>
		<TD>
			<xsl:value-of select=""Rechnungsfirma""/>
		</TD>
		<TD>
			<xsl:value-of select=""AuftragsartFirmaId""/>
		</TD>
		<TD>
			<xsl:value-of select=""AuftragsartFirma""/>
		</TD>
	</TR>
</xsl:template>

</xsl:stylesheet>";

            /// <summary>
            /// Transforms into an XmlWriter over a StringBuilder, then writes the result to pfad,
            /// overwriting any existing file, with the encoding from the compiled stylesheet's
            /// output settings.
            /// </summary>
            private void KonfliktAusgabe(DataSet ds, string pfad)
            { 
                StringBuilder sb=new StringBuilder();
                Encoding encoding = Encoding.Default;
                using (XmlWriter outputWriter = XmlWriter.Create(sb))
                {
                    using (XmlReader reader = XmlReader.Create(new StringReader(xsl)))
                    {
                        string xml = ds.GetXml();

                        XslCompiledTransform transform = new XslCompiledTransform();
                        transform.Load(reader);

                        XmlDocument xDoc = new XmlDocument();
                        xDoc.LoadXml(xml);

                        transform.Transform(xDoc, null, outputWriter);
                        encoding = transform.OutputSettings.Encoding;
                    }
                }

                // The StringBuilder is read only after the using block has disposed the writer,
                // which flushes any buffered output into it.
                string daten = sb.ToString();
                File.WriteAllText(pfad, daten, encoding);
            }
        }
    }
}
