/*
 * User lookups by name, id or fingerprint Guid, plus login checks, password access, a licence
 * check and per-user feedback timing.
 */
using System;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Contracts.DAL
{
    public interface IBenutzerRepository
    {
        bool IsAnmeldenAlsFremdUserErlaubt(string userName);
        bool IsGesperrt(string userName);
        bool HasAnyUserLizenzActive();
        bool ExistsUser(string userName);
        bool SetPassword(int userId, string password);

        string GetPassword(string userName);

        /// <summary>
        /// SetFeedback takes plain values, but GetFeedback returns both as nullable tuple parts, so
        /// a reader must handle a missing value in either.
        /// </summary>
        void SetFeedback(int benutzerId, int waitDaysForFeedback, DateTime lastFeedback);
        (DateTime? lastFeedback, int? waitDays) GetFeedback(int benutzerId);
        IEnumerable<IBenutzer> GetAktiveBenutzer();
        void GetBenutzerDaten(string name, out int id, out string userName, out string password);
        IBenutzer GetBenutzerFromId(int benutzerId);
        int? GetBenutzerId(Guid fingerprintGuid);
        string GetName(int benutzerId);
    }
}
