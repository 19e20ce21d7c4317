/*
 * Prints correspondence items for an order on a date, with flags for preview and for using address
 * types.
 */
using System;
using System.Collections.Generic;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Schriftverkehr
{
    public interface ISchriftverkehrWriter
    {
        void PrintItems(List<ISchriftverkehrsItem> printableItems, int auftragsId, bool voransicht, bool useAdressTypen, DateTime datum);
    }
}
