/*
 * Checks three business rules. An order number is built with a check digit and a pattern. The
 * sales tax wizard's page sequence depends on the account choices. A date is tested for being a
 * holiday. The wizard test walks NextCommand to the summary page, records each page visited and
 * then steps back once.
 */
using System;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.Contracts;
using Xunit;
using Seite = VELVORA.GEObüro.BL.ViewModel.UmsatzsteuerWizardViewModel.UmsatzstauerWizardPages;

namespace VELVORA.Tests.GEObueroBL
{
    public class GEObueroRegelnTests
    {
        /// <summary>
        /// In the cases, a trailing star becomes the check digit, and a pattern character other
        /// than a space overwrites the character at its position. The check digit is computed
        /// before the pattern is laid over the number, so "A23" keeps the 3. Pattern characters
        /// beyond the number's length are appended.
        /// </summary>
        [Theory]
        [InlineData("12*", null, "123")]      // check digit: 2*3 + 3*19 = 63
        [InlineData("*12", null, "*12")]      // no check digit in the first place
        [InlineData("12*", "A", "A23")]       // the pattern overwrites
        [InlineData("12", "  -X", "12-X")]    // spaces keep, a longer pattern is appended
        public void Auftragsnummer_MitPrüfzifferUndMuster(string nummer, string muster, string ergebnis)
        {
            Assert.Equal(ergebnis, new AuftragsNummernPrüfziffer().Build(nummer, muster));
        }

        [Theory]
        [InlineData(false, false, "Start ChangeUmsatzsteuer ChooseKontenänderung ProcessZusammenfassung")]
        [InlineData(true, true, "Start ChangeUmsatzsteuer ChooseKontenänderung ChooseKontennummernÄnderungsArt ProcessZusammenfassung")]
        [InlineData(true, false, "Start ChangeUmsatzsteuer ChooseKontenänderung ChooseKontennummernÄnderungsArt ChooseKontennummerOffsetChange ProcessZusammenfassung")]
        public void Umsatzsteuerassistent_SeitenfolgeNachKontenwahl(bool kontenÄndern, bool tauschen, string seiten)
        {
            // NewKontonummern is always the opposite of SwitchKontonummern, so each case picks
            // exactly one kind of account number change.
            var wizard = new UmsatzsteuerWizardViewModel(Fake<IUmsatzsteuerController>.Of())
            {
                ChangeKontonummern = kontenÄndern,
                SwitchKontonummern = tauschen,
                NewKontonummern = !tauschen
            };
            var besucht = wizard.CurrentPage.ToString();

            // The loop ends only on the summary page, so every sequence must reach it.
            while (wizard.CurrentPage != Seite.ProcessZusammenfassung)
            {
                Command.Execute(wizard.NextCommand, null);
                besucht += " " + wizard.CurrentPage;
            }
            // One step back from the summary must land on the page visited just before it, which
            // differs from case to case.
            Command.Execute(wizard.PrevCommand, null);

            Assert.Equal(seiten, besucht);
            // back goes to the page the way forward came from
            Assert.Equal(seiten.Split(' ')[seiten.Split(' ').Length - 2], wizard.CurrentPage.ToString());
        }

        [Theory]
        [InlineData("2024-03-29", true)]    // Karfreitag (Easter 31 March 2024)
        [InlineData("2024-11-20", true)]    // Buß- und Bettag
        [InlineData("2024-12-27", true)]    // a free day of the office
        [InlineData("2025-12-27", false)]   // free days hold for their year only
        [InlineData("2024-04-02", false)]
        public void Feiertage_BeweglicheFesteUndFreieTage(string datum, bool feiertag)
        {
            // Two holidays are given by name only and must be worked out for each year; the third
            // is tied to its own date and a flag, so it holds for that year only.
            IFeiertag[] feiertage =
            {
                new Feiertag("Karfreitag"), new Feiertag("Buß- und Bettag"),
                new Feiertag("Betriebsausflug", new DateTime(2024, 12, 27), true)
            };

            Assert.Equal(feiertag, Feiertag.IsDatumFeiertag(feiertage, DateTime.Parse(datum)));
        }
    }
}
