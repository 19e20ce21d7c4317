/*
 * Runs the delete or archive action over the Auftragsfilter only after the user confirms through
 * ShouldProcess. ShouldProcess is told whether archiving is meant.
 */
using System;

namespace VELVORA.GEObüro.Auftragsliste
{
    internal class AuftragsfilterManager
    {
        readonly Lazy<AufträgeUndAdressenArchivieren> auftragslisteArchivieren;
        readonly Lazy<AuftragsfilterAufträgeUndAdressenLöschen> auftragslisteLöschen;
        readonly IAuftragsfilterUserCommunication kommunkation;

        public AuftragsfilterManager(Lazy<AufträgeUndAdressenArchivieren> auftragslisteArchivieren,
                                           Lazy<AuftragsfilterAufträgeUndAdressenLöschen> auftragslisteLöschen,
                                           IAuftragsfilterUserCommunication kommunkation)
        {
            this.auftragslisteArchivieren = auftragslisteArchivieren;
            this.auftragslisteLöschen = auftragslisteLöschen;
            this.kommunkation = kommunkation;
        }

        public void LöscheAufträge()
        {
            // Building the method group reads .Value before Process runs, so the Lazy deleter is
            // created even when the user then declines.
            Process(auftragslisteLöschen.Value.LöscheAlleAufträgeUndDerenAdressenImAuftragsfilter, false);
        }

        public void ArchiviereAufträge()
        {
            // The same holds for the archiver here; the deleter's Lazy is never touched on this
            // path.
            Process(auftragslisteArchivieren.Value.ArchiviereAlleAufträgeUndDerenAdressen, true);
        }

        private void Process(Action action, bool isArchivieren)
        {
            if (!kommunkation.ShouldProcess(isArchivieren))
            {
                return;
            }
            action.Invoke();
        }
    }
}
