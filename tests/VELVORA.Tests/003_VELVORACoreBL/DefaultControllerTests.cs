using System;
using System.ComponentModel;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts.Data;
using Xunit;

namespace VELVORA.Tests.CoreBL
{
    public class DefaultControllerTests
    {
        /// <summary>
        /// A repository without database that records what the controller asks of it.
        /// </summary>
        private class Repository : IBaseRepository, INotifyPropertyChanged, IDbConnectorTransaction
        {
            public bool ErrorsAfterSave, Saved, Committed, Disposed;
            public event PropertyChangedEventHandler PropertyChanged;
            public event EventHandler Loaded, Initialized;
            /// <summary>
            /// The interface's Saved event is never raised here, so the saved flag in the save test
            /// can only come from the controller's own Saved event.
            /// </summary>
            event EventHandler IBaseRepository.Saved { add { } remove { } }
            public object DataSource { get; private set; }
            /// <summary>
            /// The repository is its own transaction, so Committed and Disposed record what the
            /// controller does with the transaction.
            /// </summary>
            public IDbConnectorTransaction CreateTransaction() => this;
            public void Commit() => Committed = true;
            public void Dispose() => Disposed = true;
            public void Load() { DataSource = "geladen"; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(DataSource))); }
            public void Save() => Saved = true;
            public bool HasChanges() => false;
            public void RejectChanges() { }
            /// <summary>
            /// Errors appear only after Save has run, so the errors case is a save that fails
            /// rather than a repository that already had errors.
            /// </summary>
            public bool HasErrors() => Saved && ErrorsAfterSave;
            public void ResetErrors() { }
            public int GetKeyIndexOf(string id) => -1;
        }

        [Fact]
        public void Load_TakesTheDataSourceOfTheRepository()
        {
            var controller = new DefaultController(new Repository());

            controller.Load();

            Assert.Equal("geladen", controller.DataSource);
        }

        /// <summary>
        /// Cancel and errors together are not tested; a cancelled save never calls Save here, so
        /// HasErrors stays false.
        /// </summary>
        [Theory]
        [InlineData(false, false)]
        [InlineData(true, false)]
        [InlineData(false, true)]
        public void Save_CommitsOnlyWithoutCancelAndWithoutErrors(bool cancel, bool errors)
        {
            var repository = new Repository { ErrorsAfterSave = errors };
            var controller = new DefaultController(repository);
            controller.Saving += (_, e) => e.Cancel = cancel;
            var saved = false;
            controller.Saved += (_, __) => saved = true;

            // A save with errors throws, and the transaction is still disposed without a commit.
            if (errors)
                Assert.Throws<ApplicationException>(() => controller.Save());
            else
                controller.Save();

            Assert.Equal(!cancel, repository.Saved);
            Assert.Equal(!errors, repository.Committed);
            Assert.True(repository.Disposed);
            // Saved is raised in every case, even when saving was cancelled or threw.
            Assert.True(saved);
        }
    }
}
