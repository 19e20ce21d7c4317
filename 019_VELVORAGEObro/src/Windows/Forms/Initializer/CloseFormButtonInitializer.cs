/*
 * Makes each button passed in close the given form when clicked; if no buttons are passed, nothing
 * is attached.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
    internal class CloseFormButtonInitializer
    {
        public CloseFormButtonInitializer(Form form, params SimpleButton[] buttons)
        {
            foreach (var button in buttons)
            {
                button.Click += (sender, e) => form.Close();
            }
        }
    }
}
