using System;
using System.Data;

namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// A row that is about to change; setting Cancel keeps it.
    /// </summary>
    public class RowEventArg : EventArgs
    {
        public RowEventArg(DataRow row)
        {
            Row = row;
        }

        public DataRow Row { get; }

        public bool Cancel { get; set; }
    }
}
