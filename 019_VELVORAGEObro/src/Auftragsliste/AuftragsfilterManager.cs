/*
 * Runs deletion or archiving of the filtered orders only after the user confirms. Both actions go
 * through Process, which calls ShouldProcess with the archiving flag and does nothing on refusal.
 * The workers are Lazy, so only the requested one is created, on first use, and reused after.
 */
using System;

namespace VELVORA.GEObüro.Auftragsliste
{
    class AuftragsfilterManager
    {
        private readonly Lazy<AufträgeUndAdressenArchivieren> auftragslisteArchivieren;
        private readonly Lazy<AuftragsfilterAufträgeUndAdressenLöschen> auftragslisteLöschen;
        private readonly IAuftragsfilterUserCommunication kommunkation;

        public AuftragsfilterManager(Lazy<AufträgeUndAdressenArchivieren> auftragslisteArchivieren, Lazy<AuftragsfilterAufträgeUndAdressenLöschen> auftragslisteLöschen, IAuftragsfilterUserCommunication kommunkation)
        {
            this.auftragslisteArchivieren = auftragslisteArchivieren;
            this.auftragslisteLöschen = auftragslisteLöschen;
            this.kommunkation = kommunkation;
        }

        public void LöscheAufträge()
        {
            Process(auftragslisteLöschen.Value.LöscheAlleAufträgeUndDerenAdressenImAuftragsfilter, false);
        }

        public void ArchiviereAufträge()
        {
            Process(auftragslisteArchivieren.Value.ArchiviereAlleAufträgeUndDerenAdressen, true);
        }

        private void Process(Action action, bool isArchivieren)
        {
            // The action is passed as a method group, so the Lazy worker is already created here,
            // even when the user declines.
            if (!kommunkation.ShouldProcess(isArchivieren))
            {
                return;
            }
            action();
        }
    }
}
