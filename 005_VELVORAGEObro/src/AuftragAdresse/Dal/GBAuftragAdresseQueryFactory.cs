/*
 * Builds one SqlKata query over the address links and the address info table, applying the
 * caller's filter to both halves before combining them.
 */
using SqlKata;
using System;

namespace VELVORA.GEObüro.AuftragAdresse.Dal
{
    public class GBAuftragAdresseQueryFactory
    {
        public Query CreateQuery(Action<Query> addWhere)
        {
            var query1 = new Query()
                .Select("t.#Auftrag", "t.#Adresse")
                .SelectRaw("NULL AS #Adresse#Vertreter")
                .From("GBAuftragAdresse AS t");

            addWhere(query1);

            var query2 = new Query()
                .Select("t.#Auftrag", "t.#Adresse", "t.#Adresse#Vertreter")
                .From("GBAuftragAdresseInfo AS t");

            addWhere(query2);

            // Union with all set to false plus Distinct removes duplicate rows; the first half
            // selects NULL as Vertreter so both halves have the same three columns.
            var query = query1.Union(query2, false).Distinct();
            return query;
        }
    }
}
