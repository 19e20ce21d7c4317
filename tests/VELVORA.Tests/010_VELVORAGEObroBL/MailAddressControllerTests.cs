/*
 * Checks that cancelling the rename of a mail attachment shows no error. The controller gets a
 * fake user communicator that records its calls, and a rename delegate that collects every name it
 * is asked to rename; after the command runs, only the input prompt was made and nothing was
 * renamed.
 */
using System.Collections.Generic;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;
using Xunit;

namespace VELVORA.Tests.GEObueroBL
{
    public class MailAddressControllerTests
    {
        private class Repository : DataRowItemRepository<MailAddress, IMailAddress>, IMailAdressRepository
        {
            public Repository() : base(new DummyDbConnector(), "SELECT * FROM GBMailAdresse") { }
        }

        [Fact]
        public void RenameAnhang_AbgebrochenesUmbenennen_ZeigtKeinenFehler()
        {
            var user = Fake<IUserCommunicator>.Of(out var fake);
            var umbenannt = new List<string>();
            var controller = new MailAddressController(new Repository(), null, null, null, null,
                (pfad, name) => { umbenannt.Add(name); return pfad; }, user);

            controller.RenameAnhangCommand.Execute(new Anhang { Name = "Plan.pdf", Pfad = "/tmp/Plan.pdf" });

            Assert.Equal(new[] { "Input" }, fake.Calls);
            Assert.Empty(umbenannt);
        }
    }
}
