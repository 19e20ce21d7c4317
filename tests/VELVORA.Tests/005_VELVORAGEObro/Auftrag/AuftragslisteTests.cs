using System;
using System.Data;
using System.Linq;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Auftrag;
using VELVORA.GEObüro.Auftragsliste;
using VELVORA.GEObüro.Contracts.Data;
using Xunit;

namespace VELVORA.Tests.GEObuero.Auftrag
{
    /// <summary>
    /// An order list keeps the orders put on it under its number; the lists of the selected orders
    /// (hours, addresses, costs) and the archiving of orders filter by the given orders, in the
    /// summary view and for archiving also by the sections of those orders.
    /// </summary>
    public class AuftragslisteTests
    {
        [Fact]
        public void Auftragsliste_NimmtIhreAufträgeUnterIhrerNummerAuf()
        {
            var repository = new AuftragAuftragslisteRepository(null, new AuftragAuftragslisteQuery());
            var table = repository.DataTable;
            table.Columns.Add("#Auftragsliste", typeof(int));
            table.Columns.Add("#Auftrag", typeof(int));
            var neu = table.Rows.Add(-1, 7);
            var entfernt = table.Rows.Add(5, 9);
            entfernt.AcceptChanges();
            entfernt.Delete();

            // as the list's controller does once the saved list has its number
            new AuftragAuftragslisteController(repository).SetAdresslisteId(12);

            Assert.Equal(12, neu["#Auftragsliste"]);
            Assert.Equal(12, table.NewRow()["#Auftragsliste"]);
            // an order taken off the list is deleted under its old list
            Assert.Equal(5, entfernt["#Auftragsliste", DataRowVersion.Original]);
        }

        [Fact]
        public void Archivieren_FiltertDieGegebenenAufträgeUndIhreAbschnitte()
        {
            var filter = new AuftragUndDerenAbschnitteFilterQuery(new[] { 3, 7 });

            Assert.Equal("(GBAuftrag.ID IN(3,7) or GBAuftrag.Abschnitt is not null and GBAuftrag.#Auftrag#Hauptauftrag IN (3,7))", filter.GetWhere());
        }

        private static (string sql, object[] parameter) Tagezeilen(SelectionType modus, params int[] aufträge)
        {
            var auswahl = new Lazy<IIdSelections>(() => Fake<IIdSelections>.Of(("SelectionMode", modus), ("Ids", aufträge)));
            var query = new AuftragTableQuery("GBTagezeile", new AuftragAdresseQueryBuilder(auswahl), auswahl);
            var sql = query.Select;
            return (sql, query.Parameters.ToArray());
        }

        [Fact]
        public void Auftragsliste_LädtNurDieZeilenDerGewähltenAufträge()
        {
            var (sql, parameter) = Tagezeilen(SelectionType.Detail, 7, 9);

            Assert.Equal("SELECT [t].* FROM [GBTagezeile] AS [t] WHERE [t].[#Auftrag] IN (?, ?)", sql);
            Assert.Equal(new object[] { 7, 9 }, parameter);
        }

        [Fact]
        public void Auftragsliste_LädtInDerZusammenfassungAuchDieAbschnitteMitIhremNamen()
        {
            var (sql, parameter) = Tagezeilen(SelectionType.Zusammenfassung, 7);

            Assert.Equal("SELECT [t].*, isnull(cast ([Abschnitt] as varchar) + ' ' + isnull([Abschnittname],''),'') AS Abschnitt"
                + " FROM [GBTagezeile] AS [t] \nINNER JOIN [GBAuftrag] ON [GBAuftrag].[ID] = [t].[#Auftrag]"
                + " WHERE [t].[#Auftrag] IN (?) OR [#Auftrag] IN (SELECT [ID] FROM [GBAuftrag] WHERE [Abschnitt] IS NOT NULL AND [#Auftrag#Hauptauftrag] IN (?))", sql);
            Assert.Equal(new object[] { 7, 7 }, parameter);
        }
    }
}
