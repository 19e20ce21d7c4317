/*
 * Re-reads the first data binding of each given control before the popup opens, so the popup shows
 * the current values of the bound data. Every control passed in needs at least one binding,
 * because index 0 is read unconditionally.
 */
using DevExpress.XtraEditors;
using System.ComponentModel;
using System.Windows.Forms;

namespace VELVORA.GEObüro.ManagementCockpit.Initializer
{
    class DataBindReadingInitializer
    {
        private readonly Control[] controls;
        public DataBindReadingInitializer(PopupContainerEdit popupContainerEdit, params Control[] controls)
        {
            this.controls = controls;
            popupContainerEdit.QueryPopUp += popupContainerEdit_QueryPopUp;
        }
        void popupContainerEdit_QueryPopUp(object sender, CancelEventArgs e)
        {
            foreach (var c in controls)
            {
                c.DataBindings[0].ReadValue();
            }            
        }
    }
}
