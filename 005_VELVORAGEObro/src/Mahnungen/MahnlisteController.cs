using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.Mahnungen
{
    /// <summary>
    /// Controller of the dunning list: writes the reminders of the rows marked Mahnen, then loads
    /// the list again, since written reminders raise the level of their invoices.
    /// </summary>
    public class MahnlisteController : DefaultController
    {
        private readonly IMahnungWriter mahnungWriter;

        private MahnlisteRepository MahnlisteRepository => (MahnlisteRepository)Repository;

        public MahnlisteController(MahnlisteRepository repository, IMahnungWriter mahnungWriter, Lazy<IReportGenerator> reportGenerator = null)
            : base(repository, reportGenerator)
        {
            this.mahnungWriter = mahnungWriter;
        }

        private List<IMahnlisteItem> GetMarkierteItems()
        {
            return MahnlisteRepository.Items?.Where(item => item.Mahnen).ToList() ?? new List<IMahnlisteItem>();
        }

        /// <summary>
        /// A preview writes one sample letter and leaves the list as it is.
        /// </summary>
        public void WriteReminders(bool voransicht)
        {
            mahnungWriter.WriteReminders(GetMarkierteItems(), voransicht);
            if (!voransicht)
            {
                Load();
            }
        }

        /// <summary>
        /// At least one row must be marked; the writer checks the settings itself.
        /// </summary>
        public bool CanWriteReminder(bool? voransicht)
        {
            return GetMarkierteItems().Count > 0;
        }
    }
}
