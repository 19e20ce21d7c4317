/*
 * Shows the merge dialog for a selected element unless the element's ID is in a comma-separated
 * exclusion list supplied by a callback. Returns true only when the dialog ends with OK.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.Linq;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Services
{
    public class MergeService : IMergeService
    {
        private readonly Func<string> excludedMergeIds;
        private IDbConnector dbConnector;

        public MergeService(IDbConnector dbConnector, Func<string> excludedMergeIds = null)
        {
            this.dbConnector = dbConnector;
            this.excludedMergeIds = excludedMergeIds;
        }

        public bool Merge(ISelectArgs selectArgs)
        {
            // The callback is invoked on every call, so the list can change between merges.
            // Without a callback, nothing is excluded.
            string excMergeIds = excludedMergeIds?.Invoke() ?? string.Empty;

            // Split yields exact tokens. Example: with "3,12", the ID "12" is blocked but "1" is
            // not.
            if (excMergeIds.Split(',').Contains(selectArgs.ElementId))
                throw new Exception("Diese Zeile kann nicht verschmolzen werden.");

            // The dialog also receives the exclusion list and the database connector.
            using (var dlg = new FormMerge(selectArgs, excMergeIds, dbConnector))
            {
                return dlg.ShowDialog(Form.ActiveForm) == DialogResult.OK;
            }
        }
    }
}
