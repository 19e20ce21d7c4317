/*
 * Runs two SettingsControllers against one in-memory store. The first controller calls Save and
 * then Write, storing its RelaySettingsItem's value. The second controller, with an item under the
 * same key, calls Restore and gets that value handed to its restore delegate. A filter passed to
 * Restore limits which items are restored. With no IUserCommunicator given, an exception thrown by
 * an item's save or restore delegate reaches the caller.
 */
using System;
using System.ComponentModel;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms.Settings;
using Xunit;

namespace VELVORA.Tests.Forms
{
    /// <summary>
    /// A form's settings go through the SettingsController: its items are saved into the store
    /// and handed back to the items of the next form that reads the same store.
    /// </summary>
    public class SettingsControllerTests
    {
        /// <summary>
        /// Holds one object in a field: Save replaces it, Load and RejectChanges return it, and
        /// ExistData is true once a non-null value was saved. None of its events is ever raised.
        /// </summary>
        private sealed class MemoryStore : ISettingsStore
        {
            private object data;
            public event EventHandler Loaded;
            public event CancelEventHandler Loading;
            public event EventHandler Saved;
            public event CancelEventHandler Saving;
            public bool AutoSave { get; set; }
            public string Name => "Test";
            public object DefaultSettings { get; set; }
            /// <summary>
            /// Each call returns a new container with only its Identifier set.
            /// </summary>
            public ISettingsContainer GetContainerBy(string identifier) => new SettingsContainer { Identifier = identifier };
            public bool ExistData() => data != null;
            public object Load() => data;
            public void Save(object data) => this.data = data;
            public object RejectChanges() => data;
        }

        /// <summary>
        /// Builds a controller over the store with a single RelaySettingsItem named Splitter,
        /// registered under guid. The save delegate supplies the value to store, and the restore
        /// delegate receives the value read back. The null communicator is cast so that the
        /// constructor call names its type.
        /// </summary>
        private static SettingsController ControllerWith(ISettingsStore store, string guid, Func<object> save, Action<object> restore)
        {
            var controller = new SettingsController(store, null, null, (Core.Contracts.IUserCommunicator)null);
            // In RelaySettingsItem's arguments, the restore delegate comes before the save
            // delegate.
            controller.SettingItemProvider.AddSettingItem(guid, new RelaySettingsItem("Splitter", "Control", restore, save, null));
            return controller;
        }

        [Fact]
        public void SavedSettingsAreRestoredIntoTheItemsOfTheNextForm()
        {
            var store = new MemoryStore();
            var first = ControllerWith(store, "A1", () => 250, _ => { });
            first.Save();
            first.Write();

            object restored = null;
            // This controller's own save delegate returns 100, so a restored value of 250 shows
            // that it came from the store and not from the item.
            var second = ControllerWith(store, "A1", () => 100, data => restored = data);
            // done must be true once the store holds data written by the first controller.
            var done = second.Restore(createDefaultSettings: false);

            Assert.True(done);
            Assert.Equal(250, restored);
        }

        [Fact]
        public void AFilteredRestoreLeavesTheOtherItemsAlone()
        {
            var store = new MemoryStore();
            var first = ControllerWith(store, "A1", () => 250, _ => { });
            // A second item under key B2 saves Bounds, so the store holds values for both items.
            first.SettingItemProvider.AddSettingItem("B2", new RelaySettingsItem("Form", "Form", _ => { }, () => "Bounds", null));
            first.Save();
            first.Write();

            object splitter = null, form = null;
            var second = ControllerWith(store, "A1", () => 100, data => splitter = data);
            second.SettingItemProvider.AddSettingItem("B2", new RelaySettingsItem("Form", "Form", data => form = data, () => null, null));
            // The filter receives tuples whose Item2 is the item; only the Form item passes, so
            // splitter stays null while form gets Bounds.
            second.Restore(item => item.Item2 is RelaySettingsItem relay && relay.Name == "Form", createDefaultSettings: false);

            Assert.Null(splitter);
            Assert.Equal("Bounds", form);
        }

        [Fact]
        public void WithoutACommunicatorARestoreErrorReachesTheCaller()
        {
            var store = new MemoryStore();
            var first = ControllerWith(store, "A1", () => 250, _ => { });
            first.Save();
            first.Write();

            // The restore delegate throws, and without a communicator nothing catches the
            // exception.
            var second = ControllerWith(store, "A1", () => 100, _ => throw new InvalidOperationException("Splitter"));

            Assert.Throws<InvalidOperationException>(() => second.Restore(createDefaultSettings: false));
        }

        [Fact]
        public void WithoutACommunicatorASaveErrorReachesTheCaller()
        {
            // Here the save delegate throws during Save, before anything was stored.
            var controller = ControllerWith(new MemoryStore(), "A1", () => throw new InvalidOperationException("Splitter"), _ => { });

            Assert.Throws<InvalidOperationException>(() => controller.Save());
        }
    }
}
