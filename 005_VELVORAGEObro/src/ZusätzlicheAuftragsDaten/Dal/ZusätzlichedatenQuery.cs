/*
 * Lists the columns of the table named TabellenName from information_schema, leaving out names
 * that start with an underscore. Underscores are shown as spaces, defaults are stripped of
 * parentheses and quotes, and nullability comes back as a bit. Every column is marked as coming
 * from the database.
 */
using VELVORA.Core.Contracts.Data;
using System.Collections.Generic;

namespace VELVORA.GEObüro.ZusätzlicheAuftragsDaten.Dal
{
	public class ZusätzlichedatenQuery : ISelectQuery
	{
		public string TabellenName { get; set; }
		public IEnumerable<object> Parameters
		{
			get
			{
				return null;
			}
		}
		public string Select
		{
			get
			{
				// For example, a default of "('abc')" becomes abc and "((0))" becomes 0. The
				// ESCAPE clause makes the underscore literal, so a column named "_intern" is
				// excluded.
				return @"
SELECT
    REPLACE(column_name, '_', ' ') AS 'Name',
    data_type AS 'Datentyp',
    character_maximum_length AS 'Länge',
	REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '') AS 'Standardwert',
    CASE 
        WHEN is_nullable = 'YES' THEN CAST(1 AS BIT)
        ELSE CAST(0 AS BIT)
    END AS 'IsNullable',
    CAST(1 AS BIT) AS 'IsFromDB'
FROM information_schema.columns
WHERE table_name='" + TabellenName?.Replace("'", "''") + @"' AND column_name NOT LIKE '\_%' ESCAPE '\';";
			}
		}
		public string TableSelect
		{
			get
			{
				return null;
			}
		}
	}
}
