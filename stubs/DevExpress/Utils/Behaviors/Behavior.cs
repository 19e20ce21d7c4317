// Stand-in for DevExpress (DevExpress.Utils.Behaviors.Behavior): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils.Behaviors;

public abstract class Behavior {
    protected internal abstract void Attach(object target);
}
