/*
 * Calls DrucklisteController.MoveToAblage with an empty selection over an in-memory print list and
 * fake collaborators. Through the fakes' recorded calls, it checks that only the done item is sent
 * to the document store and that no Info message is shown. controller.Load runs first, so the
 * controller has the items before the move.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.BL.Drucken;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.Dokumente;
using Xunit;

namespace VELVORA.Tests.GEObueroBL
{
    public class DrucklisteControllerTests
    {
        /// <summary>A print list held in memory.</summary>
        private class Repository : IItemRepository<IDrucklisteItem>, INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;
            public event EventHandler Loaded, Saved, Initialized;
            public BindingList<IDrucklisteItem> Items { get; } = new BindingList<IDrucklisteItem>();
            public object DataSource => Items;
            public IDbConnectorTransaction CreateTransaction() => null;
            /// <summary>
            /// Load only announces a DataSource change, because the items are already in the list.
            /// </summary>
            public void Load() => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(DataSource)));
            public bool HasChanges() => false;
            public void RejectChanges() { }
            public bool HasErrors() => false;
            public void ResetErrors() { }
            public void Save() { }
            public int GetKeyIndexOf(string id) => -1;
        }

        [Fact]
        public void MoveToAblage_OhneAuswahl_VerschiebtDieErledigtenDokumente()
        {
            var repository = new Repository();
            // Only this item is Erledigt, and both items have Dokumentablage true, so their status
            // alone separates them.
            repository.Items.Add(Fake<IDrucklisteItem>.Of(("Status", DruckStatus.Erledigt), ("Dokumentablage", true), ("DrucklisteId", 7), ("DokumentId", 70)));
            repository.Items.Add(Fake<IDrucklisteItem>.Of(("Status", DruckStatus.Bereit), ("Dokumentablage", true), ("DrucklisteId", 8), ("DokumentId", 80)));
            // The communicator fake answers Question with true and records its calls in userFake.
            var user = Fake<IUserCommunicator>.Of(out var userFake, ("Question", true));
            var dokumentenManagement = Fake<IDokumentenManagement>.Of(out var dokumente);
            var controller = new DrucklisteController(repository, () => true, new Lazy<IUserCommunicator>(() => user), dokumentenManagement,
                id => { }, Fake<IDruckRepository>.Of(), new DrucklisteItemManager(1, () => true));
            controller.Load();

            // An empty list stands for no selection; the controller then chooses the done items by
            // itself.
            controller.MoveToAblage(new List<IDrucklisteItem>());

            Assert.DoesNotContain("Info", userFake.Calls);
            // Arguments holds each call's arguments at the index of its name in Calls; the move
            // gets the print list id 7, the document id 70 and 0.
            Assert.Equal(new object[] { 7, 70, 0 }, dokumente.Arguments[dokumente.Calls.IndexOf("RemoveFromDrucklisteAndSendToAblage")]);
            // Assert.Single with a value checks that the name occurs exactly once, so the Bereit
            // item with ids 8 and 80 was not moved.
            Assert.Single(dokumente.Calls, "RemoveFromDrucklisteAndSendToAblage");
        }
    }
}
