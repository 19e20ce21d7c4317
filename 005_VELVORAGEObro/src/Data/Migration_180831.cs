using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using System;
using System.IO;

namespace VELVORA.GEObüro.Data
{
	internal class Migration_180831 : IMigration
	{
		public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
		{
			dictionary.Add("E4A53A1C-BFFA-487C-9D93-5C47AB819426", guid =>
			{
				return CopyStatistikFromDemo(guid, "'Adressen anonymisieren und löschen'-Statistik kopieren.",
					"Adressen anonymisieren und löschen.sql");
			});

			dictionary.Add("4A79166D-8680-4125-9450-E6DCBB4A8690", guid =>
			{
				return CopyStatistikFromDemo(guid, "'Aufträge löschen'-Statistik kopieren.", "Aufträge löschen.sql");
			});

			dictionary.Add("2D0F5643-DC8D-468F-B9F1-E423B3961349", guid =>
			{
				return CreateDokumentTable(guid);
			});

			dictionary.Add("555393DF-D84C-4C36-8BCE-A3DC5B309089", guid =>
			{
				return AddBemerkungsColumnsToGBBenutzer(guid);
			});
		}



		private MigrationItem AddBemerkungsColumnsToGBBenutzer(Guid guid)
		{
			var sqls = new[]
			{
				@"
ALTER TABLE dbo.GBBenutzer
ADD #DokumentBemerkung#Dokumentbemerkung_lesen INT NULL,
#DokumentBemerkung#Dokumentbemerkung_schreiben INT NULL;",

				@"
ALTER TABLE dbo.GBBenutzer WITH CHECK ADD FOREIGN KEY([#DokumentBemerkung#Dokumentbemerkung_lesen])
REFERENCES [dbo].[GBDokumentBemerkung] ([ID]);
ALTER TABLE dbo.GBBenutzer WITH CHECK ADD FOREIGN KEY([#DokumentBemerkung#Dokumentbemerkung_schreiben])
REFERENCES [dbo].[GBDokumentBemerkung] ([ID]);"
			};

			return new SQLMigrationItem(guid, "GBBenutzer erweitern mit Bemerkungsspalten", sqls);
		}

		private MigrationItem CreateDokumentTable(Guid guid)
		{
			var sqls = new[] { $@"CREATE TABLE dbo.GBDokumentBemerkung (ID INT Identity(1,1) PRIMARY KEY, Name NVARCHAR(500))" };

			return new SQLMigrationItem(guid, "GBDokumentBemerkung anlengen", sqls);
		}

		private MigrationItem CopyStatistikFromDemo(Guid guid, string migrationTitle, string fileName)
		{
			return new DefaultMigrationItem(guid, migrationTitle, item =>
						{
							string srcFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Demo\Statistik", fileName);						
							string dstFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Statistik", fileName);

							if(File.Exists(srcFile))
							{
								File.Copy(srcFile, dstFile, true);
							}
						}
					);
		}
	}
}
