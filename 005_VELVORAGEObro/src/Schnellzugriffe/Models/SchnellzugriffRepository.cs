/*
 * Loads and saves Schnellzugriff items through the base DataRowItemRepository, with the given
 * BookmarkQuery as the query for that base.
 */
using System;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.Models;

namespace VELVORA.GEObüro.Schnellzugriffe.Models
{
    public class SchnellzugriffRepository : DataRowItemRepository<Schnellzugriff, ISchnellzugriff>
    {
        public event EventHandler QueryLoad;

        private readonly BookmarkQuery bookmarkQuery;

        public SchnellzugriffRepository(IDbConnector connector, BookmarkQuery query) : base(connector, query)
        {
            bookmarkQuery = query;
        }
    }
}
