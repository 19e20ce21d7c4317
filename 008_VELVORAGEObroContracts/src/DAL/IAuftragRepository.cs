/*
 * Looks up and creates GBAuftrag records: it returns the Auftrag number for a date and id, checks
 * whether a number exists, creates and loads records, sets userdefined values and checks whether a
 * Tätigkeitsart is allowed.
 */
using VELVORA.GEObüro.Domain;
using System;

namespace VELVORA.GEObüro.Contracts.DAL
{
    public interface IAuftragRepository
    {
        string GetAuftragsNummer(DateTime date, int auftragsID);
        void SetUserdefined(int auftragId, string name, object value);
        bool Exist(string nummer);
        GBAuftrag CreateBy(string nummer, int auftragsartId, string betreff);
        GBAuftrag Get(int id);
        bool IsTätigkeitsartErlaubt(int auftragsId, int tätigkeitsartId);
    }
}
