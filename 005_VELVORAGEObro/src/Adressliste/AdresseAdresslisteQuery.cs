/*
 * Builds the SQL select for the entries of one address list by filtering GBAdresseAdressliste on
 * #Adressliste. The id is written straight into the SQL text, since Parameters is null.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Adressliste;

public class AdresseAdresslisteQuery : ISelectQuery
{
    /// <summary>
    /// Stays -1 until SetIdToQuery assigns a real list id, and -1 still produces a filter.
    /// </summary>
    public int AdresslisteId { get; set; } = -1;

    public IEnumerable<object> Parameters => null;

    public string Select
    {
        get
        {
            string result = @"SELECT * FROM GBAdresseAdressliste";

            var condition = new ConditionBuilder();
            condition.AddBedingung($"#Adressliste = {AdresslisteId}");

            if(condition.ToConditionWithAND().Length > 0)
            {
                result += " WHERE " + condition.ToConditionWithAND();
            }

            return result;
        }
    }

    public string TableSelect => null;
}
