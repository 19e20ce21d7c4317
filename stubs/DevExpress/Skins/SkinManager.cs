// Stand-in for DevExpress (DevExpress.Skins.SkinManager): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Skins;

public class SkinManager {
    public static void DisableFormSkins() { }
    public static void DisableMdiFormSkins() { }
}
