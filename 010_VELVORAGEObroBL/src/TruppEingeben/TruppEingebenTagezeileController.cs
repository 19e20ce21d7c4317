/*
 * Manages the day lines of a Trupp entry on top of the shared day line controller and hands saving
 * to TruppEingebenTagezeileRepository. SaveTagezeilenFor adds lines for the given employee rows
 * across von to bis, saves the Vorgänge and then the lines. The number of day sheets it records
 * decides whether InfoTagezettel informs the user afterwards. Cached inputs held by the base class
 * can be copied into the repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Auftragsarten.Models;
using VELVORA.GEObüro.BL.Tagebuch;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.DAL.TruppEingeben;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.Contracts.Tagebuch;
using VELVORA.GEObüro.DAL.Tagebuch;
using VELVORA.GEObüro.BL.Tagezeile;


namespace VELVORA.GEObüro.BL.TruppEingeben
{
    public class TruppEingebenTagezeileController : BaseTagezeileController<DAL.Tagezeile.Models.TagezeileNodeItem, ITagezeileNodeItem>
    {
        private readonly TruppEingebenTagezeileRepository repository;
        /// <summary>
        /// Count returned by the last line creation; stays 0 until SaveTagezeilenFor runs.
        /// </summary>
        private int anzahlTageszettel;

        public TruppEingebenTagezeileController(
            TruppEingebenTagestammRepository tagestammRepository,
            TruppEingebenTagezeileRepository repository,
            TätigkeitsartRepository tätigkeitsartRepository,
            AuftragsartMitarbeitergruppeRepository mitarbeitergruppeRepository,
            IGEObüroEinstellungen einstellungen,
            ITagebuchParameter parameter,
            Func<IUserCommunicator> getUserCommunicator,
            Func<bool> showUhrzeit,
            TruppEingebenTagezeileVerifier verifier)
            : base(repository, tätigkeitsartRepository, mitarbeitergruppeRepository, einstellungen, parameter, getUserCommunicator, showUhrzeit)
        {
            this.repository = repository;
            Verifier = verifier;
        }
        /// <summary>
        /// Sums StundenGeleistet over all lines except detached rows, which are not part of a
        /// table; with no Items the total is 0.
        /// </summary>
        public float GesamtStunden
        {
            get
            {
                var items = Items;
                return items == null 
                    ? 0
                    : items.Where(o => o.Row.RowState != System.Data.DataRowState.Detached).Sum(item => item.StundenGeleistet);
            }
        }
        /// <summary>
        /// Wenn Cache existiert wird der Cache kopiert
        /// </summary>
        public void InsertCachedInputs()
        {
            // cachedTable and ExistCachedData come from the base class; without cached data
            // nothing is copied.
            if (!ExistCachedData())
                return;

            repository.Copy(cachedTable);
        }

        /// <summary>
        /// Lines are added first, then the Vorgänge are saved, and Save is called last, after both
        /// are in place.
        /// </summary>
        public void SaveTagezeilenFor(DateTime von, DateTime bis, IEnumerable<ITruppEingebenTagestammNodeItem> tagestämme, bool feiertageÜberspringen, bool tageOhneSollstundenÜberspringen)
        {
            AddTagezeilenFürMitarbeiter(von, bis, tagestämme, feiertageÜberspringen, tageOhneSollstundenÜberspringen);
            SaveVorgänge(tagestämme);
            Save();
        }

        public void InfoTagezettel()
        {
            // Example: with 1 sheet nothing is shown, with 3 sheets the message appears.
            if (anzahlTageszettel < 2)
                return;
            getUserCommunicator.Invoke().Info("Trupp eingeben", "Tageszettel wurden für alle Truppmitglieder erfasst.");
        }

        public void SaveNebenkostenFor(DateTime von, DateTime bis)
        {
            repository.SaveNebenkostenVonBis(von, bis);
        }

        public void SaveVorgänge(IEnumerable<ITruppEingebenTagestammNodeItem> tagestämme)
        {
            repository.SaveVorgänge(tagestämme);
        }

        private void AddTagezeilenFürMitarbeiter(DateTime von, DateTime bis, IEnumerable<ITruppEingebenTagestammNodeItem> items, bool feiertageÜberspringen, bool tageOhneSollstundenÜberspringen)
        {
            anzahlTageszettel = repository.TagezeilenFürZeitbereichHinzufügen(von, bis, items, feiertageÜberspringen, tageOhneSollstundenÜberspringen);
        }

        internal bool ExistAußendienststunden()
        {
            return repository.ExistAußendienststunden();
        }

        public bool IsTätigkeitsartKorrekt(ITagezeileNodeItem tagezeile)
        {
            return repository.IsTätigkeitsartKorrekt(tagezeile);
        }
    }
}
