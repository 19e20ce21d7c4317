/*
 * Registers three steps: a sorting column for GBAuftragsart, cutting GBDienstreise.Datum down to a
 * DATE, and switching off AUTO_CLOSE for the current database.
 */
using System;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.Core.Data.Queries;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data;

internal class Migration_260904 : IMigration
{
	public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
	{
		dictionary.Add("D1B3C9A4-4B26-4B77-9E1B-4D9E6B4C2609", AddAuftragsdatenSortierung);
		dictionary.Add("BD3A378A-1E28-4313-8A02-814F85747E10", RemoveTimeFromGBDienstreiseDatum);
		dictionary.Add("FA477166-F0FC-4BAB-864F-2537738E9E75", DeactivateDatabaseAutoClose);
	}

	private MigrationItem DeactivateDatabaseAutoClose(Guid guid)
	{
		// The database name comes from the open connection, with every ] doubled so it stays
		// inside the brackets; for example, a]b becomes [a]]b].
		string[] commands = new string[]
		{
			$"ALTER DATABASE [{GBDB.Instance.Connection.Database?.Replace("]", "]]")}] SET AUTO_CLOSE OFF;",
		};

		return new SQLMigrationItem(guid, "Abschalten, dass die Datenbank sich selber offline schaltet", null, commands);
	}

	private MigrationItem AddAuftragsdatenSortierung(Guid guid)
	{
		string version = Table.AddColumn("GBAuftragsart", "_AuftragsdatenSortierung", "varchar(MAX) NULL");

		return new SQLMigrationItem(guid, "GBAuftragsart: Sortierung der zusätzlichen Auftragsdaten speichern", [version]);
	}
	private MigrationItem RemoveTimeFromGBDienstreiseDatum(Guid guid)
	{
        // Converting to DATE drops the time part of the existing values.
        string version = Table.AlterColumn("GBDienstreise", "Datum", "DATE NOT NULL");
        return new SQLMigrationItem(guid, "GBDienstreise: Zeit von Datum entfernen", [version]);
	}

}
