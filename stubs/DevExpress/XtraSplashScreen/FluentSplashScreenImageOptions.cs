// Stand-in for DevExpress (DevExpress.XtraSplashScreen.FluentSplashScreenImageOptions): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraSplashScreen;

public class FluentSplashScreenImageOptions {
    public Image Image { get; set; }
}
