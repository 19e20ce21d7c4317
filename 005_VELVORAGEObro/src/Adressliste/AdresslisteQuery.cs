/*
 * Builds the select for address lists. Without an Id the whole GBAdressliste table is read, and
 * with one only the row with that ID. The Id is written into the SQL text, since Parameters is
 * null.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Adressliste;

public class AdresslisteQuery : ISelectQuery, IIdSupporting
{
    public object Id { get; set; } = null;

    public IEnumerable<object> Parameters => null;

    public string Select
    {
        get
        {
            string selectAktuellenBenutzer = @"SELECT * FROM GBAdressliste";

            var condition = new ConditionBuilder();
            if(Id != null)
                condition.AddBedingung($"ID = {Id}");

            if(condition.ToConditionWithAND().Length > 0)
                selectAktuellenBenutzer += " WHERE " + condition.ToConditionWithAND();

            return selectAktuellenBenutzer;
        }
    }

    public string TableSelect => null;
}
