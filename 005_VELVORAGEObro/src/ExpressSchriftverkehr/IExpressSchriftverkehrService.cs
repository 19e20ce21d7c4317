using System;
using System.Collections.Generic;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.Resources;
using VELVORA.GEObüro.Data.Shared;
using VELVORA.GEObüro.Data.SQL;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Legacy;
using VELVORA.GEObüro.Adressen.DAL;

namespace VELVORA.GEObüro.ExpressSchriftverkehr
{
    /// <summary>
    /// Each tuple is job id, address id and address type in that order.
    /// </summary>
    public interface IExpressSchriftverkehrService
    {
        void Show(List<Tuple<int, int, string>> auftragAdresseAdresstypElemente);
    }
}
