// Stand-in for DevExpress (DevExpress.LookAndFeel.UserLookAndFeel): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.LookAndFeel;

public class UserLookAndFeel {
    public static UserLookAndFeel Default { get; } = new UserLookAndFeel();
    public LookAndFeelStyle Style { get; set; }
    public string SkinName { get; private set; }
    public void SetSkinStyle(string skinName) => SkinName = skinName;
}
