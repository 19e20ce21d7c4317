/*
 * Contract with Init, exception handling and error clearing, VerifyKontonummern returning an int,
 * and ChangeKontonummer applying an int offset to the given DataRows.
 */
using System;
using System.Data;

namespace VELVORA.GEObüro.Contracts
{
    public interface IUmsatzsteuerController
    {
        void HandleExexption(Exception ex);
        void ClearErrors();
        int VerifyKontonummern();
        void ChangeKontonummer(int offset, DataRow[] rows);
        void ChangeUmsatzsteuer();
        void Init();
    }
}
