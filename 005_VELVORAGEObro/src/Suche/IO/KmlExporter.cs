/*
 * Exports search-result rows as a zipped KML file (.kmz) with one placemark per row that has
 * coordinates, then opens the file with its associated application. It writes the KML and a marker
 * icon into a fresh temp folder. For each order type, it adds a colored style read from
 * GBAuftragsart. For each row, it looks up any coordinate or type columns the row lacks in
 * GBAuftrag by order ID. It builds an HTML table from the grid's visible columns and converts the
 * coordinates to EPSG:4326. Rows without coordinates are reported in one error message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Web;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.IO;
using VELVORA.GEObüro.KmlParser;
using VELVORA.GEObüro.KmlParser.KmlElements;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.Trafo;

namespace VELVORA.GEObüro.Suche.IO
{
	internal class KmlExporter
	{
        private readonly IDbConnector dbConnector;
        private readonly IUserCommunicator userCommunicator;

        public KmlExporter(IDbConnector dbConnector, IUserCommunicator userCommunicator)
        {
            this.dbConnector = dbConnector;
            this.userCommunicator = userCommunicator;
        }

	    /// <summary>
	    /// Does nothing but report an error when auftragIdColumn is null. Coordinates must be
	    /// double values in the "Rechtswert" and "Hochwert" columns or in GBAuftrag. The target
	    /// coordinate system name and the directory of definitions must be set in the settings, or
	    /// an ApplicationException is thrown.
	    /// </summary>
	    public void ExportKml(GridView gridView, IEnumerable<DataRow> rows, string auftragIdColumn, string path)
		{
			if(!path.EndsWith(".kmz"))
				path+=".kmz";

		    if (auftragIdColumn != null)
		    {
		        // The caption and link come from the ID column itself when its name starts with
		        // "#", and otherwise from the "Auftrag" column.
		        var titleColumn = auftragIdColumn.StartsWith("#") ? auftragIdColumn : "Auftrag";
		        string tempFolder=GEObüroMain.TempVerzeichnis+Path.GetFileName(path);
				// Deletes and recreates the temp folder, so files from an earlier export of the
				// same name don't end up in the zip.
				if(Directory.Exists(tempFolder))
					Directory.Delete(tempFolder,true);
				Directory.CreateDirectory(tempFolder);
            
				string kmlfile=Path.GetFileNameWithoutExtension(path) + ".kml";
				KmlFile kml=new KmlFile(Path.Combine(tempFolder, kmlfile));
				string today=DateTime.Now.ToShortDateString();
				var kmlDocument=new KmlDocument(ml.ml_string(4803,"GEObüro Suchergebnis"),ml.ml_string(4804,"Suchergebnis vom ")+today,true);

                createAuftragsartenStyles(tempFolder, kmlDocument);

				string targetName=GEObüroMain.GBEinstellungen.AuftragsTrafo.Name;
				if(targetName=="")
					throw new ApplicationException(ml.ml_string(2573,"Bitte definieren Sie in den GEObüro-Einstellungen (unter Auftrag) das zu verwendende Koordinatensystem"));

				string reference=GEObüroMain.GBEinstellungen.TrafoPfad;
                if (reference == "" || !Directory.Exists(reference))
					throw new ApplicationException(ml.ml_string(2574,"Bitte definieren Sie in den GEObüro-Einstellungen (unter Auftrag) das Verzeichnis, welches die Koordinatensystemdefinitionen enthält."));

                var proConv = new ProjectionConversion(reference, targetName, "epsg:4326");

                var ignoredAuftraege = new ArrayList();

                var description = new StringBuilder();

                // Stays true until the first placemark is added, so false later means there is
                // something to write.
                var kmlErstellt = true;
                var notExportedAuftraege = new ArrayList();

                foreach (var row in rows)
                {
                    var gmlRow = new Hashtable();
                    // Columns the row lacks are collected both as a comma-joined list for the
                    // SELECT and as names for reading the result. For example, a row without
                    // "Hochwert" and "Objekt" yields "SELECT Hochwert, Objekt FROM GBAuftrag WHERE
                    // ID = ?".
                    var columns = new[] { "Rechtswert", "Hochwert", "#Auftragsart", "Objekt" };
                    var missingColumns = new ArrayList();
                    var selectedColumnList = new StringBuilder();
                    foreach (var c in columns)
                    {
                        if (!row.Table.Columns.Contains(c))
                        {
                            var comma = string.Empty;
                            if (selectedColumnList.ToString().Length >= 1)
                                comma = ", ";
                            var listEntry = string.Format("{0}{1}", comma, c);
                            selectedColumnList.Append(listEntry);
                            missingColumns.Add(c);
                        }
                        else
                        {
                            gmlRow.Add(c, row[c]);
                        }
                    }

                    if (selectedColumnList.Length != 0)
                    {
                        var sql = string.Format("SELECT {0} FROM GBAuftrag WHERE ID = ?", selectedColumnList);
                        var command = dbConnector.CreateCommand(sql);
                        command.Parameters.AddWithValue("@ID", row[auftragIdColumn]);
                        using (var reader = command.ExecuteReader(CommandBehavior.SingleRow))
                        {
                            // If no order matches the ID, the missing columns are treated as
                            // having no value.
                            var found = reader.Read();
                            foreach (string c in missingColumns)
                            {
                                gmlRow.Add(c, found ? reader[c] : DBNull.Value);
                            }
                        }
                    }

                    var caption = string.Empty;
                    description.Length = 0;
                    description.Append("<![CDATA[");
                    description.Append("<hr>\n");
                    description.Append("<table>\n");
                    // Each visible grid column becomes one table row. The column's editor supplies
                    // the display text where it has one, and the value is HTML-encoded before it
                    // goes into the CDATA block.
                    foreach (GridColumn column in gridView.VisibleColumns)
                    {
                        var textValue = column.ColumnEdit?.GetDisplayText(row[column.FieldName])
                                            ?? row[column.FieldName].ToString();
                        var tableEntryValue = HttpUtility.HtmlEncode(FormatExportOutput(textValue));

                        if (column.FieldName == titleColumn)
                        {
                            caption = textValue;
                            tableEntryValue = "<a href=\"geobuero://auftrag/" + row[auftragIdColumn] + "\">" + tableEntryValue + "</a>";
                        }
                        var tableEntry = makeKmlTableEntry(column.Caption, tableEntryValue);
                        description.Append(tableEntry);
                    }
                    description.Append("</table>\n");
                    description.Append("]]>");

                    var coords = description.ToString();

                    // Only values that are actually double produce a placemark. DBNull, missing or
                    // other types send the row to the not-exported list.
                    if (gmlRow["Rechtswert"] is double && gmlRow["Hochwert"] is double)
                    {
                        var placemark = new KmlPlacemark(caption, coords, true);

                        // Links the placemark to the style created in createAuftragsartenStyles
                        // whose ID equals the row's order type.
                        placemark.AddElement(new KmlStyleUrl(gmlRow["#Auftragsart"].ToString()));


                        var k = new Koordinaten();
                        k.y = (double)gmlRow["Hochwert"];
                        k.x = (double)gmlRow["Rechtswert"];
                        // Rechtswert is passed as x and Hochwert as y. The converted values are
                        // narrowed to float for the KML point.
                        proConv.Trafo(k);
                        placemark.AddElement(new KmlPoint((float)k.x, (float)k.y));

                        kmlDocument.AddElement(placemark);

                        kmlErstellt = false;
                    }
                    else
                    {
                        // Lists at most ten captions, then adds "..." once. The count reaches 11
                        // at that point, so later rows match neither condition.
                        if (notExportedAuftraege.Count < 10)
                            notExportedAuftraege.Add(caption);

                        if (notExportedAuftraege.Count == 10)
                            notExportedAuftraege.Add("...");
                    }
                }

                if (notExportedAuftraege.Count > 0)
                {
                    var message = ml.ml_string(4805, "Folgende Aufträge konnten nicht exportiert werden, da keine Koordinaten vorhanden sind:\n");
                    foreach (var p in notExportedAuftraege)
                    {
                        message = message + p + "\n";
                    }
                    userCommunicator.Error("KML-Export", message);
                }

                if (!kmlErstellt)
                {
                    kml.AddElement(kmlDocument);

                    kml.Write();
                    path = Path.GetFullPath(path);
                    
                    // The .kmz is the zip of the temp folder holding the .kml and auftrag.png. The
                    // path is made absolute first, so both the zip and Process.Start use the same
                    // full path.
                    var zip = new Zip(path);
                    zip.AddFolder(tempFolder + Path.DirectorySeparatorChar, false);


                    try
                    {
                        Process.Start(path);
                    }
                    catch (Win32Exception)
                    {
                        // A Win32Exception here means no application could open the .kmz. The file
                        // is still saved, and the user is told where.
                        userCommunicator.Error("KML-Export", ml.ml_string(4806, "Google Earth scheint nicht installiert zu sein.\nSpeichere komprimierte KML-Datei unter '") + path + "'.");
                    }
                }
                else
                {
                    userCommunicator.Error("KML-Export", ml.ml_string(4807, "Die zu speichernden Suchergebnisse enthalten keine Koordinaten."));
                    return;
                }
            }
            else
		        userCommunicator.Error("KML-Export", ml.ml_string(4808, "Es muss eine Spalte '#Auftrag' oder '_Auftrag' geben, die die ID des Auftrags enthält, damit das Suchergebniss nach KML exportiert werden kann."));
        }

		/// <summary>
		/// This method makes a table entry for a kml
		/// </summary>
		/// <param name="name"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		private string makeKmlTableEntry(string name, object value)
		{
            // Empty values produce no table row at all, so blank columns are left out of the
            // description.
            if (value.ToString() != string.Empty)
                return string.Format("\t<tr><td><b>{0}</b></td><td>{1}</td></tr>\n", name, value);
            return string.Empty;
		}

		/// <summary>
		/// Creates the style for the icons for the auftragsarten. 
		/// The first one is always the same. The following ones depend on the color.
		/// </summary>
		/// <param name="directory"></param>
		/// <param name="doc"></param>
        private void createAuftragsartenStyles(string directory, KmlDocument doc)
		{
			//the first icon

			CreateAuftragsartenIcon(Path.Combine(directory,"auftrag.png"), Brushes.White);

			//the others

		    var dataTable = new DataTable();
            // Each order type becomes a style whose ID is the type's ID, with the shared
            // auftrag.png icon tinted by its color at scale 0.5.
            using (var oledbDataAdapter = dbConnector.CreateDataAdapter("select id, Farbe from GBAuftragsart"))
                oledbDataAdapter.Fill(dataTable);

			foreach(DataRow row in dataTable.Rows)
			{
                var style = new KmlStyle(row["ID"].ToString());
				object oleColor = row["Farbe"];
				// A Farbe value that isn't an int, such as DBNull, falls back to -1, which
				// Color.FromArgb reads as opaque white.
				if(!(oleColor is int))
					oleColor=-1;
                style.AddElement(new KmlIconStyle("auftrag.png", Color.FromArgb((int)oleColor), 0.5));
				doc.AddElement(style);
			}
		}
        /// <summary>
        /// Draws a 16×16 PNG: a transparent background, then an ellipse inset by one pixel (a 14×14
        /// rectangle at 1,1), filled with the brush and outlined in black.
        /// </summary>
        public static void CreateAuftragsartenIcon(string path, Brush color)
        {
            var icon=new Bitmap(16,16);
            using(var g=Graphics.FromImage(icon))
            {
                var size=new Rectangle(0,0,icon.Width,icon.Height);
                g.FillRectangle(Brushes.Transparent,size);
                size.Inflate(-1,-1);
                g.FillEllipse(color,size);
                g.DrawEllipse(Pens.Black,size);
            }

            icon.Save(path,ImageFormat.Png);
        }

        /// <summary>
        /// Decimals use the culture's currency format and floats the fixed-point format. Booleans
        /// become the localized yes/no strings, and dates the short date. Anything else uses
        /// ToString.
        /// </summary>
        private string FormatExportOutput(object o)
        {
            string ret;

            if (o is decimal)
                ret = ((decimal)o).ToString("c");
            else if (o is bool)
                ret = ((bool)o ? ml.ml_string(1742, "ja") : ml.ml_string(1743, "nein"));
            else if (o is float)
                ret = ((float)o).ToString("f");
            else if (o is double)
                ret = ((double)o).ToString();
            else if (o is DateTime)
                ret = ((DateTime)o).ToShortDateString();
            else
                ret = o.ToString();

            return ret;
        }
	}
}
