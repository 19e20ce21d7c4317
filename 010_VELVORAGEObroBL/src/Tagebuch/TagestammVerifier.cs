/*
 * Checks a diary day before it is saved and reports the first problem found by throwing
 * CancelException. It rejects a missing employee or date, and departure or Tagegeld entered
 * without outside-service hours while the Tagegeld automation is off. It also rejects an unpaired
 * departure or return, and more than 24 hours of work plus breaks. In the outside-service case it
 * clears departure, return and both Tagegeld amounts in the view model before throwing.
 */
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Exceptions;
using VELVORA.GEObüro.BL.Tagebuch.ViewModels;
using VELVORA.GEObüro.Contracts.Tagebuch;
using VELVORA.GEObüro.DAL.Tagebuch;
using VELVORA.GEObüro.DAL.Tagezeile;
using System.Linq;

namespace VELVORA.GEObüro.BL.Tagebuch
{
    public class TagestammVerifier : IVerifier
    {
        private readonly ITagebuchParameter tagebuchParameter;
        private readonly TätigkeitsartRepository tätigkeitsartRepository;

        public TagestammVerifier(ITagebuchParameter tagebuchParameter, TätigkeitsartRepository tätigkeitsartRepository)
        {
            this.tätigkeitsartRepository = tätigkeitsartRepository;
            this.tagebuchParameter = tagebuchParameter;
        }

        public GBTagebuchViewModel ViewModel { get; set; }

        bool ExistAußenstunden()
        {
            // Only Tätigkeitsart ids above 5 are sent to the repository; when there are none, the
            // result is false without a query.
            var tätigkeitsarten = ViewModel.Items
                .Where(item =>item.TätigkeitsartId.HasValue && item.TätigkeitsartId.Value > 5)
                .Select(item => item.TätigkeitsartId.Value).ToArray();
            if(tätigkeitsarten.Length == 0)
                return false;

            return tätigkeitsartRepository.ExistAußen(tätigkeitsarten);
        }

        public void Verify()
        {
            if (!ViewModel.MitarbeiterId.HasValue)
                throw new CancelException("Bitte wählen Sie einen Mitarbeiter aus.");

            if (!ViewModel.Datum.HasValue)
                throw new CancelException("Bitte geben Sie ein Datum an.");

            if (!tagebuchParameter.IsTagegeldAutomatikAktiv())
            {
                // Rückkehr alone does not trigger this check, but it is cleared together with the
                // other three fields.
                if ((ViewModel.TagestammWerte.Abfahrt.HasValue || ViewModel.TagestammWerte.SteuerFrei.HasValue || ViewModel.TagestammWerte.SteuerPflichtig.HasValue)
                    && !ExistAußenstunden())
                {
                    ViewModel.TagestammWerte.Abfahrt = null;
                    ViewModel.TagestammWerte.Rückkehr = null;
                    ViewModel.TagestammWerte.SteuerFrei = null;
                    ViewModel.TagestammWerte.SteuerPflichtig = null;

                    throw new CancelException("Keine Außendienststunden eingetragen.\nAbfahrt, Rückkehr und Tagegelder werden ignoriert!");
                }
            }

            if (ViewModel.TagestammWerte.Abfahrt.HasValue && ViewModel.TagestammWerte.Rückkehr is null)
                throw new CancelException("Zur Abfahrt fehlt die Rückkehr");

            if (ViewModel.TagestammWerte.Abfahrt is null && ViewModel.TagestammWerte.Rückkehr.HasValue)
                throw new CancelException("Zur Rückkehr fehlt die Abfahrt");
            var gesamtStunden = ViewModel.Items.Sum(item => item.StundenGeleistet);
            var gesamtPause = ViewModel.Items.Sum(item => item.Pause ?? 0);
            // Hours and breaks of all lines are added, and a missing break counts as 0: 20 h
            // worked plus 5 h of breaks make 25 and fail, while exactly 24 passes.
            if(gesamtStunden + gesamtPause > 24)
                throw new CancelException("Der Tag hat nur 24 Stunden!");
        }
    }
}
