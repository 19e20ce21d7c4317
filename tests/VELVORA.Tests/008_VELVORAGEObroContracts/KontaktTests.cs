/*
 * Checks that a HashSet keeps two contacts with the same RecipientId only once, even though the
 * second also has a Telefon, so equality and hash code follow the id.
 */
using System.Collections.Generic;
using VELVORA.GEObüro.Contracts.BsPortalBw;
using Xunit;

namespace VELVORA.Tests.GEObueroContracts
{
    public class KontaktTests
    {
        [Fact]
        public void HashSet_HoldsContactsWithTheSameRecipientIdOnce()
        {
            var kontakte = new HashSet<Kontakt>
            {
                new Kontakt { Vorname = "Anna", Nachname = "Berg", RecipientId = "r-17" },
                new Kontakt { Vorname = "Anna", Nachname = "Berg", Telefon = "0711 123", RecipientId = "r-17" }
            };

            Assert.Single(kontakte);
        }
    }
}
