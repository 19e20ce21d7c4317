// Stand-in for DevExpress (DevExpress.Utils.Menu.IDXMenuSupport): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu;

public interface IDXMenuSupport {
    DXPopupMenu Menu { get; }
}
