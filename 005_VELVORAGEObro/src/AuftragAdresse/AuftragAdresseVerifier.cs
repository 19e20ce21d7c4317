/*
 * Validates the order-address master and details tables. Verify flags details rows that repeat the
 * same foreign key and address type, and flags master rows that repeat the same foreign key. It
 * then throws CancelException if either table has any row error. Each duplicate finding is
 * recorded on the rows involved and also on the first non-deleted master row with that key.
 */
using System.Data;
using System.Linq;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Exceptions;
using VELVORA.GEObüro.AuftragAdresse.Dal;

namespace VELVORA.GEObüro.AuftragAdresse
{
    public class AuftragAdresseVerifier : IVerifier
    {
        private readonly MasterAuftragAdresseRepository masterAuftragAdresseRepository;
        private readonly DetailsGBAuftragAdresseRepository detailsAuftragAdresseRepository;
        private readonly AuftragAdresseRowAccessor auftragAdresseRowAccessor;
        private readonly Repositories repositories;

        public AuftragAdresseVerifier(Repositories repositories, MasterAuftragAdresseRepository auftragAdresseRepository, DetailsGBAuftragAdresseRepository auftragAdresseDetailsRepository, AuftragAdresseRowAccessor auftragAdresseRowAccessor)
        {
            this.repositories = repositories;
            masterAuftragAdresseRepository = auftragAdresseRepository;
            detailsAuftragAdresseRepository = auftragAdresseDetailsRepository;
            this.auftragAdresseRowAccessor = auftragAdresseRowAccessor;
        }
        
        public void Verify()
        {
            // ClearErrors runs before both checks; ExistErrors then judges only by each table's
            // HasErrors flag, which reflects any RowError set on its rows.
            repositories.ClearErrors();
            VerifyAdresstypenInDetailsRepository();
            VerifyUniqueFkInMasterRepository();
            if (ExistErrors()) throw new CancelException("Es sind noch Fehler in den Eingaben enthalten.");
        }

        private bool ExistErrors()
        {
            return masterAuftragAdresseRepository.DataTable.HasErrors || detailsAuftragAdresseRepository.DataTable.HasErrors;
        }

        private void VerifyAdresstypenInDetailsRepository()
        {
            // Select() without arguments returns current rows only, so deleted details rows take
            // no part in the duplicate check.
            var rows = detailsAuftragAdresseRepository.DataTable.Select(); 
            foreach (var row in rows)
            {
                VerifyAdresstypVersusDataTable(row, rows);
            }
        }

        private void VerifyUniqueFkInMasterRepository()
        {
            var rows = masterAuftragAdresseRepository.DataTable.Select();
            foreach (var row in rows)
            {
                VerifyFkColumnUnique(row, rows);
            }
        }
        
        /// <summary>
        /// Compares the row against every other row by reference, so n rows need n×(n−1)
        /// comparisons. Example: master keys 4, 4, 9 report the duplicate from both fk-4 rows, and
        /// each time the error lands on the first non-deleted row with key 4, while the row with
        /// key 9 stays clear.
        /// </summary>
        public void VerifyFkColumnUnique(DataRow row, DataRow[] rows)
        {
            int fkId = GetFkId(row);
            foreach (var rowOther in rows)
            {
                if (rowOther == row) continue;
                if (IsSameFkId(fkId, rowOther))
                {
                    string rowError = $"{GetDisplayName()} wurde mehrfach erfasst. Bitte Löschen bzw. Ändern Sie die entsprechende Zeile.";
                    SetErrorInAuftragAdresseRepository(fkId, rowError);
                }
            }
        }
        
        private string GetDisplayName()
        {
            return auftragAdresseRowAccessor.GetFkDisplayName();
        }

        private bool IsSameFkId(int fkId, DataRow row) 
            => GetFkId(row) == fkId;

        private void VerifyAdresstypVersusDataTable(DataRow row, DataRow[] rows)
        {
            // Both rows of a matching pair get the RowError directly, and so does the master row
            // with the same foreign key; each pair is found twice, once from each side.
            foreach (var rowOther in rows)
            {
                if (rowOther == row) continue;
                if (IsAdresseAndAdresstypAreEqual(row, rowOther))
                {
                    row.RowError = rowOther.RowError = "Der Adresstyp ist für diese Adresse mehrfach vorhanden.";
                    int adresseId = GetFkId(row);
                    SetErrorInAuftragAdresseRepository(adresseId, row.RowError);
                }
            }
        }

        private bool IsAdresseAndAdresstypAreEqual(DataRow row, DataRow rowOther)
        {
            int adresseId = GetFkId(row);
            int adresstypId = GetAdresstypId(row);
            int adresseIdOther = GetFkId(rowOther);
            int adresstypIdOther = GetAdresstypId(rowOther);
            return adresseId == adresseIdOther && adresstypId == adresstypIdOther;
        }

        /// <summary>
        /// Fügt den Fehler in der Master-Tabelle ein.
        /// </summary>
        private void SetErrorInAuftragAdresseRepository(int adresseId, string rowError)
        {
            // AsEnumerable includes deleted rows, whose current values cannot be read, so the
            // short-circuit filters them out before GetFkId runs; only the first match receives
            // the error.
            var matches = masterAuftragAdresseRepository.DataTable.AsEnumerable().Where(row => !IsRowDeleted(row) && GetFkId(row) == adresseId);
            if (matches.Any()) matches.First().RowError = rowError;
        }

        private bool IsRowDeleted(DataRow row)
        {
            return row.RowState == DataRowState.Deleted;
        }
        
        private int GetFkId(DataRow row)
        {
            return auftragAdresseRowAccessor.GetForeignKeyIdFromRow(row);
        }
        
        private int GetAdresstypId(DataRow row)
        {
            return auftragAdresseRowAccessor.GetAdresstypIdFromRow(row);
        }

        private string GetAdresstypen(DataRow row)
        {
            return auftragAdresseRowAccessor.GetAdresstypenGesamtFromRow(row);
        }
    }
}
