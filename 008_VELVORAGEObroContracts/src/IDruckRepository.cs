/*
 * Print-list persistence. It marks rows for printing by id list or by single item, clears the
 * host's marks optionally limited to given ids, resets the host for the user, and checks for
 * active jobs or marks.
 */
using System.Collections.Generic;

namespace VELVORA.GEObüro.Contracts
{
    public interface IDruckRepository
    {
        void MarkForPrint(IEnumerable<int> drucklisteIds);
        void ResetHostForUser();
        bool ExistActivePrintJobsForUser();
        IEnumerable<KeyValuePair<int, string>> GetUsers();   
        void MarkForPrint(IDruckItem item);
        void RemoveAllPrintMarksForHost(IEnumerable<int> druckListeIds = null);
        bool ExistActivePrintMarks();

        int UserId { get; set; }
    }
}
