/*
 * Show takes tuples of two ints and a string, named by the parameter as order, address and
 * address-type elements.
 */
using System;
using System.Collections.Generic;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.IO;

namespace VELVORA.GEObüro.ExpressSchriftverkehr
{
    public interface IExpressSchriftverkehrService
    {
        void Show(List<Tuple<int, int, string>> auftragAdresseAdresstypElemente);
    }
}
