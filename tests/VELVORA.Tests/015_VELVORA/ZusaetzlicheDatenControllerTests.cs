using VELVORA.AuftragsexportSNExport.BL.Controllers;
using VELVORA.AuftragsexportSNExport.Config;
using VELVORA.AuftragsexportSNExport.Config.IO;
using VELVORA.AuftragsexportSNExport.DAL.Queries;
using VELVORA.AuftragsexportSNExport.DAL.Repositories;
using VELVORA.Core.Contracts.Data;
using Xunit;

namespace VELVORA.Tests.AuftragsexportSN
{
    /// <summary>
    /// The additional data of an order, read from its row of user data; an order may have none.
    /// </summary>
    public class ZusaetzlicheDatenControllerTests
    {
        [Fact]
        public void OhneZeileDerZusätzlichenDaten_GibtEsKeinAuftragsgebietUndKeineAnlagen()
        {
            var parameter = new Parameter(new CommandLineParameter(new string[0]), null);
            var query = new ZusätzlicheDatenQuery();
            var controller = new ZusätzlicheDatenController(query,
                new ZusätzlicheAuftragsDatenRepository(Fake<IDbConnector>.Of(), query, parameter), parameter, null);

            Assert.Null(controller.GetAuftragsGebiet());
            Assert.Null(controller.GetAnlagen());
        }
    }
}
