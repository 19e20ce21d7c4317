/*
 * Opens a stored document by id by passing the request to the DokumentenManagement singleton.
 */
using System.ComponentModel.Design;
using System.Data.OleDb;
using System.Windows.Forms;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms;
using VELVORA.Core.IO;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms;



namespace VELVORA.GEObüro.Dokumente
{
    public class DokumentFile : IDokumentFile
    {
        private readonly IDokumentenManagementInfo info;
        private readonly IUserCommunicator user;

        /// <summary>
        /// The info and user-communicator dependencies are only stored here.
        /// </summary>
        public DokumentFile(IDokumentenManagementInfo info, IUserCommunicator user)
        {

            this.user = user;
            this.info = info;
        }

        public void Open(int dokumentId)
        {
            // The two flags are passed as false to the singleton's OpenDokument.
            DokumentenManagement.Instance.OpenDokument(dokumentId, false, false);
        }
    }
}
