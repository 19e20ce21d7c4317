// Stand-in for DevExpress (DevExpress.Utils.Serializing.Helpers.OptionsColumnSerializerContext): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils.Serializing.Helpers;

public class OptionsColumnSerializerContext : SerializationContext {
    readonly Func<string, bool> shouldSerialize;
    public OptionsColumnSerializerContext(Func<string, bool> shouldSerialize) { this.shouldSerialize = shouldSerialize; }
    public override bool ShouldSerialize(string name) => shouldSerialize(name);
}
