// Stand-in for DevExpress (DevExpress.Utils.Serializing.ISupportXtraSerializer): plain Windows Forms, no look and feel of its own.
using System.IO;

namespace DevExpress.Utils.Serializing;

public interface ISupportXtraSerializer {
    void SaveLayoutToStream(Stream stream);
    void RestoreLayoutFromStream(Stream stream);
}
