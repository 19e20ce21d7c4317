/*
 * Applies each find filter to a small in-memory DataView and compares the IDs left visible, in
 * view order. Table builds the views from a spec string, and Konten and Aufträge supply the shared
 * account and order rows. Some filters return a RowFilter string through GetFilter; others set the
 * view themselves between BeginFiltering and EndFiltering.
 */
using System;
using System.Data;
using System.Linq;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Forms.Editors;
using VELVORA.GEObüro.Forms.Editors.Filter;
using Xunit;

namespace VELVORA.Tests.GEObueroForms
{
    /// <summary>
    /// The find filters of the lookups turn their conditions into a row filter; what counts is
    /// which rows of a pick list are left.
    /// </summary>
    public class FindFilterTests
    {
        private class Firma : IFirmaSelection
        {
            public int? FirmaId { get; set; }
            public bool ExistFirma() => FirmaId.HasValue;
            public event EventHandler<FirmaEventArgs> FirmaIdChanged;
        }

        /// <summary>
        /// Columns are given as "name:type" pairs separated by commas, with full type names such as
        /// System.Int32 for Type.GetType. An int ID column always comes first, and null cells
        /// become DBNull.
        /// </summary>
        private static DataView Table(string columns, params object[][] rows)
        {
            var table = new DataTable();
            table.Columns.Add("ID", typeof(int));
            foreach (var column in columns.Split(','))
            {
                var parts = column.Split(':');
                table.Columns.Add(parts[0], Type.GetType(parts[1]));
            }
            foreach (var row in rows)
            {
                table.Rows.Add(row.Select(v => v ?? DBNull.Value).ToArray());
            }
            return table.DefaultView;
        }

        private static int[] Ids(DataView view) => view.Cast<DataRowView>().Select(r => (int)r["ID"]).ToArray();

        /// <summary>
        /// Rows 1 to 4 each have one account type, row 5 has none, and row 6 is a locked
        /// Erlöskonto.
        /// </summary>
        private static DataView Konten() => Table("#Kontotyp:System.Int32,gesperrt:System.Boolean",
            new object[] { 1, (int)KontoTyp.Bank, false },
            new object[] { 2, (int)KontoTyp.Kostenkonto, false },
            new object[] { 3, (int)KontoTyp.Erlöskonto, false },
            new object[] { 4, (int)KontoTyp.Debitor, false },
            new object[] { 5, null, false },
            new object[] { 6, (int)KontoTyp.Erlöskonto, true });

        /// <summary>
        /// ErlösOderAufwand keeps rows 2 and 3, plus the typeless row 5 unless NurKontenMitKontotyp
        /// is set. TypeFilter keeps only the Debitor row 4. Row 6 appears only with
        /// GesperrteKontenAnzeigen.
        /// </summary>
        [Theory]
        [InlineData("ErlösOderAufwand", false, false, new[] { 2, 3, 5 })]
        [InlineData("ErlösOderAufwand", true, false, new[] { 2, 3 })]
        [InlineData("NichtBank", true, false, new[] { 2, 3, 4 })]
        [InlineData("TypeFilter", true, false, new[] { 4 })]
        [InlineData("Alle", false, false, new[] { 1, 2, 3, 4, 5 })]
        [InlineData("Alle", false, true, new[] { 1, 2, 3, 4, 5, 6 })]
        public void KontoFilterKeepsTheAccountsOfItsTypeAndUnlockedOnes(string typ, bool nurMitKontotyp, bool gesperrte, int[] expected)
        {
            var filter = new KontoFilter
            {
                FilterTyp = (KontoFilterTyp)Enum.Parse(typeof(KontoFilterTyp), typ),
                NurKontenMitKontotyp = nurMitKontotyp,
                GesperrteKontenAnzeigen = gesperrte,
                KontoTyp = KontoTyp.Debitor
            };
            var konten = Konten();

            konten.RowFilter = filter.GetFilter();

            Assert.Equal(expected, Ids(konten));
        }

        [Fact]
        public void OpenInvoicesHaveNoEndAndAreNoCancellation()
        {
            var rechnungen = Table("ENDE:System.DateTime,#Vorgangsart:System.Int32",
                new object[] { 1, null, 1 },
                new object[] { 2, DateTime.Today, 1 },
                new object[] { 3, null, 5 });

            // Row 2 has an end date and row 3 has Vorgangsart 5, so only row 1 remains.
            rechnungen.RowFilter = new RechnungFilter { FilterTyp = RechnungFilterTyp.OffeneRechnungenFilter }.GetFilter();
            Assert.Equal(new[] { 1 }, Ids(rechnungen));

            Assert.Equal(string.Empty, new RechnungFilter { FilterTyp = RechnungFilterTyp.Alle }.GetFilter());
        }

        [Fact]
        public void WhereFilterJoinsBothClausesWhileFilteringAndRestoresTheViewAfterwards()
        {
            var view = Table("a:System.Int32,b:System.Int32",
                new object[] { 1, 1, 1 },
                new object[] { 2, 1, 0 },
                new object[] { 3, 2, 1 });
            // This earlier filter would hide row 3. Row 3 showing while filtering proves that the
            // view's RowFilter is replaced, not combined.
            view.RowFilter = "ID < 3";
            // Row 2 has a = 1 but b = 0 and is left out, so the outer OR clause is grouped before
            // it is joined with b = 1.
            var filter = new WhereFilter(() => "a = 1 OR a = 2", new WhereFilter("b = 1"));

            filter.BeginFiltering(view);
            Assert.Equal(new[] { 1, 3 }, Ids(view));

            filter.EndFiltering(view);
            Assert.Equal("ID < 3", view.RowFilter);
            Assert.Equal("b = 1", new WhereFilter(() => "", new WhereFilter("b = 1")).GetWhere());
        }

        [Theory]
        [InlineData(2, new[] { 3 })]
        [InlineData(-1, new[] { 1, 3 })]
        public void TheCompanyFilterReadsTheCompanyWhenFilteringStarts(int firmaId, int[] expected)
        {
            var firma = new Firma { FirmaId = 1 };
            var filter = new WhereFilterGenerator().CreateFirmaAndGesperrtFilter(firma);
            var view = Table("#Firma:System.Int32,gesperrt:System.Int32",
                new object[] { 1, 1, 0 },
                new object[] { 2, 2, 1 },
                new object[] { 3, 2, 0 });

            // The company is changed after the filter was created, and the result follows the new
            // value, so the company is read when filtering begins.
            firma.FirmaId = firmaId;
            filter.BeginFiltering(view);

            // With 2, only the open company-2 row 3 remains. With -1, rows 1 and 3 of both
            // companies pass and only the locked row 2 is dropped.
            Assert.Equal(expected, Ids(view));
        }

        /// <summary>
        /// Rows 1 and 4 belong to staff member 7 and company 1, and row 4 is archived. Row 2 is
        /// staff member 8 in company 2. Row 3 is staff member 9 with no company.
        /// </summary>
        private static DataView Aufträge() => Table("#Mitarbeiter#verantwortlich:System.Int32,#Firma:System.Int32,archiviert:System.Boolean",
            new object[] { 1, 7, 1, false },
            new object[] { 2, 8, 2, false },
            new object[] { 3, 9, null, false },
            new object[] { 4, 7, 1, true });

        [Theory]
        [InlineData("EigeneAufträge", false, true, new[] { 1, 4 })]
        [InlineData("EigeneAbteilung", false, true, new[] { 1, 2, 4 })]
        [InlineData("Alle", false, true, new[] { 1, 3, 4 })]
        [InlineData("Alle", true, true, new[] { 1, 2, 3, 4 })]
        [InlineData("Alle", false, false, new[] { 1, 3 })]
        public void OrdersAreLimitedByTheRightOfTheStaffMember(string recht, bool tagebuch, bool archivierte, int[] expected)
        {
            // The staff member is 7 and the department list is "7,8". So EigeneAufträge keeps rows
            // 1 and 4, and EigeneAbteilung adds row 2 although it belongs to company 2.
            var filter = new AuftragFilter(new Firma { FirmaId = 1 }, () => true,
                () => (Auftragsrecht)Enum.Parse(typeof(Auftragsrecht), recht), () => 7, () => "7,8")
            {
                // With Alle, company 1 keeps rows 1, 3 and 4 and drops the company-2 row 2.
                // IsTagebuch brings row 2 back, and ShowArchivierte set to false drops row 4.
                IsTagebuch = tagebuch,
                ShowArchivierte = archivierte
            };
            var aufträge = Aufträge();

            filter.BeginFiltering(aufträge);

            Assert.Equal(expected, Ids(aufträge));
        }

        [Fact]
        public void TheOrderFilterKeepsTheFilterTheViewHadBefore()
        {
            var filter = new AuftragFilter(new Firma(), () => false, () => Auftragsrecht.Alle, () => 7, () => "7");
            var aufträge = Aufträge();
            // Row 1 is dropped only by this earlier filter, so the order filter is combined with
            // it rather than replacing it.
            aufträge.RowFilter = "ID > 1 OR ID < 0";

            filter.BeginFiltering(aufträge);

            Assert.Equal(new[] { 2, 3, 4 }, Ids(aufträge));
        }
    }
}
