// Stand-in for DevExpress: keeps the namespace DevExpress.Data.Selection, which the code imports without using a type of it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Data.Selection;

internal static class NamespaceMarker {
}
