using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;

namespace VELVORA.Core.Forms.Components
{
    /// <summary>
    /// Public fields let a handler read or change the brushes and value used to paint one cell.
    /// </summary>
    public class DataGridBeforePaintEventArgs : DataGridColumnStyleEventArgs
    {
        public Brush BackBrush;
        public Brush ForeBrush;
        public object Value;

        public DataGridBeforePaintEventArgs()
        {
        }
    }

    /// <summary>
    /// Provides data to the BeforeEdit event. BeforeEdit occurs before updating a data-bound value. 
    /// </summary>
    public class DataGridBeforeEditEventArgs : DataGridEditEventArgs
    {
        public DataGridBeforeEditEventArgs()
        {
        }
    }
    /// <summary>
    /// Edit event data that also carries a CellObject for the commit step.
    /// </summary>
    public class DataGridCommitingEventArgs : DataGridEditEventArgs
    {
        public object CellObject;

        public DataGridCommitingEventArgs()
        {
        }
    }
    /// <summary>
    /// Provides data for every event in DataGrid cells. 
    /// </summary>
    public class DataGridEditEventArgs : DataGridColumnStyleEventArgs
    {
        /// <summary>
        /// Gets or sets a value indicating whether the event should be canceled. 
        /// </summary>
        public bool Cancel;

        public DataGridEditEventArgs()
        {
        }
    }
    /// <summary>
    /// Base for all the grid event data in this file. Row is the row object the event refers to.
    /// </summary>
    public class DataGridColumnStyleEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the currently row
        /// </summary>
        public object Row;

        public DataGridColumnStyleEventArgs()
        {
        }
    }
}
