/*
 * Saves a DataTable as a report file and defines three argument classes that carry a grid or
 * column style, a row index and a sum flag. Create loads the table into a temporary GBBasisListe
 * and opens a ReportWriter on the target file. It sets the fixed title "Report", initializes the
 * writer, lets the list write itself and closes the writer. It then disposes the list and, if
 * asked, opens the file.
 */
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.Windows.Forms.Controls;
using System;
using System.Data;
using System.Diagnostics;

namespace VELVORA.GEObüro.Reports
{
    /// <summary>
    /// Dient dazu eine Liste als HTML-Datei zu speichern.
    /// </summary>
    public class ReportList : IReportList
    {
        //---------------------------------------------
        public void Create(DataTable table, string fileName, bool open)
        //---------------------------------------------
        {
            using (GBBasisListe list = new GBBasisListe())
            {
                list.setDataSource(table);

                ReportWriter rp = new ReportWriter(fileName);
                // Set before Init, the same order ReportGenerator.InitReport uses.
                rp.Titel = "Report";
                rp.Init();
                list.WriteReport(rp);
                rp.Close();
            }

            // This runs after the using block, so the writer is closed and the list disposed
            // before Process.Start opens the file.
            if (open == true)
            {
                Process.Start(fileName);
            }
        }
    }

    public class WriteGridEventArgs : EventArgs // not sealed
	{
		public readonly Core.Forms.Components.CustomDataGridColumnStyle ColumnStyle;
		public readonly int Row;
		public readonly bool Summe;
		/// <summary>
		/// This is the only field not marked readonly, so a handler can change the value.
		/// </summary>
		public object Value;
		//--------------------------------------------------------------------------------
		public WriteGridEventArgs(Core.Forms.Components.CustomDataGridColumnStyle cs, int row, bool summe, object value)
		//--------------------------------------------------------------------------------
		{
			this.ColumnStyle = cs;
			this.Row = row;
			this.Summe = summe;
			this.Value = value;
		}
    }

	public class WriteGridRowEventArgs
	{
		public readonly Core.Forms.Controls.CustomDataGrid Grid;
		public readonly int Row;
		public readonly bool Summe;
        /// <summary>
        /// Starts false and is the only writable field, so a handler can set it.
        /// </summary>
        public bool Cancel;
        //--------------------------------------------------------------------------------
        public WriteGridRowEventArgs(Core.Forms.Controls.CustomDataGrid g, int row, bool summe)
		//--------------------------------------------------------------------------------
		{
			this.Grid = g;
			this.Row = row;
			this.Summe = summe;
		}
	}

	public class WriteGridSummeEventArgs
	{
		public readonly Core.Forms.Controls.CustomDataGrid Grid;
		//--------------------------------------------------------------------------------
		public WriteGridSummeEventArgs(Core.Forms.Controls.CustomDataGrid g)
		//--------------------------------------------------------------------------------
		{
			this.Grid = g;
		}
    }
}
