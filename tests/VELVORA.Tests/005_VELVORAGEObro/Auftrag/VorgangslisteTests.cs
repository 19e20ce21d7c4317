using System;
using System.Linq;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Adresse;
using VELVORA.GEObüro.Auftrag;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Vorgangs.Dal;
using Xunit;

namespace VELVORA.Tests.GEObuero.Auftrag
{
    /// <summary>
    /// The case list of the order and the address screens loads the cases of the selected orders or
    /// addresses and narrows their amounts to the same cases; the address summary adds the cases
    /// of the subordinate addresses.
    /// </summary>
    public class VorgangslisteTests
    {
        private static Lazy<IIdSelections> Auswahl(SelectionType modus, params int[] ids)
            => new Lazy<IIdSelections>(() => Fake<IIdSelections>.Of(("SelectionMode", modus), ("Ids", ids)));

        [Fact]
        public void Vorgangsliste_LädtDieVorgängeDerGewähltenAufträgeMitIhrenBeträgen()
        {
            var auswahl = Auswahl(SelectionType.Detail, 7);
            var query = new AuftragAdresseVorgangsQuery(new VorgangsQueryBuilder(() => false, () => true), new AuftragAdresseQueryBuilder(auswahl), auswahl);

            var sql = query.Select;

            const string vorgänge = " IN (SELECT [v].[ID] FROM [GBVorgang] AS [v] WHERE [v].[#Auftrag] IN (?))";
            // invoices, offers and incoming invoices, then the cases themselves
            Assert.Equal(3, sql.Split(new[] { "[#Vorgang]" + vorgänge }, StringSplitOptions.None).Length - 1);
            Assert.EndsWith("WHERE [t].[ID]" + vorgänge, sql);
            Assert.Equal(new object[] { 7, 7, 7, 7 }, query.Parameters.ToArray());
        }

        [Fact]
        public void Vorgangsliste_LädtInDerAdressZusammenfassungAuchDieVorgängeDerUnteradressen()
        {
            var auswahl = Auswahl(SelectionType.Recursive, 3);
            var query = new AuftragAdresseVorgangsQuery(new VorgangsQueryBuilder(() => true, () => false), new AdresseQueryBuilder(auswahl), auswahl);

            var sql = query.Select;

            Assert.EndsWith("WHERE [#Vorgangsart] <> ? AND [t].[ID] IN (SELECT [v].[ID] FROM [GBVorgang] AS [v] \nINNER JOIN [GBAdresse] ON [GBAdresse].[ID] = [v].[#Adresse]"
                + " WHERE [v].[#Adresse] IN (?) OR [v].[#Adresse] IN (SELECT [ID] FROM [GBAdresse] WHERE [#Adresse#übergeordnet] IN (?)))", sql);
        }
    }
}
