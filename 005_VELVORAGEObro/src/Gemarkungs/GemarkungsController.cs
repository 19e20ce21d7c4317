using System;
using VELVORA.Core.BL;
using VELVORA.GEObüro.Data;
using VELVORA.GEOgraf.IO;

namespace VELVORA.GEObüro.Gemarkungs
{
    /// <summary>
    /// Controller of the parcel list of one or more orders: it shows a parcel in GEOgraf, imports
    /// parcels from GEOgraf's clipboard data and carries parcel changes into the order's sections.
    /// </summary>
    public class GemarkungsController : DataRowItemController<int[]>
    {
        private readonly GemarkungsRepository gemarkungsRepository;
        private readonly Lazy<MakroHelper> makroHelper;

        public GemarkungsController(GemarkungsRepository gemarkungsRepository, Lazy<MakroHelper> makroHelper)
            : base(gemarkungsRepository, new[] { -1 })
        {
            this.gemarkungsRepository = gemarkungsRepository;
            this.makroHelper = makroHelper;
        }

        /// <summary>
        /// Searches the parcel of the row in GEOgraf; without a row nothing happens.
        /// </summary>
        public void Visualize(object row)
        {
            if (row == null)
                return;
            makroHelper.Value.CallMacro(RowSelection.GetDataRow(row));
        }

        public void ImportGGDataFromClipboard()
        {
            gemarkungsRepository.ImportGGClipboardData();
        }

        public bool ExistsAbschnitteFor(int auftragId)
        {
            return gemarkungsRepository.ExistsAbschnitteFor(auftragId);
        }

        public void MergeChangesToAbschnitte(int auftragId, Func<bool?> askUserForCommit)
        {
            gemarkungsRepository.MergeChangesToAbschnitte(auftragId, askUserForCommit);
        }
    }
}
