using System;
using System.Collections.Generic;
using System.Linq;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Mahnungen;
using Xunit;

namespace VELVORA.Tests.GEObuero.Abrechnung
{
    /// <summary>
    /// The dunning list: its rows as the list query delivers them (the next level as process type
    /// 6 to 9, the lowest allowed level, the deadline), and the controller that hands the marked
    /// rows to the reminder writer.
    /// </summary>
    public class MahnlisteTests
    {
        /// <summary>
        /// The list with rows filled in memory; a load counts and keeps the rows.
        /// </summary>
        private class Mahnliste : MahnlisteRepository, IBaseRepository
        {
            public int Geladen;

            public Mahnliste() : base(new DummyDbConnector(), new MahnlisteQuery())
            {
                foreach (var (name, typ) in new[] { ("ID", typeof(int)), ("Mahnen", typeof(bool)), ("#Vorgangsart", typeof(int)),
                             ("_MindestStufe", typeof(int)), ("#Auftrag", typeof(int)), ("_Rechnung", typeof(long)), ("#Rechnung", typeof(int)),
                             ("Frist", typeof(DateTime)), ("#Adresse", typeof(int)), ("_betrag", typeof(decimal)), ("_urbetrag", typeof(decimal)),
                             ("Rest", typeof(decimal)) })
                    DataTable.Columns.Add(name, typ);
            }

            /// <summary>A row of an invoice whose last reminder has the given process type (5: none yet).</summary>
            public void Rechnung(int id, long nummer, int mahnstufe, DateTime frist, decimal betrag, decimal rest) =>
                DataTable.Rows.Add(id, false, mahnstufe + 1, mahnstufe - 4, 10 + id, nummer, 20 + id, frist, 30 + id, betrag, betrag, rest);

            public new void Load()
            {
                Geladen++;
                OnLoaded();
            }
        }

        private class Writer : IMahnungWriter
        {
            public readonly List<(long[] rechnungen, bool voransicht)> Aufrufe = new List<(long[], bool)>();

            public void WriteReminders(List<IMahnlisteItem> reminderItems, bool voransicht) =>
                Aufrufe.Add((reminderItems.Select(item => item.RechnungsNummer).ToArray(), voransicht));
        }

        [Fact]
        public void Mahnliste_WritesTheMarkedRowsAtTheirNextLevelAndReloadsAfterwards()
        {
            var liste = new Mahnliste();
            liste.Rechnung(1, 4711, 5, new DateTime(2024, 3, 1), 119m, 119m);
            liste.Rechnung(2, 4712, 7, new DateTime(2024, 4, 2), 250m, 100m);
            var writer = new Writer();
            var controller = new MahnlisteController(liste, writer);
            controller.Load();

            IMahnlisteItem[] items = liste.Items.ToArray();
            Assert.Equal(new[] { (1, 6, 6), (3, 8, 8) }, items.Select(i => (i.Stufe, i.Vorgangsart, i.MindestStufe)));
            Assert.Equal((new DateTime(2024, 4, 2), 100m, 250m), (items[1].Frist, items[1].Rest, items[1].Betrag));
            Assert.False(controller.CanWriteReminder(false));

            items[1].Mahnen = true;
            Assert.True(controller.CanWriteReminder(true));
            controller.WriteReminders(true);
            Assert.Equal(1, liste.Geladen);
            controller.WriteReminders(false);

            Assert.Equal(new[] { (4712L, true), (4712L, false) }, writer.Aufrufe.Select(a => (a.rechnungen.Single(), a.voransicht)));
            Assert.Equal(2, liste.Geladen);
        }
    }
}
