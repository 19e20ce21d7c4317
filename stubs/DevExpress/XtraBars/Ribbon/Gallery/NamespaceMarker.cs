// Stand-in for DevExpress: keeps the namespace DevExpress.XtraBars.Ribbon.Gallery, which the code imports without using a type of it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon.Gallery;

internal static class NamespaceMarker {
}
