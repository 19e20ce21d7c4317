/*
 * Supplies the SQL that reads order list rows: all of them, or only one when Id is set. Parameters
 * and TableSelect return null, and the Id is written directly into the text.
 */
using System.Collections.Generic;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Auftragsliste
{
    public class AuftragslisteQuery : ISelectQuery, IIdSupporting
    {
        public IEnumerable<object> Parameters => null;

        public string Select
        {
            get
            {
                var text = "SELECT * FROM GBAuftragsliste";
                var bedingungBuilder = new ConditionBuilder(null);

                // With Id 5 the builder receives "ID = 5"; with no Id it stays empty and no WHERE
                // is appended.
                if (Id != null)
                {
                    bedingungBuilder.AddBedingung($"ID = {Id}");
                }
                if (bedingungBuilder.ToConditionWithAND().Length  > 0)
                {
                    text = text + " WHERE " + bedingungBuilder.ToConditionWithAND();
                }

                return text;
            }
        }

        public string TableSelect => null;

        public object Id { get; set; }
    }
}
