/*
 * Forwards address-list ids to its list repository for loading, stamping entries and deleting them
 * all.
 */
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;


namespace VELVORA.GEObüro.Adressliste;

public class BaseListenController : DefaultController
{
    private IBaseListenRepository ListenRepository => (IBaseListenRepository)Repository;

    public BaseListenController(IBaseListenRepository repository) : base(repository, null)
    {
    }

    /// <summary>
    /// The id goes into the query before Load, so the select reads only that list's entries.
    /// </summary>
    public void Load(int adressListenId)
    {
        SetQueryId(adressListenId);
        Load();
    }

    private void SetQueryId(int id)
    {
        ListenRepository.SetIdToQuery(id);
    }

    public void SetAdresslisteId(int id)
    {
        ListenRepository.SetIdToListenItems(id);
    }

    /// <summary>
    /// Deletion is only marked in the repository, and the following Save writes it.
    /// </summary>
    public void DeleteAll()
    {
        ListenRepository.MarkAllRowsDeleted();
        Save();
    }
}
