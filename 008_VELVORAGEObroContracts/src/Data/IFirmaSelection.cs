/*
 * Lets a caller read or set the current Firma id, test whether a Firma exists, and subscribe to
 * FirmaIdChanged.
 */
namespace VELVORA.GEObüro.Contracts.Data
{
    using System;

    public interface IFirmaSelection
    {
        int? FirmaId { get; set; }

        bool ExistFirma();

        event EventHandler<FirmaEventArgs> FirmaIdChanged;
    }
}
