using System;
using System.Data;

namespace VELVORA.GEObüro.Contracts.IO
{
    /// <summary>
    /// The letter being written: its order, address and invoice number, and the dialogs that ask
    /// the user for a booking mark.
    /// </summary>
    public interface ISchriftverkehrsParameter
    {
        bool Voransicht { get; }
        int AuftragId { get; }
        DataRow AuftragDataRow { get; }
        int AdressId { get; }
        DataRow AdressDataRow { get; }
        long RechnungsNummer { get; }
        string GetAbgabeartId();
        string GetBuchzeichen(Predicate<string> isBuchZeichenValid, Predicate<string> existBuchZeichen);
    }
}
