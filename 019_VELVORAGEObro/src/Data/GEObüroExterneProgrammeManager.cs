using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.IO;
using System;

namespace VELVORA.GEObüro.Data
{
	public class GEObüroExterneProgrammeManager
	{
		private readonly Lazy<IDbConnector> dbConnector;

		private const string präfix = "ExternesProgramm";
		private const string menuNameField = präfix + "MenuName";
		private const string befehlField = präfix + "Befehl";
		private const string parameterField = präfix + "Parameter";

		public GEObüroExterneProgrammeManager(Lazy<IDbConnector> dbConnector)
		{
			this.dbConnector = dbConnector;
		}

		/// <summary>
		/// CHARINDEX returns the 1-based position of the whole MenuName element inside the stored
		/// settings XML, or 0 if it is absent. So only an entry with exactly this name counts, and
		/// no matching row also gives false.
		/// </summary>
		public bool ExistExternesProgrammInDatabase(string displayName)
		{
			var query = $@"SELECT CHARINDEX('<MenuName>{EscapeSql(EscapeXml(displayName))}</MenuName>',Wert) from GBParameter where Name='GBEinstellungen'";
			long count = dbConnector.Value.ExecuteScalar<long?>(query) ?? 0;
			return count > 0;
		}

		/// <summary>
		/// This inserts a new entry by text-replacing the closing ExterneProgramme tag. If the
		/// stored value has no such tag, nothing changes.
		/// </summary>
		public void AddExternesProgrammInDatabase(string displayName, string befehl, string parameter)
		{
			var query =
$@"UPDATE GBParameter
SET Wert = REPLACE(Wert, '</ExterneProgramme>', '<ExternesProgramm>
      <MenuName>{EscapeSql(EscapeXml(displayName))}</MenuName>
      <Befehl>{EscapeSql(EscapeXml(befehl))}</Befehl>
      <Parameter>{EscapeSql(EscapeXml(parameter))}</Parameter>
    </ExternesProgramm>
  </ExterneProgramme>')
where Name = 'GBEinstellungen'";

			dbConnector.Value.ExecuteNonQuery(query);
		}

		/// <summary>
		/// Doubling single quotes keeps values inside the SQL string literals. Null passes through
		/// as null.
		/// </summary>
		private static string EscapeSql(string value)
		{
			return value?.Replace("'", "''");
		}

		private static string EscapeXml(string value)
		{
			return value?.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
		}

		public void AddExternesProgrammInRegistry(string displayName, string befehl, string parameter)
		{
			GEObüroRegistry.SetUserValue(menuNameField, displayName);
			GEObüroRegistry.SetUserValue(befehlField, befehl);
			GEObüroRegistry.SetUserValue(parameterField, parameter);
		}

		/// <summary>
		/// The registry values are deleted once the entry is in the database, whether it was there
		/// already or just added; they stay when the update found no ExterneProgramme element.
		/// </summary>
		public void TryImportExternesProgrammFromRegistry()
		{
			if (!TryToFindItemInRegistry(out var displayName, out var befehl, out var parameter))
			{
				return;
			}
			
			if (!ExistExternesProgrammInDatabase(displayName))
			{
				AddExternesProgrammInDatabase(displayName, befehl, parameter);
				if (!ExistExternesProgrammInDatabase(displayName))
				{
					return;
				}
			}

			DeleteExternesProgrammFromRegistry();
		}

		private void DeleteExternesProgrammFromRegistry()
		{
			GEObüroRegistry.DeleteUserValue(menuNameField);
			GEObüroRegistry.DeleteUserValue(befehlField);
			GEObüroRegistry.DeleteUserValue(parameterField);
		}

		/// <summary>
		/// Parameter may be missing; only the menu name and command are required.
		/// </summary>
		private bool TryToFindItemInRegistry(out string menuName, out string befehl, out string parameter)
		{
			menuName = GEObüroRegistry.GetUserValue<string>(menuNameField);
			befehl = GEObüroRegistry.GetUserValue<string>(befehlField);
			parameter = GEObüroRegistry.GetUserValue<string>(parameterField);

			return menuName != null && befehl != null;
		}
	}
}
