/*
 * Sets up SQL Server full-text search for Auskunft in three steps: a stored procedure, a full-text
 * catalog, and the indexes, which are then rebuilt. FillMigrationDictionary adds nothing when all
 * three step GUIDs are already in GBMigration, when the full-text feature is missing, or when an
 * Express database has reached 80 percent of its space. When catalogs holding data already exist
 * and the user declines to remove them, all three keys get an empty skip item instead of the real
 * step. One lazily created DatabaseInfo serves all the server checks.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Data.Queries;
using ML = VELVORA.GEObüro.ML.ml;

namespace VELVORA.GEObüro.Data;

/// <summary>
/// Fügt einmalig die Volltextindizes für Auskunft in der Tabelle "GBMigration" ein.
/// Wenn die Migration bereits angewendet wurde, wird sie wegen Performanceaspekten nicht mehr ausgeführt.
/// </summary>
internal class Migration_260301_Auskunft : IMigration
{
	/// <summary>
	/// Percentage of Express database space in use; the limit is strict, so 79.9 allows indexing
	/// and 80 does not. It is read only for Express editions.
	/// </summary>
	[SuppressMessage("Spelling", "IDE1006:Benennungsstile", Justification = "PascalCase nicht gewünscht")]
	private static readonly decimal maximaleSpeicherplatzbelegungVorIndizierung = 80;

	// Key = Id (Guid), Wert = angewandte Volltext Migration für Auskunft
	private const string addProcedureAddVolltextIndexOnGuid = "0967D7AE-7119-42AE-A912-8129B5B4C890";
	private const string removeAndAddVolltextkatalogGuid = "C019A43E-E03F-4E1F-8537-979D6906224A";
	private const string addVolltextindizesGuid = "DF76E91E-224C-4831-B30E-831F52F5BDB1";

	private readonly Lazy<DatabaseInfo> databaseInfo;

	public Migration_260301_Auskunft()
	{
		databaseInfo = new Lazy<DatabaseInfo>(() => new DatabaseInfo(GBDB.Instance));
	}

	/// <summary>
	/// Counts GBMigration rows carrying any of the three step GUIDs and treats the setup as done
	/// only when the count equals 3. A NULL scalar becomes 0.
	/// </summary>
	private bool IsMigrated()
	{
		string countMigratedIdsSql =
			$"""

			SELECT Count(guid) 
			FROM GBMigration 
			WHERE guid IN ('{addProcedureAddVolltextIndexOnGuid}',
			    '{removeAndAddVolltextkatalogGuid}',
			    '{addVolltextindizesGuid}')

			""";

		int migratedIds = GBDB.Instance.ExecuteScalar<int?>(countMigratedIdsSql).GetValueOrDefault();
		return migratedIds == 3;
	}

	public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
	{
		if (IsMigrated())
			return;

		if (!IsFulltextFeatureInstalled())
			return;

		if (!HasDatabaseEnoughSpaceForVolltextindex())
			return;

		// Wegen Performanceaspekten soll Auskunft nur eingerichtet werden, wenn keine Volltextkataloge bereits vorhanden sind
		Func<Guid, MigrationItem>? skipItem = HasDatabaseVolltextkatalogeWithData() && !QuestionDeleteVolltextkataloge() ? SkipMigrationItem : null;

		dictionary.Add(addProcedureAddVolltextIndexOnGuid, guid => TrySkipOrMigrate(skipItem, AddProcedureAddVolltextIndexOn, guid));
		dictionary.Add(removeAndAddVolltextkatalogGuid, guid => TrySkipOrMigrate(skipItem, RemoveAndAddVolltextkatalog, guid));
		dictionary.Add(addVolltextindizesGuid, guid => TrySkipOrMigrate(skipItem, AddVolltextindizes, guid));
	}

	/// <summary>
	/// Returns the skip item when one is given, otherwise builds the real step. Because of ??, the
	/// real step is also used if the skip factory returns null.
	/// </summary>
	private MigrationItem TrySkipOrMigrate(Func<Guid, MigrationItem>? skipMigrationItem,
		Func<Guid, MigrationItem> getMigrationItem, Guid guid)
	{
		return skipMigrationItem?.Invoke(guid) ?? getMigrationItem(guid);
	}

	private MigrationItem SkipMigrationItem(Guid guid)
	{
		var migrationItem = new DefaultMigrationItem(guid, "Auskunft: Migration überspringen", o => { });
		return migrationItem;
	}

	private bool HasDatabaseVolltextkatalogeWithData()
	{
		return GBDB.Instance.ExecuteScalar<bool>(GBAuskunft.ExistsVolltextkatalogeWithData);
	}

	private bool QuestionDeleteVolltextkataloge()
	{
		return CoreFactory.CreateUserCommunicator(null).Question("Auskunft einrichten",
			"Es wurde festgestellt, dass an Ihrer Datenbank bereits Volltextkataloge eingerichtet wurden.\r\nFür die Einrichtung der Auskunft müssen vorhandene Volltextkataloge entfernt werden.\r\nMöchten Sie den Vorgang fortsetzen?",
			true);
	}

	/// <summary>
	/// Non-Express servers always pass; only Express compares its space usage against the limit.
	/// </summary>
	private bool HasDatabaseEnoughSpaceForVolltextindex()
	{
		if (!IsSqlServerExpress())
			return true;

		return GetSpeicherplatzBelegungForExpressInProzent() < maximaleSpeicherplatzbelegungVorIndizierung;
	}

	private bool IsSqlServerExpress()
	{
		return databaseInfo.Value.IsSqlServerExpress();
	}

	private bool IsFulltextFeatureInstalled()
	{
		return databaseInfo.Value.IsFulltextFeatureInstalled();
	}

	private decimal GetSpeicherplatzBelegungForExpressInProzent()
	{
		return databaseInfo.Value.GetBelegterExpressDatenbankspeicherInProzent();
	}

	private MigrationItem AddProcedureAddVolltextIndexOn(Guid guid)
	{
		// The procedure is removed before it is added again, in that order, inside one step.
		string[] version = new string[]
		{
			GBAuskunft.RemoveProcedureAddVolltextIndexOn,
			GBAuskunft.AddProcedureAddVolltextIndexOn
		};

		return new SQLMigrationItem(guid, "Auskunft: Prozedur AddVolltextIndexOn hinzufügen", version);
	}

	private MigrationItem RemoveAndAddVolltextkatalog(Guid guid)
	{
		string[] command = new string[]
		{
			GBAuskunft.RemoveFTSVolltextkataloge,
			GBAuskunft.AddVolltextkatalog
		};

		// Existing full-text catalogs are removed before the new catalog is added. These commands
		// go in the fourth argument with null as the third, as in AddVolltextindizes.
		return new SQLMigrationItem(guid, "Auskunft: Volltextkatalog hinzufügen", null, command);
	}

	private MigrationItem AddVolltextindizes(Guid guid)
	{
		string[] command = new string[]
		{
			GBAuskunft.AddAuskunftVolltextIndizes,
			GBAuskunft.RebuildVolltextKataloge
		};

		return new SQLMigrationItem(guid, "Auskunft: Volltextindizes hinzufügen", null, command);
	}
}
