// Stand-in for DevExpress (DevExpress.Skins.CommonSkins): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace DevExpress.Skins;

public class CommonSkins {
    /// <summary>The stand-in has no skins.</summary>
    public static Skin GetSkin(UserLookAndFeel lookAndFeel) => null;
}
