/*
 * Reorganizes the Dienstreise settings in the settings XML. The five old top-level rate elements
 * are moved under a new DienstreiseBefore2022 element. TagegeldtarifId children are then added to
 * DienstreiseFrom2022 and DienstreiseBefore2022, using the IDs of the GBTagegeldtarif rows named
 * DR22 and DR21. The move must come first: reversed, the ID step would create
 * DienstreiseBefore2022 and the move would add a second element of that name.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data
{
	public class Dienstreise2022MigrationsItem : GEObüroEinstellungenMigrationsItem
	{
		private readonly string[] dienstreiseNodeNames = new[]
		{
			"Kmsatz_zugelassen",
			"Kmsatz_nzugelassen",
			"Kmsatz_Mitfahrer",
			"Kmsatz_Gepäck",
			"ReduktionsfaktorTagegeld"
		};

		public Dienstreise2022MigrationsItem(Guid guid)
			: base(guid, "Übernahme der alten Dienstreise Einstellungen.")
		{
		}

		protected override void ProcessKonfiguration(XDocument doc)
		{
			base.ProcessKonfiguration(doc);
			XElement root = GetRootElement(doc);

			CopyOldDienstreiseSettings(root);
			AddTagegeldtarifToNewDienstreiseSettings(root);
		}

		private void CopyOldDienstreiseSettings(XElement root)
		{
			// ToList fixes the matches before they are detached, so removing them does not disturb
			// the lazy Elements() query.
			var canBeCopiedItems = root.Elements()
				.Where(item => IsDienstreiseNodeItem(item))
				.ToList();

			if (canBeCopiedItems != null && canBeCopiedItems.Any())
			{
				foreach (XElement nodeElement in canBeCopiedItems)
				{
					nodeElement.Remove();
				}

				// The elements were detached above, so they become children of the new element in
				// their original order. When none are found, no DienstreiseBefore2022 is created
				// here.
				var dienstreiseSettingsBefore2022 = new XElement("DienstreiseBefore2022", canBeCopiedItems);
				root.Add(dienstreiseSettingsBefore2022);
			}
		}

		private bool IsDienstreiseNodeItem(XElement item)
		{
			// Compares only the local name, so any namespace on the element is ignored.
			return dienstreiseNodeNames
				.Where(dienstreiseNodeName => dienstreiseNodeName == item.Name.LocalName)
				.Any();
		}

		private void AddTagegeldtarifToNewDienstreiseSettings(XElement root)
		{
			var tagegeldtarifId2022 = GetTagegeldtarifId("DR22");
			AddTagegeldtarifToNewNode(root, "DienstreiseFrom2022", tagegeldtarifId2022);

			var tagegeldtarifId2021 = GetTagegeldtarifId("DR21");
			AddTagegeldtarifToNewNode(root, "DienstreiseBefore2022", tagegeldtarifId2021);
		}

		private void AddTagegeldtarifToNewNode(XElement root, string nodeName, int tagegeldtarifID)
		{
			// A negative ID means no tariff row was found, and then nothing is written.
			if (tagegeldtarifID < 0)
			{
				return;
			}

			var tagegeldtarifIdElement = new XElement("TagegeldtarifId", tagegeldtarifID);
			// Reuses the first existing element of that name, or else creates one. For example, ID
			// 7 gives
			// <DienstreiseFrom2022><TagegeldtarifId>7</TagegeldtarifId></DienstreiseFrom2022>.
			var dienstreiseSettings = root.Element(nodeName);
			if (dienstreiseSettings != null)
			{
				dienstreiseSettings.Add(tagegeldtarifIdElement);
				return;
			}

			dienstreiseSettings = new XElement(nodeName, tagegeldtarifIdElement);
			root.Add(dienstreiseSettings);
		}

		private int GetTagegeldtarifId(string name)
		{
			// Doubles single quotes so the name stays one SQL string literal; null becomes an
			// empty name.
			var escapedName = (name ?? string.Empty).Replace("'", "''");
			var sql = $@"
SELECT [ID]
FROM [dbo].[GBTagegeldtarif]
WHERE NAME='{escapedName}'
";
			// A null scalar result, such as no matching row, becomes -1.
			int tagegeldtarifID = GBDB.Instance.ExecuteScalar<int?>(sql).GetValueOrDefault(-1);
			return tagegeldtarifID;
		}
	}
}
