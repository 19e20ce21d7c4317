/*
 * Shell hooks: add a menu entry that runs an action when clicked, and open a control together with
 * its caption, image and controller.
 */
using System.Drawing;
using System.Windows.Forms;
using VELVORA.Core.Contracts.Controller;

namespace VELVORA.GEObüro.Contracts
{
    public interface IApplicationUIController
    {
        void AddMenuItem(string subMenuCaption, string caption, Image icon, System.Action clickAction);
        void OpenControl(string caption, Image image, Control control, IDefaultController controller);
    }
}
