/*
 * Edit policy for an address list that ties every permission to the view model's ReadOnly flag.
 * Editing, deleting and adding are allowed exactly when ReadOnly is false, whatever value, name or
 * new-row state is passed.
 */
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Adressliste
{
    public class AdresslistePolicy : IPolicy
    {
        readonly AdresslisteViewModel viewModel;

        public AdresslistePolicy(AdresslisteViewModel viewModel)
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
