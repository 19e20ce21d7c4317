// Stand-in for DevExpress (DevExpress.XtraRichEdit.Internal.RichEditDocumentFormatsDependecies): the formats a document model reads and writes (RTF and plain text).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraRichEdit.Internal;

public class RichEditDocumentFormatsDependecies {
    public static RichEditDocumentFormatsDependecies CreateDocumentFormatsDependecies() => new RichEditDocumentFormatsDependecies();
}
