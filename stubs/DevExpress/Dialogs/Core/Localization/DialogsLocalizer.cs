// Stand-in for DevExpress (DevExpress.Dialogs.Core.Localization.DialogsLocalizer): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Dialogs.Core.Localization;

public class DialogsLocalizer {
    public virtual string GetLocalizedString(DialogsStringId id) => id.ToString();
}
