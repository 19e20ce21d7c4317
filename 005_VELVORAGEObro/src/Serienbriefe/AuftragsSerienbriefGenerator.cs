/*
 * Generates one form letter per order. It reads the order ids from the repository and hands each
 * one in turn to the creator. A null or empty id array returns without creating anything.
 */
using VELVORA.GEObüro.IO;

namespace VELVORA.GEObüro.Serienbriefe
{
    public class AuftragsSerienbriefGenerator : ISerienbriefGenerator
    {
        private ISerienbriefe creator;
        private ISerienbriefRepository repository;

        public AuftragsSerienbriefGenerator(ISerienbriefe creator, ISerienbriefRepository repository)
        {
            this.repository = repository;
            this.creator = creator;
        }

        public void Generate()
        {
            var auftragsIds = repository.GetAuftragsIds();

            if ((auftragsIds == null) || (auftragsIds.Length == 0))
            {
                return;
            }

            ExportAuftragToFiles(auftragsIds);
        }

        private void ExportAuftragToFiles(int[] auftragIds)
        {
            // Ids are processed in the order the repository returns them, and a duplicate id is
            // passed to the creator a second time.
            foreach (var auftragsId in auftragIds)
            {
                CreateDateiForAuftrag(auftragsId);
            }
        }

        private void CreateDateiForAuftrag(int auftragsId)
        {
            creator.Create(auftragsId);
        }
    }
}
