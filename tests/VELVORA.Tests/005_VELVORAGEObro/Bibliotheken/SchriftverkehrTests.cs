using System;
using System.Runtime.Serialization;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Schriftverkehr;
using Xunit;

namespace VELVORA.Tests.GEObuero.Bibliotheken
{
    /// <summary>
    /// The letters of an order (the view "Schriftverkehr"): which of its print buttons are on. The
    /// rows come from the database, so the view model loads nothing and the test sets its rows.
    /// </summary>
    public class SchriftverkehrTests
    {
        private class Ansicht : SchriftverkehrViewModel
        {
            public Ansicht(IGBZugriffsrecht rechte)
                : base((SchriftverkehrController)FormatterServices.GetUninitializedObject(typeof(SchriftverkehrController)), null, rechte, rechte)
            {
            }

            protected override void Load(int o)
            {
            }
        }

        [Fact]
        public void AfterReloadingThePrintButtonIsOffUntilRowsAreSelectedAgain()
        {
            var erlaubt = Fake<IRechteObjekt>.Of(("Erlaubt", true));
            var ansicht = new Ansicht(Fake<IGBZugriffsrecht>.Of(("Drucken", erlaubt), ("Ansicht", erlaubt), ("Aufrufen", erlaubt)));
            // The print button follows the command as a bound button does.
            var drucken = ansicht.DocumentCreateCommand;
            bool knopfAn = false;
            drucken.CanExecuteChanged += (_, __) => knopfAn = drucken.CanExecute(null);
            ansicht.SelectedRows = new[] { Fake<ISchriftverkehrsItem>.Of(("Vorlage", "Anschreiben.rtf")) };
            drucken.RaiseCanExecuteChanged();
            Assert.True(knopfAn);

            ansicht.LoadCommand.Execute(0);

            Assert.False(knopfAn);
        }
    }
}
