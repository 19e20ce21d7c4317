/*
 * Menu item labeled with an object's ToString text, keeping the object itself so GetUserObject can
 * return it.
 */
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Components
{
    public class UserObjectMenuItem : BaseMenuItem
    {
        private object userObject;

        public UserObjectMenuItem(object userObject)
            : base(userObject.ToString())
        {
            this.userObject = userObject;
        }

        public object GetUserObject()
        {
            return this.userObject;
        }
    }
}
