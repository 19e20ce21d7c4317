/*
 * Writes search results to semicolon-separated CSV files, either through the grid's built-in
 * export or by hand from a GBGrid's column styles. The GBGrid path builds one header line and then
 * one line per exported row. Header names are made unique first. Cell values are formatted,
 * combo-box text is trimmed at its first tab, and each field is quoted when it holds a separator
 * or a line break.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using VELVORA.Core.Forms.Components;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Suche.IO
{
    internal class CsvExporter
    {
        /// <summary>
        /// Restores the view's PrintSelectedRowsOnly flag in the finally block, so this temporary
        /// change never outlives the export, even when ExportToCsv throws.
        /// </summary>
        public void ExportCsv(GridView gridView, IEnumerable<DataRow> rows, string path)
        {
            if (path.IndexOf(@".") < 0)
                path += ".csv";

            var bOnlySelected = gridView.OptionsPrint.PrintSelectedRowsOnly;
            try
            {
                var selectedRows = gridView.GetSelectedRows();
                // Exports only the selected rows when at least one row is selected; with no
                // selection, every row is exported.
                gridView.OptionsPrint.PrintSelectedRowsOnly = selectedRows.Length != 0;
                var exportOptionsEx = new CsvExportOptionsEx(";", Encoding.Default,
                                                              TextExportMode.Text,
                                                              true, false);

                gridView.ExportToCsv(path, exportOptionsEx);
            }
            finally
            {
                gridView.OptionsPrint.PrintSelectedRowsOnly = bOnlySelected;
            }
        }

        
        #region Export
        /// <summary>
        /// Walks the DataView behind the grid's CurrencyManager by index. Each column style
        /// supplies the display value for row i, and the same style order is used for the header
        /// and every data line.
        /// </summary>
        public void ExportCsv(string path,GBGrid g)
		{
			if(path.IndexOf(@".")<0)
				path+=".csv";

			using(System.IO.StreamWriter sw=new System.IO.StreamWriter(path,false,System.Text.Encoding.Default))
			{
				var dv=(System.Data.DataView)g.CurrencyManager.List;
				var drv=g.CurrencyManager.Current;
				var sb=new StringBuilder();

				var existingColumnNames = new List<string>();
				foreach(CustomDataGridColumnStyle ts in g.TableStyles[0].GridColumnStyles)
				{
                    var headerName = GetHeaderName(ts.HeaderText, existingColumnNames);
                    existingColumnNames.Add(headerName);
                    
                    // The header name is escaped by the same CSV rule as the data fields.
                    string s=EncodeCSVOutput(headerName);
					sb.Append(s);
					sb.Append(";");
				}
				// Drops the ';' left after the last header field.
				sb.Length--;
				sw.WriteLine(sb.ToString());

				// If any row is selected, only selected rows are written; otherwise all rows in
				// the view are written.
				bool bOnlySelected=g.ExistSelectedRows();

				for(int i=0;i<dv.Count;++i)
				{
					if(!bOnlySelected || g.IsSelected(i))
					{
						sb.Length=0;
						foreach(CustomDataGridColumnStyle ts in g.TableStyles[0].GridColumnStyles)
						{
							object o=ts.GetDisplayValue(i);
							// A null display value leaves the field empty, but its separator is
							// still appended so the columns stay aligned.
							if(o!=null)
							{
								string s=FormatExportOutput(o);

								if(ts is VELVORA.Core.Forms.Components.DataGridComboBoxColumn)
									s=CutTabs(s);
								
								s=EncodeCSVOutput(s);
								sb.Append(s);
							}
							sb.Append(";");
						}
						// Drops the trailing ';' after the last field of the row.
						sb.Length--;
						sw.WriteLine(sb.ToString());
					}
				}
			}
		}
		#endregion
		#region private Methoden
		/// <summary>
		/// Keeps the text before the first tab, so "Abc\tX" becomes "Abc". A tab at index 0 or no
		/// tab leaves the text unchanged.
		/// </summary>
		string CutTabs(string text)
		{
			int pos=text.IndexOf("\t");
			if(pos>0)
				text=text.Substring(0,pos);
			return text;
		}
		string EncodeCSVOutput(string text)
		{
            // Quotes the field when it contains ';' or any character of Environment.NewLine, and
            // doubles the inner quotes. For example, a;"b" becomes "a;""b""".
            if (text.IndexOfAny((";" + Environment.NewLine).ToCharArray()) != -1)
                text = "\"" + text.Replace("\"", "\"\"") + "\"";

            return text;
		}
		string FormatExportOutput(object o)
		{
			string ret=string.Empty;

			if(o is decimal)
				ret=((decimal)o).ToString("c");
			else if(o is bool)
				ret=((bool)o?ml.ml_string(4809,"j"):ml.ml_string(4810,"n"));
			else if(o is float)
				ret=((float)o).ToString("f");
			else if(o is double)
				ret=((double)o).ToString();
			else if(o is DateTime)
				ret=((DateTime)o).ToShortDateString();
			else
				ret=o.ToString();

			return ret;
		}

        /// <summary>
        /// Appends a growing counter until the name is not yet used. For three "Name" headers, the
        /// result is "Name", "Name1" and "Name2".
        /// </summary>
        private string GetHeaderName(string name, List<string> list)
	    {
	        int anzVorkommen = 0;
	        string headerName = name;
	        while (list.Contains(headerName))
	        {
	            anzVorkommen++;
	            headerName = name + anzVorkommen.ToString();
	        }

	        return headerName;
	    }
        #endregion
    }
}
