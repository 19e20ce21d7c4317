// Stand-in for DevExpress (DevExpress.Utils.Serializing.Helpers.DeserializeHelper): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils.Serializing.Helpers;

public class DeserializeHelper {
    public DeserializeHelper(object rootObject, bool resetProperties, SerializationContext context) { RootObject = rootObject; Context = context; }
    public object RootObject { get; }
    public SerializationContext Context { get; }
}
