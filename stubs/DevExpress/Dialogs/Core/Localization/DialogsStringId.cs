// Stand-in for DevExpress (DevExpress.Dialogs.Core.Localization.DialogsStringId): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Dialogs.Core.Localization;

public enum DialogsStringId {
    NewFolder,
    BrowseFolderButtonOK,
    BrowseFolderButtonCancel
}
