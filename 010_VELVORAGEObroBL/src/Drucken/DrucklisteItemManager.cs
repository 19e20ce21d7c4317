using VELVORA.GEObüro.Contracts.Data;
using System;
using System.Collections.Generic;

namespace VELVORA.GEObüro.BL.Drucken {
    /// <summary>
    /// Decides ownership from the user id, or from the ownAllDocuments flag, which overrides it.
    /// </summary>
    public class DrucklisteItemManager {
        private readonly int userId;
        private readonly Func<bool> ownAllDocuments;
        public DrucklisteItemManager(int userId, Func<bool> ownAllDocuments) {
            this.userId = userId;
            this.ownAllDocuments = ownAllDocuments;
        }

        public bool IsDrucklisteItemUsersOwnDocument(IDrucklisteItem drucklisteItem) {
            // ownAllDocuments is evaluated on every call, so a change to it takes effect at once.
            // Either the owner id or the editor id matching the user is enough.
            return ownAllDocuments() || userId.Equals(drucklisteItem.BenutzerId) || userId.Equals(drucklisteItem.BenutzerBearbeiterId);
        }
        /// <summary>
        /// Same rule as EndDokumentMonitor. Stops at the first match.
        /// </summary>
        public bool ExistEndDokumentMonitor(IEnumerable<IDrucklisteItem> items) {
            foreach (var item in items) {
                if (item.InBearbeitung && IsDrucklisteItemUsersOwnDocument(item)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Zählt die Anzahl der Dokumente, die in Bearbeitung sind (nach Besitzer), in der Ablage sind und komplett freie in der Druckliste.
        /// </summary>
        /// <param name="drucklisteItems"></param>
        /// <returns>Die Anzahl von:
        /// <list type="">
        /// <item>Elementen, die im Besitz des Anmeldenden sind.</item>
        /// <item>Elementen, die in der Ablage sind.</item>
        /// <item>Elementen, die in der Druckliste sind.</item>
        /// </list>
        /// </returns>
        public (int, int, int) GetDocumentCounter(IEnumerable<IDrucklisteItem> drucklisteItems) {
            int mine = 0, inDokumentablage = 0, inDruckliste = 0;
            foreach (var item in drucklisteItems) {
                if (item.InBearbeitung) {
                    if (IsDrucklisteItemUsersOwnDocument(item)) {
                        mine++;
                    }
                } else if (item.Dokumentablage) {
                    inDokumentablage++;
                } else {
                    inDruckliste++;
                }
            }
            return (mine, inDokumentablage, inDruckliste);
        }
    }
}
