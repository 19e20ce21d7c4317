// Stand-in for DevExpress (DevExpress.UserSkins.BonusSkins): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.UserSkins;

public class BonusSkins {
    public static void Register() { }
}
