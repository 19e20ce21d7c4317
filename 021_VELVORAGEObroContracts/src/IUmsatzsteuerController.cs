/*
 * Controller for tax handling. It handles and clears errors, checks account numbers and returns an
 * int, shifts account numbers by an offset for given rows, changes tax, and has an Init step.
 */
using System;
using System.Data;
using MultiLang;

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
