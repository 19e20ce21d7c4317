/*
 * Tab page that carries a help name, falling back to the page's Text whenever no name has been set
 * or it was set to null.
 */
using System.Windows.Forms;
using DevExpress.XtraTab;
using VELVORA.Core;
using VELVORA.Core.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class SuchenTabPage : XtraTabPage, HelpInfo
    {
        #region interface HelpInfo
        string helpName;
        public string HelpName { get { return helpName ?? this.Text; } set { helpName = value; } }
        #endregion
    }
}
