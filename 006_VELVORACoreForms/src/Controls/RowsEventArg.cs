using System;
using System.Data;

namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// Rows that a grid action concerns.
    /// </summary>
    public class RowsEventArg : EventArgs
    {
        public RowsEventArg(DataRow[] rows)
        {
            Rows = rows;
        }

        public DataRow[] Rows { get; }
    }

    /// <summary>
    /// Rows about to be moved before the row at index ToRow of the grid's view; setting Cancel leaves them.
    /// </summary>
    public class RowsMovingEventArg : RowsEventArg
    {
        public RowsMovingEventArg(DataRow[] rows, int toRow) : base(rows)
        {
            ToRow = toRow;
        }

        public int ToRow { get; }

        public bool Cancel { get; set; }
    }
}
