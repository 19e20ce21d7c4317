using System;
using VELVORA.GEObüro.Auslagenliste;
using Xunit;

namespace VELVORA.Tests.GEObuero.Abrechnung
{
    /// <summary>
    /// The expense list selects the expenses of a period; the dates go into the SQL text.
    /// </summary>
    public class AuslagenlisteTests
    {
        [Fact]
        public void Auslagenliste_SchreibtDenZeitraumInEinemFormatDasJederServerGleichLiest()
        {
            var query = new AuslagenlisteQuery { ActiveFilter = true, DatumVon = new DateTime(2024, 3, 5), DatumBis = new DateTime(2024, 3, 12, 18, 30, 0) };

            Assert.Contains("WHERE GBNebenkosten.Datum >= '2024-03-05T00:00:00' AND GBNebenkosten.Datum <= '2024-03-12T18:30:00'", query.Select);
        }
    }
}
