/*
 * Allows editing, deleting and adding for the order list based only on the view model's ReadOnly
 * flag. The value, column name and new-row arguments are ignored.
 */
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Auftragsliste
{
    public class AuftragslistePolicy : IPolicy
    {
        private readonly AuftragslisteViewModel viewModel;

        public AuftragslistePolicy(AuftragslisteViewModel viewModel)
        {
            this.viewModel = viewModel;
        }
        public bool IsEditable(object value, string name, bool isNewRow)
        {
            return !viewModel.ReadOnly;
        }
        public bool IsDeletable(object value)
        {
            return !viewModel.ReadOnly;
        }
        public bool AllowAdd()
        {
            return !viewModel.ReadOnly;
        }
    }
}
