/*
 * Export writer contract: a setup step, Write for one booking with its DataTable and swap flag,
 * WriteEnde, and Close.
 */
using System.Data;

namespace VELVORA.GEObüro.Contracts.Buchungen
{
    public interface IExportWriter
    {
        void InitRechnungsBuchungen();
        void Write(IBuchung buchung, DataTable table, bool withSwap);
        void WriteEnde();
        void Close();
    } 
}
