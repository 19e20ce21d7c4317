/*
 * Loads Schnellzugriff items through DataRowItemRepository, handing the connector and the
 * BookmarkQuery to the base constructor and keeping that query in its own field as well.
 */
using Autofac;
using DevExpress.XtraBars;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.ExtendedControls;
using VELVORA.GEObüro.Data.Contracts;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.DAL;
using System;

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
