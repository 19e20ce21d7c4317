/*
 * Combobox whose first item is DBNull, followed by any address names from the main form's TAPI
 * manager. At design time it stays empty.
 */
using System;
using System.Windows.Forms;
using VELVORA.Core.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms.Controls {
  public class TapiAddressComboBox : BaseComboBox {

    public TapiAddressComboBox() {
      if (System.Windows.Forms.Designer.DesignMode)
        return;
      Items.Add(System.DBNull.Value);
      if (GEObüroMain.gbform.tapiManager != null) {
        string[] names = GEObüroMain.gbform.tapiManager.GetAdressNames();
        Items.AddRange(names);
      }
    }
  }
}
