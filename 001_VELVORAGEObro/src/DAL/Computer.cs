/*
 * Looks up the ID of a computer name in GBComputer and adds a row for that name when none exists,
 * so each call returns a usable ID.
 */
using System;
using System.Data.OleDb;

using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.DAL
{
	public class Computer
    {
        private readonly IDbConnector connector;

        public Computer(IDbConnector connector)
		{
			this.connector = connector;
		}

        /// <summary>
        /// Eintrag für den angegebenen Rechnernamen erzeugen.
        /// </summary>
        /// <param name="computerName">Windows Rechnername</param>
        /// <returns>Id des Rechnername</returns>
        public int GetIdFrom(string computerName)
        {
            var sqlSelect = "select ID from GBComputer where Name='" + EscapeSql(computerName) + "'";
            var idValue = connector.ExecuteScalar<int?>(sqlSelect);
            // A null scalar means no matching row. The insert then returns the new identity, so
            // repeat calls for the same name reuse the existing row.
            if (!idValue.HasValue)
                idValue = connector.ExecuteScalar<int>(string.Concat(@"insert into GBComputer (Name) values('", EscapeSql(computerName), @"'); select coalesce(Scope_Identity(),@@IDENTITY);"));

			return idValue.Value;
        }

        private static string EscapeSql(string value)
        {
            // Null becomes empty and each quote is doubled, e.g. O'Brien becomes O''Brien, which
            // keeps the value inside the SQL string literal.
            return (value ?? string.Empty).Replace("'", "''");
        }
        
    }
}
