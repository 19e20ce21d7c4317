/*
 * Registers a set of database migrations, each keyed by a GUID string and mapped to a factory that
 * builds a MigrationItem for that GUID. Five of the six factories return SQLMigrationItem
 * instances with ALTER TABLE scripts for the print list, address, order and message tables. The
 * sixth returns a custom item that checks the document storage path and can stop the migration by
 * throwing if the user declines.
 */
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace VELVORA.GEObüro.Data
{
	class Migration_4_7_1 : IMigration
	{
		/// <summary>
		/// Each value is a method group that takes the item's Guid, so an item is only built when
		/// the caller invokes its factory; entries are added in the order written here.
		/// </summary>
		public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
		{

			dictionary.Add("3a84aa60-1718-4540-95d7-2c645e923d20", InfoTechnDatenDokumentablage);
			dictionary.Add("37340F07-FC7E-4276-8BFE-2CCC293118F9", AddAdressStundensatzColumn);
			dictionary.Add("0E9A5A03-BEE8-4204-8602-A260FCC476D4", AddAdressSchätzungColumn);
			dictionary.Add("3BAD493A-A384-4642-A97F-2A83E286BCD6", AddMessageDatenColumn);
			dictionary.Add("4F9C15B7-A061-47F3-97F6-0F2EA8E19F10", DruckListeErweitern);
			dictionary.Add("CB689CF7-9F9E-4BB5-9B25-3242C475CE9C", DruckListeMeldungHinzufügen);
			
		}

		/// <summary>
		/// All four statements are in one script, and the foreign key comes last because it
		/// references the #Benutzer#Übergeben_von column added just before it.
		/// </summary>
		private MigrationItem DruckListeErweitern(Guid guid)
		{
			return new SQLMigrationItem(guid, "Druckliste erweitern.",
				new[] { (@"
ALTER TABLE GBDruckliste
ADD DruckHost VARCHAR(200);
ALTER TABLE GBDruckliste
ADD DruckStart DATETIME;

ALTER TABLE GBDruckliste
ADD #Benutzer#Übergeben_von int;

ALTER TABLE GBDruckliste
ADD CONSTRAINT FK_Druckliste_Benutzer FOREIGN KEY ([#Benutzer#Übergeben_von]) 
REFERENCES GBBenutzer (ID);
") }, null, null);
		}

		private MigrationItem DruckListeMeldungHinzufügen(Guid guid)
		{
			return new SQLMigrationItem(guid, "Druckliste erweitern mit Meldungsspalte.",
				new[] { (@"
ALTER TABLE GBDruckliste
ADD DruckMeldung VARCHAR(MAX);
") }, null, null);
		}

		/// <summary>
		/// The nullable #Stundensatz column is created in the first statement so the second can
		/// bind it to GBStundensatz.ID; existing addresses are left with NULL.
		/// </summary>
		private MigrationItem AddAdressStundensatzColumn(Guid guid)
		{
			return new SQLMigrationItem(guid, "Adressstundensatz-Spalte hinzufügen.",
					  new[] { (@"
						ALTER TABLE GBAdresse 
						ADD [#Stundensatz] int NULL;"),
					(@"
						ALTER TABLE GBAdresse
						ADD CONSTRAINT FK_Adresse_Stundensatz FOREIGN KEY ([#Stundensatz]) 
								REFERENCES GBStundensatz (ID);
					") }, null, null);
		}

		/// <summary>
		/// Same two-step pattern: the nullable #AdresseSchätzung column on GBAuftrag is added
		/// first, then linked to GBAdresse.ID.
		/// </summary>
		private MigrationItem AddAdressSchätzungColumn(Guid guid)
		{
			return new SQLMigrationItem(guid, "Schätzungsadresse-Spalte hinzufügen.",
					  new[] { (@"
						ALTER TABLE GBAuftrag 
						ADD [#AdresseSchätzung] int NULL;"),
					(@"
						ALTER TABLE GBAuftrag
						ADD CONSTRAINT FK_Auftrag_AdresseSchätzung FOREIGN KEY ([#AdresseSchätzung]) 
								REFERENCES GBAdresse (ID);
					") }, null, null);
		}

		/// <summary>
		/// Besides adding the nullable XML Daten column, the second statement relaxes TabelleId to
		/// allow NULL, so GBMessage rows can then be stored without a TabelleId value.
		/// </summary>
		private MigrationItem AddMessageDatenColumn(Guid guid)
		{
			return new SQLMigrationItem(guid, "Daten-Spalte zu GBMessage hinzufügen.",
					  new[] { (@"
						ALTER TABLE GBMessage 
						ADD [Daten] XML NULL;"),
					(@"
						ALTER TABLE GBMessage 
						ALTER COLUMN [TabelleId] int NULL;") }, null, null);
		}

		private MigrationItem InfoTechnDatenDokumentablage(Guid guid)
		{
			return new InfoTechnDatenDokumentablageItem(guid);
		}

		public class InfoTechnDatenDokumentablageItem : MigrationItem
		{
			public InfoTechnDatenDokumentablageItem(Guid guid) : base(guid, "Verwendung von techn. Daten-Variablen im Datenablage-Pfad")
			{
			}

			/// <summary>
			/// Acts only when the configured document storage path contains a '$'; otherwise it
			/// returns without doing anything. If the user answers no to the warning, an info text
			/// is shown and the exception propagates out of ProcessMigration. This method never
			/// changes the path itself in either case.
			/// </summary>
			protected override void ProcessMigration()
			{
				if (GEObüroMain.GBEinstellungen.DokumentAblage.Contains("$"))
				{
					var comm = CoreFactory.CreateUserCommunicator(null);

					if (!comm.Question("Dokument-Ablage", string.Join(Environment.NewLine, new[]
					{
						"Sie verwenden $-Variablen in ihrem Dokument-Ablagepfad.",
						"Ab Version 4.7.1 werden diese Variablen im Ablagepfad nicht mehr unterstützt.",
						"Die Dokumente, die sich in solchen Strukturen befinden,",
						"können nicht mehr geöffnet oder bearbeitet werden.",
						"Möchten Sie fortfahren?"
					}), false, null))
					{
						comm.Info("Dokument-Ablage", string.Join(Environment.NewLine, new[]
						{
							"Bitte installieren Sie die vorherige Version von GEObüro erneut,",
							"um Ihre Dokumente weiter öffnen und bearbeiten zu können.",
							"Stellen Sie vor dem Update sicher, dass der neue Datenablage-Pfad",
							"keine $-Variablen enthält und sich die Dokumente im angegebenen Pfad befinden."
						}));
						throw new Exception("Abbruch durch den Benutzer");
					}

				}
			}
		}
	}
}
