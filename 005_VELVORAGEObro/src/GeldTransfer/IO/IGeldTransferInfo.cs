/*
 * Supplies what a transfer export needs: formatted office and partner addresses, account info by
 * address id, the creditor id, the export path, the transfer kind and the table of transfers.
 */
using System.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.GeldTransfer.Data;

namespace VELVORA.GEObüro.GeldTransfer.IO
{
    public interface IGeldTransferInfo
    {
        string GetGBAdressDaten(string formater);
        string GetAdresse(int id, string formater);
        IKontoInfo GetKontoInfo(int adressId);

        string GläubigerId { get; }
        int BüroAdresse { get; }

        string ExportPath { get; }
        GeldTransferArten TransferArt { get; }
        DataTable GetTransferTable();
    }
}
