/*
 * Registers the fingerprint schema changes, a copy column for GBRechnungsmodul and a rewrite of
 * commands in MakFile.RECHRTF. The fingerprint steps form a chain: create the device table, empty
 * GBMitarbeiterFingerprint, drop its old column, then add NOT NULL columns, one referencing the
 * device table. The last entry passes ExistTempDir and ReplaceTempDir to a MakMigrationItem as
 * lambdas taking a command.
 */
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using System;
using System.Text.RegularExpressions;

namespace VELVORA.GEObüro.Data
{
	/// <summary>
	/// Migrationsskripte.
	/// </summary>
	internal class Migration_190305 : IMigration
	{
		#region Implementation of IMigration
		public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
		{
			dictionary.Add("8916CC86-1C5E-4C3C-BBB0-5762D2B5B511", AddFingerprintDeviceTable);
			dictionary.Add("BA9179A7-C68C-4378-88AE-DEAAD7BB4E3C", TruncateGBMitarbeiterFingerprint);
			dictionary.Add("FD073AA8-46F6-43F8-83FB-D52AA8FC65B5", RemoveFingerprintColumn);
			dictionary.Add("320004E2-79B1-4EA2-A80C-DAD6931563A3", AddFingerprintColumns);
			dictionary.Add("A03219A9-5624-423B-93D7-30CB13BD7F1C", AddFingerColumn);
			dictionary.Add("96B5A89C-96F6-424D-8486-AC7C88DBE524", AddAbrechnungsmodulNameCopyColumn);
			dictionary.Add("663FBE2C-9B30-4FAD-A9A3-ABD76AF40B8B", (guid) => 
				new MakMigrationItem(guid, MakMigrationItem.MakFile.RECHRTF, true, kommando => ExistTempDir(kommando.Value), kommando => ReplaceTempDir(kommando)
			));
		}

		/// <summary>
		/// Rewrites the temp file name expression case-insensitively, allowing any whitespace
		/// around the plus signs. Example: \TempDir + "\gb_" + \computer + liste[0,6] becomes
		/// \tempgb+liste[0,6]. Text that contains \tempdir but not this exact sequence comes back
		/// unchanged.
		/// </summary>
		private string ReplaceTempDir(MakKommando kommando)
		{
			string value = kommando.Value;

			// Suche nach der tempDir Variablen und ersetze die Berechnung des Dateinames
			if (ExistTempDir(value))
			{
				// \tempdir + "\gb_" + \computer + liste[0,6]
				// wird ersetzt durch:
				// \tempgb + liste[0,6]

				value = Regex.Replace(value,
					@"\\tempdir\s*\+\s*""\\gb_""\s*\+\s*\\computer\s*\+\s*",
					@"\tempgb+",
					RegexOptions.IgnoreCase);
			}

			return value;
		}

		/// <summary>
		/// Lower-casing makes the test case-insensitive, so \TEMPDIR also matches; a null command
		/// throws NullReferenceException.
		/// </summary>
		private bool ExistTempDir(string kommando)
		{
			return kommando.ToLower().Contains(@"\tempdir");
		}

		#endregion Implementation of IMigration
		#region Private Methods
		/// <summary>
		/// Registered first because the #GBFingerPrintDevice foreign key added later references
		/// this table.
		/// </summary>
		private MigrationItem AddFingerprintDeviceTable(Guid guid)
		{
			var sqls = new[]
			{
				@"
Create table dbo.GBFingerprintDevice(
	ID int not null IDENTITY(1,1) primary key,
	DeviceInstanceId varchar(64) not null,
	WinBioDatabaseGuid uniqueidentifier not null,
	DeviceName varchar(64) not null);
"
			};

			return new SQLMigrationItem(guid, "'GBFingerprintDevice' anlegen.", sqls);
		}

		/// <summary>
		/// Emptying the table lets the later steps add NOT NULL columns without defaults, which SQL
		/// Server rejects on a table that still has rows; all stored fingerprints are lost.
		/// </summary>
		private MigrationItem TruncateGBMitarbeiterFingerprint(Guid guid)
		{
			var sqls = new[]
			{
				@"
truncate table GBMitarbeiterFingerprint;
"
			};

			return new SQLMigrationItem(guid, "'GBMitarbeiterFingerprint' leeren.", sqls);
		}

		private MigrationItem RemoveFingerprintColumn(Guid guid)
		{
			var sqls = new[]
			{
				@"
alter table GBMitarbeiterFingerprint
  drop column fingerprint;"
			};

			// Spalten entfernen, da wir andere Daten speichern.
			return new SQLMigrationItem(guid, "Spalte 'fingerprint' entfernen.", sqls);
		}

		private MigrationItem AddFingerprintColumns(Guid guid)
		{
			var sqls = new[]
			{
				@"
alter table GBMitarbeiterFingerprint
  add TemplateGuid uniqueidentifier not null;

alter table GBMitarbeiterFingerprint
  add ComputerName varchar(64) not null;

alter table GBMitarbeiterFingerprint
	add #GBFingerPrintDevice int not null,
	Foreign key(#GBFingerPrintDevice) references GBFingerprintDevice(ID)
				"
			};

			return new SQLMigrationItem(guid, "Spalten 'TemplateGuid', 'ComputerName' und '#GBFingerprintDevice' hinzufügen.",
				sqls);
		}

		private MigrationItem AddFingerColumn(Guid guid)
		{
			var sqls = new[]
			{
				@"
alter table GBMitarbeiterFingerprint
	add Finger int not null;"
			};

			return new SQLMigrationItem(guid, "Spalte 'Finger' hinzufügen.",
				sqls);
		}

		/// <summary>
		/// _Name is nullable, so existing GBRechnungsmodul rows get NULL there.
		/// </summary>
		private MigrationItem AddAbrechnungsmodulNameCopyColumn(Guid guid)
		{
			var sqls = new[]
			{
				@"
alter table GBRechnungsmodul
add _Name varchar(80);"
			};

			return new SQLMigrationItem(guid, "Spalte '_Name' in GBRechnungsmodul hinzufügen.", sqls);
		}
		#endregion Private Methods
	}
}
