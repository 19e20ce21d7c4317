/*
 * Builds a select from GBMitarbeiter for MitarbeiterId that returns the id, entry and exit dates,
 * lock flag and evaluated-until value under aliased names, plus two night and Sunday/holiday hour
 * columns.
 */
using System.Collections.Generic;
using System.Linq;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Extensions;


namespace VELVORA.GEObüro.Stundennachweis.Dal
{
    public class NachtSonnFeiertagsarbeitQuery : ISelectQuery
    {
        public int MitarbeiterId { get; set; }

        public IEnumerable<object> Parameters { get; private set; }

        public string Select => GetSelect();

   
        private string GetSelect()
        {
            // The 0e1 literals make both hour columns numeric and zero, and the bracket quoting
            // keeps the slash and hyphen inside a single column name.
            var result = new SqlKata.Query()
                .SelectRaw("ID #Mitarbeiter")
                .SelectRaw("Firmeneintritt _Firmeneintritt")
                .SelectRaw("Firmenaustritt _Firmenaustritt")
                .SelectRaw("gesperrt _gesperrt")
                .SelectRaw("AusgewertetBis _AusgewertetBis")
                .SelectRaw("0e1 Nachtarbeit")
                .SelectRaw("0e1 [Sonn-/Feiertagsstunden]")
                .From("GBMitarbeiter")
                .Where("ID", MitarbeiterId)
                .Compile();
            Parameters = result.Bindings;
            return result.RawSql;
        }

  
  
        public string TableSelect => null;
    }
}
