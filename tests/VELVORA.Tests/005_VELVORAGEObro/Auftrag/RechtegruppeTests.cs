using System.Linq;
using VELVORA.GEObüro.DAL.Rechtegruppe.Models;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Rechtegruppe.BL;
using VELVORA.GEObüro.Rechtegruppe.Data;
using Xunit;

namespace VELVORA.Tests.GEObuero.Auftrag
{
    /// <summary>
    /// A rights group keeps its rights as XML; loading maps the stored rights onto the current list
    /// of dialogs, which the group's window shows by category.
    /// </summary>
    public class RechtegruppeTests
    {
        private static readonly RechtekonfigurationsFactory factory = new RechtekonfigurationsFactory(null, null, null);

        private static DialogRechtItem[] DialogRechte(string konfig, out Rechtekonfiguration geladen)
        {
            var controller = new RechtegruppeController(new RechtegruppeRepository(null), factory, null);
            var rechtegruppe = Fake<IRechtegruppeItem>.Of(("Konfig", konfig));
            geladen = controller.LoadRechtekonfigurationFromKonfigOrNull(rechtegruppe);
            return controller.LoadDialogRechteOrNull(geladen).ToArray();
        }

        private static GBZugriffsrecht Recht(Rechtekonfiguration konfiguration, string klasse) =>
            konfiguration.Zugriffsrechte.Single(z => z.ClassName == klasse);

        [Fact]
        public void Rechtegruppe_ZeigtDieGespeichertenRechteJeDialog()
        {
            var gespeichert = factory.CreateNewRechtekonfiguration();
            Recht(gespeichert, "Adresse").Aufrufen.Erlaubt = true;
            Recht(gespeichert, "Adresse").Speichern.Erlaubt = true;
            gespeichert.Keine_Geldbeträge = true;
            var konfig = factory.CreateRechtekonfigString(gespeichert);

            var rechte = DialogRechte(konfig, out var geladen);

            var adresse = rechte.Single(r => r.Klassenname == "Adresse");
            Assert.Equal("Adresse", adresse.KategorieName);
            Assert.True(adresse.Aufrufen);
            Assert.True(adresse.Speichern);
            Assert.False(adresse.Löschen);
            // headings are no dialogs; a stored right stands, the Auskunft's as well
            Assert.DoesNotContain(rechte, r => string.IsNullOrEmpty(r.Klassenname));
            Assert.False(rechte.Single(r => r.Klassenname == "Auskunft").Aufrufen);
            Assert.True(geladen.Keine_Geldbeträge);
        }

        [Fact]
        public void Rechtegruppe_ÜbernimmtÄltereRechteNurFürDieHeutigenDialogeUndAktionen()
        {
            var gespeichert = factory.CreateNewRechtekonfiguration();
            Recht(gespeichert, "Adresse_Umsätze").Aufrufen.Erlaubt = true;
            // the sales offer no "new"
            Recht(gespeichert, "Adresse_Umsätze").Neu = new RechteObjekt(true);
            // older versions stored the sales as "Erlöse" and knew no Auskunft
            var konfig = factory.CreateRechtekonfigString(gespeichert).Replace("Adresse_Umsätze", "Adresse_Erlöse")
                .Replace("<ClassName>Auskunft</ClassName>", "<ClassName>Auskunft_alt</ClassName>");

            var rechte = DialogRechte(konfig, out _);

            var umsätze = rechte.Single(r => r.Klassenname == "Adresse_Umsätze");
            Assert.True(umsätze.Aufrufen);
            Assert.False(umsätze.NeuEditable);
            Assert.False(umsätze.Neu);
            // a dialog the group has no right for yet gets its default: the Auskunft is open
            Assert.DoesNotContain(rechte, r => r.Klassenname == "Auskunft_alt");
            Assert.True(rechte.Single(r => r.Klassenname == "Auskunft").Aufrufen);
        }
    }
}
