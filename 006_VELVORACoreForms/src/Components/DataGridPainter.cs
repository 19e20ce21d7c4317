#region Using Directives

using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel.Design;

using VELVORA.Core.Collections;
using System.Drawing;

#endregion

namespace VELVORA.Core.Forms.Components
{
    #region CustomDataGridColumnStyle Event wrappers

    #region DataGridBeforePaintEventArgs

#if DATAGRIDPAINTER_EVENTARGS_COPY // the copy in Documentation.cs is built
    public class DataGridBeforePaintEventArgs : EventArgs
    {
        /// <summary>
        /// Fields are public and mutable, so handlers can change what is painted, e.g. LineColor.
        /// </summary>
        public Graphics Graphics;
        public Rectangle Bounds;

        public CurrencyManager Source;
        public int RowNum;

        public Color LineColor;
        /// <summary>
        /// Null whenever the bound list is anything other than a DataTable. Throws if Source is
        /// null.
        /// </summary>
        public DataTable DataTable => Source.List as DataTable;

        /// <summary>
        /// RowNum indexes into Source, the currency manager of the grid being painted.
        /// </summary>
        public DataGridBeforePaintEventArgs(Graphics graphics, Rectangle bounds, CurrencyManager source, int rowNum, Color lineColor)
        {
            Graphics = graphics;
            Bounds = bounds;
            Source = source;
            RowNum = rowNum;
            LineColor = lineColor;
        }
    }
#endif

    public delegate void DataGridBeforePaintEventHandler(CustomDataGridColumnStyle sender, DataGridBeforePaintEventArgs e);

    #endregion

    #region DataGridCommitingEventArgs

#if DATAGRIDPAINTER_EVENTARGS_COPY // the copy in Documentation.cs is built
    public class DataGridCommitingEventArgs : EventArgs
    {
        /// <summary>
        /// The entity whose value is committed, together with the editing control that holds the
        /// new value.
        /// </summary>
        public IDataEntityConstantsProvider DataEntity;
        public Control Editing;
        /// <summary>
        /// Position of the edited property in the source's property descriptors.
        /// </summary>
        public int PropertyDecriptorIndex;
        public int RowNum;

        /// <summary>
        /// Null whenever the bound list is not a DataTable.
        /// </summary>
        public DataTable DataTable => Source.List as DataTable;
        public CurrencyManager Source;

        public DataGridCommitingEventArgs(Control editing, CurrencyManager source, IDataEntityConstantsProvider dataEntity, int rowNum, int propertyDecriptorIndex)
        {
            Editing = editing;
            Source = source;
            DataEntity = dataEntity;
            RowNum = rowNum;
            PropertyDecriptorIndex = propertyDecriptorIndex;
        }
    }
#endif

    public delegate void DataGridCommitingEventHandler(CustomDataGridColumnStyle sender, DataGridCommitingEventArgs e);

    #endregion

    #region DataGridBeforeEditEventArgs

#if DATAGRIDPAINTER_EVENTARGS_COPY // the copy in Documentation.cs is built
    /// <summary>
    /// Handlers set ReadOnly to stop the column from entering edit mode for this cell.
    /// </summary>
    public class DataGridBeforeEditEventArgs : EventArgs
    {
        public Control Control;

        private IReadOnlyMarker dataEntity;
        private int propertyDecriptorIndex;

        public bool ReadOnly { get; set; }

        public DataTable DataTable
        {
            // Null whenever the bound list is not a DataTable.
            get { return Source.List as DataTable; }
        }

        public CurrencyManager Source;

        public DataGridBeforeEditEventArgs(Control control, CurrencyManager source, IReadOnlyMarker dataEntity, int propertyDecriptorIndex)
        {
            Control = control;
            Source = source;
            this.dataEntity = dataEntity;
            this.propertyDecriptorIndex = propertyDecriptorIndex;
        }
    }
#endif

    public delegate void DataGridBeforeEditEventHandler(CustomDataGridColumnStyle sender, DataGridBeforeEditEventArgs e);

    #endregion

    #region DataGridAfterCommitEventArgs

    /// <summary>
    /// Raised after a value has been committed to the source, once DataGridCommitingEventHandler
    /// has run.
    /// </summary>
    public delegate void DataGridAfterCommitEventHandler(CustomDataGridColumnStyle sender, DataGridColumnStyleEventArgs e);

    #endregion

    #endregion
}
