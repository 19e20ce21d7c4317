/*
 * Loads the entries of one address list and keeps their #Adressliste column on that list's id.
 * SetIdToQuery picks the list before loading, and after loading the column default is taken from
 * the query so that added rows carry the id.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;
using System.Data;

namespace VELVORA.GEObüro.Adressliste;

public class AdresseAdresslisteRepository : DataRowItemRepository<AdresseAdresslisteItem, IAdresseAdresslisteItem>, IBaseListenRepository
{
    public AdresseAdresslisteQuery AdresseAdresslisteQuery => (AdresseAdresslisteQuery)Query;
    private readonly string adresslisteColumnName = "#Adressliste";

    public AdresseAdresslisteRepository(IDbConnector connector, AdresseAdresslisteQuery query) : base(connector, query)
    {
    }

    protected override void OnLoaded()
    {
        base.OnLoaded();
        SetAdresslisteDefaultValue(AdresseAdresslisteQuery.AdresslisteId);
    }

    private void SetAdresslisteDefaultValue(object id)
    {
        DataTable.Columns[adresslisteColumnName].DefaultValue = id;
    }

    private void SetAdresslisteIdToAllItems(int id)
    {
        foreach (DataRow row in DataTable.Select())
        {
            row[adresslisteColumnName] = id;
        }
    }

    /// <summary>
    /// The default is set first so rows added afterwards inherit the id, then existing rows are
    /// overwritten. For id 42, every current row and any new row end up with #Adressliste 42.
    /// </summary>
    public void SetIdToListenItems(int id)
    {
        SetAdresslisteDefaultValue(id);
        SetAdresslisteIdToAllItems(id);
    }

    public void SetIdToQuery(int id)
    {
        AdresseAdresslisteQuery.AdresslisteId = id;
    }
}
