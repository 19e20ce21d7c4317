using System;
using VELVORA.Core.Extensions;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Dokumente.Data;
using VELVORA.GEObüro.Reports;

namespace VELVORA.GEObüro.Dokumente.Controller
{
    /// <summary>
    /// Loads the documents that are checked out for editing and opens one of them.
    /// </summary>
    public class DokumentMonitorController : DefaultController
    {
        private readonly IUserCommunicator userCommunicator;
        private readonly IDokumentenManagement dokumentenManagement;

        public DokumentMonitorController(ReportGenerator reportGenerator, DokumentMonitorRepository repository,
                                         IUserCommunicator userCommunicator, IDokumentenManagement dokumentenManagement)
            : base(repository, new Lazy<IReportGenerator>(() => reportGenerator))
        {
            this.userCommunicator = userCommunicator;
            this.dokumentenManagement = dokumentenManagement;
        }

        /// <summary>
        /// A document that cannot be opened is reported to the user.
        /// </summary>
        public void OpenDokument(int dokumentId)
        {
            try
            {
                dokumentenManagement.OpenDokument(dokumentId);
            }
            catch (Exception e)
            {
                userCommunicator.Error("Dokument öffnen", e);
            }
        }
    }
}
