/*
 * Describes the GBBookmark rows of one user, sorted by Priorität descending, then TableName, then
 * Name. The user ID is formatted straight into the text, so Parameters is null, and TableSelect is
 * the unfiltered select.
 */
using VELVORA.Core.Contracts.Data;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Data.Models
{
    public class BookmarkQuery : ISelectQuery
    {
        const string select = @"
SELECT * 
FROM GBBookmark
where #Benutzer={0}
ORDER By Priorität desc, TableName, Name
";

        public IEnumerable<object> Parameters => null;
        public int BenutzerId { get; set; }   

        public BookmarkQuery(int benutzerId)
        {
            BenutzerId = benutzerId;
        }

        public string Select => string.Format(select, BenutzerId);
        public string TableSelect => "SELECT * FROM GBBookmark";
    }
}
