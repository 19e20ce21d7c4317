// Stand-in for DevExpress (DevExpress.Utils.Serializing.Helpers.SerializeHelper): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils.Serializing.Helpers;

public class SerializeHelper {
    public SerializeHelper(object rootObject) { RootObject = rootObject; }
    public object RootObject { get; }
    /// <summary>Whether a setting of this name is written.</summary>
    public virtual bool ShouldSerialize(string name) => true;
}
