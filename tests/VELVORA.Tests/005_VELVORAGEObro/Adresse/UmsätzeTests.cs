using System;
using System.Linq;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Adresse;
using VELVORA.GEObüro.Adresse.Umsätze;
using VELVORA.GEObüro.Adresse.Umsätze.Dal;
using VELVORA.GEObüro.Contracts.Data;
using Xunit;

namespace VELVORA.Tests.GEObuero.Adresse
{
    /// <summary>
    /// The turnover of an address sums per month the invoices of the orders on which it (direct)
    /// or one of its sub-addresses (indirect) is cost bearer, with each order and invoice in the
    /// details.
    /// </summary>
    public class UmsätzeTests
    {
        [Fact]
        public void Umsätze_SummiertDieRechnungenDerAufträgeDerAdresseUndIhrerUnteradressen()
        {
            var auswahl = new Lazy<IIdSelections>(() => Fake<IIdSelections>.Of(("SelectionMode", SelectionType.Recursive), ("Ids", new[] { 7 })));
            var ansicht = new Lazy<IUmsätzeViewModel>(() => Fake<IUmsätzeViewModel>.Of(("ShowKostenträger", true), ("ShowDetails", true)));
            var query = new UmsätzeQuery(new AdresseQueryBuilder(auswahl), ansicht);

            Assert.Equal("SELECT YEAR([r].[Datum]) AS [Jahr], MONTH([r].[Datum]) AS [Monat],"
                + " SUM(CASE WHEN [d].[#Auftrag] IS NULL THEN 0 ELSE [b].[Betrag] END) AS [BetragDirekt],"
                + " SUM(CASE WHEN [d].[#Auftrag] IS NULL THEN [b].[Betrag] ELSE 0 END) AS [BetragIndirekt],"
                + " SUM([b].[Betrag]) AS [BetragGesamt], [r].[#Auftrag], [r].[ID] AS [#Rechnung] FROM [GBRechnung] AS [r] "
                + "\nINNER JOIN (SELECT [#Rechnung], SUM([Betrag]) AS [Betrag] FROM [GBBuchung] WHERE [#Buchungsart] <> ? GROUP BY [#Rechnung]) AS [b] ON ([b].[#Rechnung] = [r].[ID])"
                + "\nINNER JOIN (SELECT DISTINCT [#Auftrag] FROM [GBAuftragAdresse] WHERE [#Adresstyp] IN (?)"
                + " AND ([#Adresse] IN (?) OR [#Adresse] IN (SELECT [ID] FROM [GBAdresse] WHERE [#Adresse#übergeordnet] IN (?)))) AS [a] ON ([a].[#Auftrag] = [r].[#Auftrag])"
                + "\nLEFT JOIN (SELECT DISTINCT [#Auftrag] FROM [GBAuftragAdresse] WHERE [#Adresstyp] IN (?) AND [#Adresse] IN (?)) AS [d] ON ([d].[#Auftrag] = [r].[#Auftrag])"
                + " GROUP BY YEAR([r].[Datum]), MONTH([r].[Datum]), [r].[#Auftrag], [r].[ID] ORDER BY [Jahr], [Monat]", query.Select);
            // no payments; cost bearers (4) of the address 7 and of its sub-addresses, and of 7 itself
            Assert.Equal(new object[] { -1, 4, 7, 7, 4, 7 }, query.Parameters.ToArray());
        }
    }
}
