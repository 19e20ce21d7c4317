using System.Linq;
using VELVORA.GEObüro.Data;
using Xunit;

namespace VELVORA.Tests.GEObuero.Backbone
{
    /// <summary>
    /// An appointment keeps its resources (staff, vehicles from 1000000, instruments from 2000000)
    /// as the scheduler's resource-id XML; the calendar's migration reads them back.
    /// </summary>
    public class RessourceTests
    {
        [Fact]
        public void TheResourcesOfAnAppointmentAreReadBackFromTheirXml()
        {
            var xml = RessourceHelper.CreateResourceIdString(new[] { 3, 1000005, 2000012 });

            Assert.Equal(new[] { 3, 1000005, 2000012 }, RessourceHelper.CreateRessourceIdList(xml).ToArray());
            Assert.Empty(RessourceHelper.CreateRessourceIdList(""));
        }
    }
}
