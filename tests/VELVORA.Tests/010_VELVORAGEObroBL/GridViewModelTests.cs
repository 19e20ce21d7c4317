/*
 * Builds a GridViewModel whose access right allows Ansicht and forbids Drucken. It checks that
 * PrintCommand follows Drucken and PreviewCommand follows Ansicht. The repository stub has no data
 * and does nothing, so only the rights decide the outcome.
 */
using System;
using System.ComponentModel;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ViewModels;
using Xunit;

namespace VELVORA.Tests.GEObueroBL
{
    public class GridViewModelTests
    {
        private class Repository : IBaseRepository, INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;
            public event EventHandler Loaded, Saved, Initialized;
            public object DataSource => null;
            public IDbConnectorTransaction CreateTransaction() => null;
            public void Load() { }
            public bool HasChanges() => false;
            public void RejectChanges() { }
            public bool HasErrors() => false;
            public void ResetErrors() { }
            public void Save() { }
            public int GetKeyIndexOf(string id) => -1;
        }

        [Fact]
        public void PrintCommand_FolgtDemDruckrecht_PreviewCommandDemAnsichtsrecht()
        {
            // Each right is a fake IRechteObjekt answering Erlaubt: Ansicht with true and Drucken
            // with false.
            var zugriffsrecht = Fake<IGBZugriffsrecht>.Of(
                ("Ansicht", Fake<IRechteObjekt>.Of(("Erlaubt", true))),
                ("Drucken", Fake<IRechteObjekt>.Of(("Erlaubt", false))));
            var controller = new DefaultController(new Repository(), new Lazy<IReportGenerator>(() => null));
            // Only the controller and the access right are passed; the other arguments are null.
            var viewModel = new GridViewModel(controller, null, null, zugriffsrecht, null);

            // Printing is refused and preview allowed, matching the Drucken and Ansicht rights
            // above.
            Assert.False(viewModel.PrintCommand.CanExecute(false));
            Assert.True(viewModel.PreviewCommand.CanExecute(null));
        }
    }
}
