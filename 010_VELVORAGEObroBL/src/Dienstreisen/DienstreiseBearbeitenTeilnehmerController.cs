/*
 * Manages the participants (Teilnehmer) of a Dienstreise. Each new participant is added both to a
 * caller's BindingList and to the repository, either as the default driver of an employee or as a
 * copy built from a raw row array. ClearTeilnehmer empties the repository's DataTable rows and the
 * base Items together, and SaveDienstreise passes a trip id straight to the repository.
 */
using VELVORA.Core;
using VELVORA.Core.BL;
using VELVORA.GEObüro.Contracts.Dienstreisen;
using VELVORA.GEObüro.DAL.Dienstreisen;
using System.Collections.Generic;
using System.ComponentModel;

namespace VELVORA.GEObüro.BL.Dienstreisen {
    public class DienstreiseBearbeitenTeilnehmerController : ItemController<DienstreiseTeilnehmerItem, IDienstreiseTeilnehmerItem, int> {
        private readonly DienstreiseBearbeitenTeilnehmerRepository repository;

        public DienstreiseBearbeitenTeilnehmerController(DienstreiseBearbeitenTeilnehmerRepository repository) : base(repository, -1) {
            this.repository = repository;
        }

        internal void SaveDienstreise(int dienstreiseId) {
            repository.SaveDienstreise(dienstreiseId);
        }

        /// <summary>
        /// Nothing is added when no employee id is given or when the list already holds a
        /// participant. For example, with one existing participant the call returns without
        /// touching the repository.
        /// </summary>
        public void AddDefaultFahrer(int? mitarbeiterId, BindingList<IDienstreiseTeilnehmerItem> items) {
            if (mitarbeiterId is null) { return; }
            if (items.Count > 0) { return; }//Prüfen, ob schon Teilnehmer definiert sind, sonst in das items einfügen

            var newTeilnehmer = GetDefaultFahrerFromMitarbeiter(mitarbeiterId.Value);

            //Den Teilnehmer zu der Liste (Reihenfolge) und in die DB hinzufügen
            AddTeilnehmerToItems(newTeilnehmer, items);
        }

        /// <summary>
        /// Keeps the bound list and the repository in step, so the list order follows the order of
        /// these calls.
        /// </summary>
        private void AddTeilnehmerToItems(IDienstreiseTeilnehmerItem teilnehmer, BindingList<IDienstreiseTeilnehmerItem> items) {
            items.Add(teilnehmer);
            repository.AddTeilnehmer(teilnehmer);
        }

        private IDienstreiseTeilnehmerItem GetDefaultFahrerFromMitarbeiter(int mitarbeiterId) {
            return repository.GetDefaultFahrer(mitarbeiterId);
        }

        /// <summary>
        /// A null vehicle gives null without a repository call. Otherwise the repository supplies
        /// the driver id, which may also be null.
        /// </summary>
        public int? GetDefaultFahrerId(int? kraftfahrzeug) {
            if (!kraftfahrzeug.HasValue) {
                return null;
            }
            return repository.GetFahrerFromKraftfahrzeug(kraftfahrzeug.Value);
        }

        /// <summary>
        /// Each array becomes one detached participant and is added in enumeration order. An empty
        /// sequence adds nothing.
        /// </summary>
        public void InsertCopiesOf(IEnumerable<object[]> teilnehmerItemArrays, BindingList<IDienstreiseTeilnehmerItem> items) {
            foreach (var c in teilnehmerItemArrays) {
                var m = CreateTeilnehmerDetached(c);
                AddTeilnehmerToItems(m, items);
            }
        }

        private IDienstreiseTeilnehmerItem CreateTeilnehmerDetached(object[] teilnehmerItemArray) {
            return repository.CreateTeilnehmerDetached(teilnehmerItemArray);
        }

        /// <summary>
        /// Clears the repository table rows first and then the controller's Items, so both are
        /// empty afterwards.
        /// </summary>
        public void ClearTeilnehmer() {
            repository.DataTable.Rows.Clear();
            Items.Clear();
        }
    }
}
