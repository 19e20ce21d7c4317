/*
 * Allows editing, deleting and adding only while the view model is not read-only. The value,
 * column name and new-row arguments are ignored.
 */
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Adressliste;

public class AdresslistePolicy : IPolicy
{
    private readonly ListenViewModel<DAL.ListenItem> viewModel;

    public AdresslistePolicy(ListenViewModel<DAL.ListenItem> viewModel)
    {
        this.viewModel = viewModel;
    }

    public bool IsEditable(object value, string name, bool isNewRow)
    {
        return viewModel.ReadOnly == false;
    }

    public bool IsDeletable(object value)
    {
        return viewModel.ReadOnly == false;
    }

    public bool AllowAdd()
    {
        return viewModel.ReadOnly == false;
    }
}
