/*
 * Event arguments carrying an optional firm id, which is fixed at construction because the setter
 * is private.
 */
using System;

namespace VELVORA.GEObüro.Contracts.Data
{
    public class FirmaEventArgs : EventArgs
    {
        public int? FirmaId { get; private set; }

        public FirmaEventArgs(int? firmaId)
        {
            FirmaId = firmaId;
        }
    }
}
