// Stand-in for DevExpress (DevExpress.Utils.Serializing.ISupportXtraSerializer): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils.Serializing;

public interface ISupportXtraSerializer {
    void SaveLayoutToStream(Stream stream);
    void RestoreLayoutFromStream(Stream stream);
}
