using System.Xml.Linq;
using VELVORA.AuftragsexportSN.Model.PortalSn;
using Xunit;

namespace VELVORA.Tests.AuftragsexportSN
{
    /// <summary>
    /// The shares of the fee payers, as the portal's XML writes them with a decimal point.
    /// </summary>
    public class AnteilTests
    {
        [Fact]
        public void GleicheWerteMitDezimalpunkt_SindGleichaufteilung()
        {
            var anteile = Anteil.ParseAnteileFromDescendants(XElement.Parse(
                "<Position><Anteile><Anteil><KostenträgerID>1</KostenträgerID><Wert>1</Wert></Anteil>" +
                "<Anteil><KostenträgerID>2</KostenträgerID><Wert>1.0</Wert></Anteil></Anteile></Position>"));

            Assert.True(Anteil.IsGleichaufteilung(anteile));
        }
    }
}
