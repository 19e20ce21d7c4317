/*
 * Data-table repository with a settable SaveItem callback, a UstAlt marking step and a check for
 * ungebuchte Rechnungen.
 */
using VELVORA.Core.Contracts.Data;
using System;

namespace VELVORA.GEObüro.Contracts.DAL
{
    public interface IKontoRepository : IDataTableRepository
    {
        Action SaveItem { get; set; }
        void MarkRechnungenWithUstAlt();
        bool ExistUngebuchteRechnungen();
    }
}
