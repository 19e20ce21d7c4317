/*
 * Copies an Ansatz inside one transaction. Its GBRechnungsdaten row is copied with a new Ansatz
 * number, and its GBRechnungsdatenArtikelstamm lines are copied onto the new row. Lines for one
 * fixed article GUID are left out.
 */
using System;
using System.Linq;

using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Models;
using VELVORA.GEObüro.Data.OleDb;


namespace VELVORA.GEObüro.Abrechnungsmodule.Data
{
	internal class AnsatzDuplizieren
	{

    /// <summary>
    /// Article GUID whose lines are not copied; it is written in upper case into the SQL text.
    /// </summary>
    private const string BARTIKEL_REISEKOSTEN_PAUSCHAL = "c8d24009-febd-4f6a-bcc3-66fe7b0fa671";

    private readonly IDbConnector dbConnector;

    public AnsatzDuplizieren(IDbConnector dbConnector)
		{
      this.dbConnector = dbConnector;
    }

		public int DuplicateAnsatz(int ansatzId, int nächsteAnsatznummer)
		{
      // Both inserts share one transaction, and the error handler rethrows, so a failure reaches
      // the caller as an exception.
      var tx = new TransactionExecuter(dbConnector);
      int neueAnsatzId = -1;
      tx.ExecuteTransaction(
        _ =>
        {
          // The header must be copied first, because its new ID becomes the #Rechnungsdaten of
          // every copied line.
          neueAnsatzId = DuplicateRechnungsdaten(ansatzId, nächsteAnsatznummer);
          DuplicateRechnungsdatenArtikelstamm(ansatzId, neueAnsatzId);          
        },
        e =>
        {
          throw e;
        });
      return neueAnsatzId;
    }

    private int DuplicateRechnungsdaten(int ansatzId, int nächsteAnsatznummer)
    {
      // The ? parameters are bound by position: first the new Ansatz number, then the source ID.
      // The trailing select returns the identity of the inserted row.
      string sqlInsert = @"	
INSERT INTO GBRechnungsdaten (#Auftrag, Ansatznr, Ansatzname, Konfig, IsVorlage)
SELECT #Auftrag, ?, Ansatzname, Konfig, IsVorlage
FROM GBRechnungsdaten
WHERE Id=?; select coalesce(Scope_Identity(),@@IDENTITY);";

      return dbConnector.ExecuteScalar<int>(sqlInsert, nächsteAnsatznummer, ansatzId);
    }

    private void DuplicateRechnungsdatenArtikelstamm(int ansatzId, int neueAnsatzId)
    {
      string sqlInsert = $@"
INSERT INTO GBRechnungsdatenArtikelstamm
           ([#Rechnungsdaten]
           ,[Sortierung]
           ,[Ebene]
           ,[Posnr]
           ,[#Artikelstamm]
           ,[Anzahl]
           ,[Einzelpreis]
           ,[Einkaufspreis]
           ,[Postentyp]
           ,[Format]
           ,[Rabatt]
           ,[Text]
           ,[XmlDaten]
           ,[Name]
           ,[Paragraph])
SELECT ?
           ,[Sortierung]
           ,[Ebene]
           ,[Posnr]
           ,[#Artikelstamm]
           ,[Anzahl]
           ,[Einzelpreis]
           ,[Einkaufspreis]
           ,[Postentyp]
           ,[Format]
           ,[Rabatt]
           ,[Text]
           ,[XmlDaten]
           ,[Name]
           ,[Paragraph]
FROM GBRechnungsdatenArtikelstamm
where #Rechnungsdaten = ?
and #Artikelstamm not in (select ID from GBArtikelstamm where GUID = '{BARTIKEL_REISEKOSTEN_PAUSCHAL.ToUpper()}')
";

      // The argument order matches the placeholders: the new header ID goes into the select list,
      // the source header ID into the where clause.
      dbConnector.ExecuteNonQuery(sqlInsert, neueAnsatzId, ansatzId);
    }

  }
}
