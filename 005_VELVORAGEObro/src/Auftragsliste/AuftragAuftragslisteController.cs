/*
 * Passes the Auftragsliste repository to BaseListenController and adds no behaviour of its own.
 */
using VELVORA.GEObüro.Adressliste;

namespace VELVORA.GEObüro.Auftragsliste
{
    public class AuftragAuftragslisteController : BaseListenController
    {
        public AuftragAuftragslisteController(AuftragAuftragslisteRepository repository) : base(repository)
        {
        }
    }
}
