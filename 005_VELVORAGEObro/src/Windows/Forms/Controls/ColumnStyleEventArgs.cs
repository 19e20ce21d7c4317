/*
 * Event data for a cancellable event that carries a data column and the grid column style made for
 * it.
 */
using System.ComponentModel;
using System.Data;
using VELVORA.Core.Forms.Components;

namespace VELVORA.GEObüro.Windows.Forms.Controls {
  public class ColumnStyleEventArgs : CancelEventArgs {
    public DataColumn Column;
    public CustomDataGridColumnStyle ColumnStyle;

    public ColumnStyleEventArgs() {
    }
  }
}
