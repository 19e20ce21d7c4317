/*
 * Describes one export run: its parameters, a Datum-to-Bis range, a Kennung, and the invoice
 * booking groups it processes.
 */
namespace VELVORA.GEObüro.Contracts.Buchungen
{
    public interface IBuchungsExport
    {
        IBuchungsExportParameter Parameter { get; }

        System.DateTime Datum { get; }
        System.DateTime Bis { get; }
        string Kennung { get; }

        IRechnungsBuchungen[] RechnungsBuchungen { get; }
    }
}
