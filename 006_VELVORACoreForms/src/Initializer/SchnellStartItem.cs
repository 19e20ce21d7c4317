/*
 * Copies a data row's "Item", "TableName" and "TableId" columns into typed properties; TableId can
 * still be changed afterwards.
 */
using DevExpress.XtraBars;
using System;
using System.Data;

namespace VELVORA.Core.Forms.Initializer
{
    public class SchnellStartItem
    {
        public BarButtonItem Item { get; private set; }
        public String TableName { get; private set; }
        public Int32? TableId { get; set; }

        public SchnellStartItem(DataRow drv)
        {
            Item = drv["Item"] as BarButtonItem;
            TableName = drv["TableName"].ToString();
            // A value that is not an Int32, such as DBNull, becomes null through the "as" cast.
            TableId = (drv["TableId"] as Int32?);
        }
    }
}
