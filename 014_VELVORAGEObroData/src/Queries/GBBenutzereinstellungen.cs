/*
 * Builds SQL for per-user settings stored under a name: reading each user's data for that name,
 * clearing it, and inserting detail rows. Text values are inlined with their single quotes
 * doubled, while the insert returns positional parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.Data.Queries
{
  public class GBBenutzereinstellungen
  {
		/// <summary>
		/// Clears Data on every row with this name for all users but keeps the rows. A null name
		/// yields Name='', and a'b becomes a''b.
		/// </summary>
		public static string Delete(string name)
		{
			return $@"
UPDATE GBBenutzereinstellungen
SET Data=NULL
WHERE Name='{name?.Replace("'", "''")}';";
		}

		public static string SelectNameData(string tabellenName)
		{
			return $@"/* GBBenutzereinstellungen-> SelectNameData */
Select GBBenutzer.Name, GBBenutzereinstellungen.Data
From GBBenutzereinstellungen WITH (NOLOCK)
INNER JOIN GBBenutzer WITH (NOLOCK) ON GBBenutzereinstellungen.#Benutzer = GBBenutzer.ID
where GBBenutzereinstellungen.name = '{tabellenName?.Replace("'", "''")}'
";
		}

		public static string SelectData(string tabellenName)
		{
			return $@"/* GBBenutzereinstellungen-> SelectData */
Select ID, Data
From GBBenutzereinstellungen WITH (NOLOCK)
where GBBenutzereinstellungen.name = '{tabellenName?.Replace("'", "''")}'
";
		}

		/// <summary>
		/// The values go into the list in the same order as the six ? placeholders and the column
		/// list, so reordering either one shifts values into the wrong columns.
		/// </summary>
		public static (string sql, object[] parameter) InsertIntoGBBenutzereinstellungenDetails(string identifier, int benutzerEinstellungenId, string name, string control, string type, string data)
		{
			var parameter = new List<object>();
			parameter.Add(identifier);
			parameter.Add(benutzerEinstellungenId);
			parameter.Add(name);
			parameter.Add(control);
			parameter.Add(type);
			parameter.Add(data);

			string sql = $@"
INSERT INTO [dbo].[GBBenutzereinstellungenDetails]
           ([Identifier]
           ,[#Benutzereinstellungen]
           ,[Name]
           ,[Control]
           ,[DataType]
           ,[Data])
     VALUES (?,?,?,?,?,?);
";

			return (sql, parameter.ToArray());
		}
	}
}
