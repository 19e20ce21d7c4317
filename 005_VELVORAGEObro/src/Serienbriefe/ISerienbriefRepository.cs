/*
 * Loads mail-merge data per order and exposes it as a DataTable and a list. It also sets column
 * captions, returns order ids and exports CSV.
 */
using System.Data;

namespace VELVORA.GEObüro.Serienbriefe
{
    public interface ISerienbriefRepository
    {
        bool ExistData();

        void Load(int auftragsId);

        int[] GetAuftragsIds();

        object SerienListe { get; }

        DataTable Table { get; }

        void SetHeaderText(string spalte, string caption);

        void ExportCsvTo(string path);
    }
}
