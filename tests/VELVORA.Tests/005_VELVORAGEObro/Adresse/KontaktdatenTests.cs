using VELVORA.GEObüro.Adresse.Data;
using Xunit;

namespace VELVORA.Tests.GEObuero.Adresse
{
    /// <summary>
    /// A changed base number of an address is carried over to its other numbers: each keeps its
    /// own extension, however it is written.
    /// </summary>
    public class KontaktdatenTests
    {
        [Fact]
        public void PhoneNumberChanges_KeepsTheExtensionOfANumberWrittenWithoutSpaces()
        {
            var changes = new PhoneNumberChanges("0711 1234-10", "0711 5678-10");

            Assert.Equal("0711 5678-25", changes.ApplyChangesTo("07111234-25"));
            Assert.Equal("0711 5678-25", changes.ApplyChangesTo("0711 1234-25"));
        }
    }
}
