/*
 * Contract for an export target file: its name and text encoding, plus Open and Clear operations.
 */
using System.Text;
using VELVORA.GEObüro.Contracts.OR;

namespace VELVORA.GEObüro.Contracts.Buchungen
{
    public interface IExportInfo
    {
        System.Text.Encoding Encoding { get; }
        string FileName { get; }

        void Open();
        void Clear();
    }  
}
