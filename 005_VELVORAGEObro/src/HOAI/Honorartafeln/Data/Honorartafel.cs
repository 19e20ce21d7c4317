/*
 * Presents one GBHonorartafel data row as a fee table whose grid lives in a DataSet stored as XML
 * in the row's Daten column. The constructor parses that XML, or creates a fresh grid through the
 * manager when there is none, then hooks the grid's change events so every edit rewrites Daten
 * with the current XML. The Table setter swaps in a new grid and moves that hook onto it.
 */
using System;
using System.Data;
using System.IO;
using VELVORA.GEObüro.HOAI.Enums;

namespace VELVORA.GEObüro.HOAI.Honorartafeln.Data
{
	public class Honorartafel : IHonorartafel
	{
		private readonly DataRow content;
		private DataSet honorartafelDataSet;

		public string Name
		{
			get { return (string)content["Name"]; }
			set { content["Name"] = value; }
		}
		public DataTable Table
		{
			get { return honorartafelDataSet.Tables[0]; }
			set
			{
				RemoveXmlDatenBinding();
				honorartafelDataSet.Tables.RemoveAt(0);
				honorartafelDataSet.Tables.Add(value);
				UpdateXmlDaten();
				CreateXmlDatenBinding();
			}
		}
		public int ArtikelstammId
		{
			get { return (int)content["#Artikelstamm"]; }
			set { content["#Artikelstamm"] = value; }
		}
		public bool Benutzerdefiniert
		{
			get { return (bool)content["Benutzerdefiniert"]; }
			set { content["Benutzerdefiniert"] = value; }
		}
		public int AnzahlHonorarzonen
		{
			// Column 0 is Kriterium and each zone spans two adjacent begin columns, so the four
			// columns of a new grid give two zones.
			get { return Table.Columns.Count - 2; }
		}

		public HonorartafelCalculator Calculator { get; private set; }

		public Honorartafel(DataRow row, IHonorartafelManager manager)
		{
			content = row;
			LoadDataSet();
			// The calculator reads Table only when asked, so it can be created before the grid is
			// loaded or added.
			Calculator = new HonorartafelCalculator(this);

			if (!ExistsHonorartafelTable())
			{
				honorartafelDataSet.Tables.Add(manager.CreateNewHonorartafel());
				UpdateXmlDaten();
			}
			CreateXmlDatenBinding();
		}

		private bool ExistsHonorartafelTable()
		{
			return honorartafelDataSet.Tables.Count > 0;
		}
		private void LoadDataSet()
		{
			if (content["Daten"] != null && content["Daten"] != DBNull.Value)
				InitializeHonorarXml();
			else
				honorartafelDataSet = new DataSet();
		}

		private void CreateXmlDatenBinding()
		{
			// Unsubscribing first keeps the handler from being attached twice when the binding is
			// recreated.
			RemoveXmlDatenBinding();
			Table.ColumnChanged += UpdateXmlDaten_OnEvent;
			Table.RowChanged += UpdateXmlDaten_OnEvent;
			Table.RowDeleted += UpdateXmlDaten_OnEvent;
			Table.TableCleared += UpdateXmlDaten_OnEvent;
			Table.TableNewRow += UpdateXmlDaten_OnEvent;
			Table.Columns.CollectionChanged += UpdateXmlDaten_OnEvent;
		}
		private void RemoveXmlDatenBinding()
		{
			Table.ColumnChanged -= UpdateXmlDaten_OnEvent;
			Table.RowChanged -= UpdateXmlDaten_OnEvent;
			Table.RowDeleted -= UpdateXmlDaten_OnEvent;
			Table.TableCleared -= UpdateXmlDaten_OnEvent;
			Table.TableNewRow -= UpdateXmlDaten_OnEvent;
			Table.Columns.CollectionChanged -= UpdateXmlDaten_OnEvent;
		}
		private void UpdateXmlDaten_OnEvent(object sender, EventArgs e)
		{
			UpdateXmlDaten();
		}
		public void UpdateXmlDaten()
		{
			using (StringWriter writer = new StringWriter())
			{
				// The schema is written with the data, so reading it back restores column names
				// and decimal types; the row written to belongs to another table, so this does not
				// raise the grid's events again.
				Table.WriteXml(writer, XmlWriteMode.WriteSchema, true);
				Row["Daten"] = writer.ToString();
			}
		}
		private void InitializeHonorarXml()
		{
			string xmlContent = (string)content["Daten"];
			honorartafelDataSet = new DataSet();
			if (xmlContent != null)
				using (StringReader stringReader = new StringReader(xmlContent))
				{
					honorartafelDataSet.ReadXml(stringReader);
				}
		}
		public void Delete()
		{
			content.Delete();
		}

		public DataRow Row { get { return content; } }
	}
}
