/*
 * Moves external program entries between numbered per-user registry values and the
 * ExterneProgramme list inside the GBEinstellungen XML stored in GBParameter. Registry slots are
 * numbered from 1 upward, and a free slot is the first number without a MenuName value. Importing
 * first copies each complete slot into the database text, then deletes registry slots. The
 * database is read and changed with string-built SQL on the stored XML text rather than with a
 * parsed document.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.IO;
using System;

namespace VELVORA.GEObüro.Data
{
    public class GEObüroExterneProgrammeManager
    {
        /// <summary>
        /// Lazy, so the connection is only obtained when a database method first runs.
        /// </summary>
        private readonly Lazy<IDbConnector> dbConnector;
        private const string präfix = "ExternesProgramm";

        public GEObüroExterneProgrammeManager(Lazy<IDbConnector> dbConnector)
        {
            this.dbConnector = dbConnector;
        }

        /// <summary>
        /// Doubles single quotes so a value fits inside a T-SQL string literal. Null passes through
        /// as null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// The ampersand is replaced first; otherwise the ampersands of the entities added
        /// afterwards would be escaped a second time.
        /// </summary>
        private static string EscapeXml(string value)
        {
            return value?.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        public bool ExistExternesProgrammInDatabase(string displayName)
        {
            // CHARINDEX looks for the whole MenuName element, so only an entry with exactly this
            // name counts as present.
            string command = "SELECT CHARINDEX('<MenuName>" + EscapeSql(EscapeXml(displayName)) + "</MenuName>',Wert) from GBParameter where Name='GBEinstellungen'";
            // ExecuteScalar yields null when no GBEinstellungen row exists, which
            // GetValueOrDefault turns into 0, meaning not found.
            long isKnown = dbConnector.Value.ExecuteScalar<long?>(command).GetValueOrDefault();

            return isKnown > 0;
        }

        /// <summary>
        /// Unlike the one-name overload, the names are only SQL-escaped, not XML-escaped. Each may
        /// match anywhere in Wert, not only as a whole MenuName.
        /// </summary>
        public bool ExistExternesProgrammInDatabase(string firstDisplayName, string secondDisplayName)
        {
            string command = "SELECT 1 FROM GBParameter WHERE Name='GBEinstellungen' AND CHARINDEX('" + EscapeSql(firstDisplayName) + "', Wert) > 0 AND CHARINDEX('" + EscapeSql(secondDisplayName) + "', Wert) > 0";
            // The query returns 1 for a row containing both texts and null when there is none, so
            // the result is true only when both are found in the same row.
            var result = dbConnector.Value.ExecuteScalar<int?>(command).GetValueOrDefault();
            return result == 1;
        }

        public void AddExternesProgrammInDatabase(string displayName, string befehl, string parameter)
        {
            // Works on plain text: the new entry is put in front of the closing tag, so nothing is
            // added when no ExterneProgramme element exists. Values are escaped for XML and SQL.
            string command = @"UPDATE GBParameter
SET Wert = REPLACE(Wert, '</ExterneProgramme>', '<ExternesProgramm>
      <MenuName>" + EscapeSql(EscapeXml(displayName)) + @"</MenuName>
      <Befehl>" + EscapeSql(EscapeXml(befehl)) + @"</Befehl>
      <Parameter>" + EscapeSql(EscapeXml(parameter)) + @"</Parameter>
    </ExternesProgramm>
  </ExterneProgramme>')
where Name = 'GBEinstellungen'";

            dbConnector.Value.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Builds the per-slot value name. For example, index 3 gives "ExternesProgramm3MenuName",
        /// and likewise for Befehl and Parameter.
        /// </summary>
        private static string MenuNameField(int index)
        {
            return string.Format("{0}{1}MenuName", präfix, index);
        }

        private static string BefehlField(int index)
        {
            return string.Format("{0}{1}Befehl", präfix, index);
        }

        private static string ParameterField(int index)
        {
            return string.Format("{0}{1}Parameter", präfix, index);
        }

        /// <summary>
        /// Delegates to the numbered-slot variant.
        /// </summary>
        public void AddExternesProgrammInRegistry(string displayName, string befehl, string parameter)
        {
            AddExternesProgrammInRegistry2026(displayName, befehl, parameter);
        }

        /// <summary>
        /// Writes into the next free slot, so earlier entries are kept and not overwritten.
        /// </summary>
        public void AddExternesProgrammInRegistry2026(string displayName, string befehl, string parameter)
        {
            int index = FindNextFreeIndex();

            GEObüroRegistry.SetUserValue(MenuNameField(index), displayName);
            GEObüroRegistry.SetUserValue(BefehlField(index), befehl);
            GEObüroRegistry.SetUserValue(ParameterField(index), parameter);
        }


        /// <summary>
        /// Uses fixed, unnumbered value names, so each call overwrites the single entry stored
        /// there. FindNextFreeIndex and the import do not look at these values.
        /// </summary>
        public void AddExternesProgrammInRegistry2025(string displayName, string befehl, string parameter)
        {
            GEObüroRegistry.SetUserValue("ExternesProgrammMenuName", displayName);
            GEObüroRegistry.SetUserValue("ExternesProgrammBefehl", befehl);
            GEObüroRegistry.SetUserValue("ExternesProgrammParameter", parameter);
        }

        /// <summary>
        /// Counts up from 1 until a slot has no MenuName. With slots 1, 2 and 4 present this
        /// returns 3, so slot 4 lies beyond the range the import walks.
        /// </summary>
        private int FindNextFreeIndex()
        {
            int index = 1;
            while (GEObüroRegistry.GetUserValue<string>(MenuNameField(index), null) != null)
            {
                index++;
            }

            return index;
        }

        /// <summary>
        /// Imports every entry first and deletes afterwards. Entries that were skipped, whether
        /// incomplete or already present, are deleted as well; a complete entry that is still not
        /// in the database, because the update found no ExterneProgramme element, stays.
        /// </summary>
        public void TryImportExternesProgrammFromRegistry()
        {
            // The index is taken once, before anything is deleted, so both loops cover the same
            // contiguous slots 1 to index-1.
            int index = FindNextFreeIndex();

            for (int i = 1; i < index; i++)
            {
                TryImportSingleItemFromRegistry(i);
            }

            for (int i = 1; i < index; i++)
            {
                // A slot is kept only if it is complete and its name is still not found in the
                // database after the import pass.
                if (TryToFindGwcItemInRegistry(i, out var menuName, out _, out _) && !ExistExternesProgrammInDatabase(menuName))
                {
                    continue;
                }

                DeleteSingleItemFromRegistry(i);
            }
        }

        /// <summary>
        /// Incomplete slots and names the database already holds are skipped, which keeps an entry
        /// from being added twice.
        /// </summary>
        private void TryImportSingleItemFromRegistry(int index)
        {
            if (!TryToFindGwcItemInRegistry(index, out var menuName, out var befehl, out var parameter))
            {
                return;
            }

            if (ExistExternesProgrammInDatabase(menuName))
            {
                return;
            }

            // A null parameter ends up as an empty Parameter element, because concatenating null
            // in C# adds nothing.
            AddExternesProgrammInDatabase(menuName, befehl, parameter);
        }

        private void DeleteSingleItemFromRegistry(int index)
        {
            GEObüroRegistry.DeleteUserValue(MenuNameField(index));
            GEObüroRegistry.DeleteUserValue(BefehlField(index));
            GEObüroRegistry.DeleteUserValue(ParameterField(index));
        }

        /// <summary>
        /// A slot is complete when MenuName and Befehl exist. Parameter may be missing and is then
        /// returned as null.
        /// </summary>
        private bool TryToFindGwcItemInRegistry(int index, out string menuName, out string befehl, out string parameter)
        {
            menuName = GEObüroRegistry.GetUserValue<string>(MenuNameField(index), null);
            befehl = GEObüroRegistry.GetUserValue<string>(BefehlField(index), null);
            parameter = GEObüroRegistry.GetUserValue<string>(ParameterField(index), null);

            return menuName != null && befehl != null;
        }
    }
}
