/*
 * Gives access to a stored document by id and passes the opening on to the shared
 * DokumentenManagement instance.
 */
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Dokumente;

namespace VELVORA.GEObüro.Dokumente
{
    public class DokumentFile: IDokumentFile
    {
        private readonly IDokumentenManagementInfo info;
        private readonly IUserCommunicator user;

        public DokumentFile(IDokumentenManagementInfo info, IUserCommunicator user)
        {
            this.user = user;
            this.info = info;
        }

        /// <summary>
        /// Passes false for both further flags of OpenDokument.
        /// </summary>
        public void Open(int dokumentId)
        {
            DokumentenManagement.Instance.OpenDokument(dokumentId, false, false);
        }
    }
}
