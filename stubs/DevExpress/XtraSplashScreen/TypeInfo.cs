// Stand-in for DevExpress (DevExpress.XtraSplashScreen.TypeInfo): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraSplashScreen;

public class TypeInfo {
    public TypeInfo(string typeName) { TypeName = typeName; }
    public string TypeName { get; }
}
