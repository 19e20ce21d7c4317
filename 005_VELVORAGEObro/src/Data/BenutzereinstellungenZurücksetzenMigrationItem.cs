/*
 * Migration that removes every stored user setting with one name, first its detail rows and then
 * the settings rows.
 */
using System;

using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data;

public class BenutzereinstellungenZurücksetzenMigrationItem : SQLMigrationItem
{
    /// <summary>
    /// Details are deleted first because their subquery finds the settings IDs by name, and it
    /// would find none once the settings rows are gone.
    /// </summary>
    private const string sqlStmnt1 = @"delete from GBBenutzereinstellungenDetails where #Benutzereinstellungen in (select ID from GBBenutzereinstellungen where Name = '{0}')";
    private const string sqlStmnt2 = @"delete from GBBenutzereinstellungen where Name = '{0}'";

    /// <summary>
    /// Single quotes in the name are doubled so it stays inside the SQL string literal of both
    /// statements.
    /// </summary>
    public BenutzereinstellungenZurücksetzenMigrationItem(Guid guid, string name, string benutzereinstellungenName) :
        base(guid, name,
            new[]
            {
                string.Format(sqlStmnt1, benutzereinstellungenName?.Replace("'", "''")),
                string.Format(sqlStmnt2, benutzereinstellungenName?.Replace("'", "''"))
            },
            null, null)
    {
    }
}
