using VELVORA.Core.Xml;
using Xunit;

namespace VELVORA.Tests.Xml
{
    public class KonfigurationTests
    {
        public class TextKonfiguration : Konfiguration
        {
            public string Text;
        }

        [Fact]
        public void Clone_TiefeKopieBehältDenText()
        {
            // Umlauts, ß, the euro sign and German quotes must come through the deep copy
            // unchanged.
            var konfiguration = new TextKonfiguration { Text = "Maß: 5 € „Größe“" };

            var kopie = (TextKonfiguration)konfiguration.Clone(true);

            Assert.Equal("Maß: 5 € „Größe“", kopie.Text);
        }
    }
}
