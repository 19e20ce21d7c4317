/*
 * Reads and writes the Windows clipboard.
 */
using System;
using System.Windows.Forms;
using VELVORA.Core.Contracts;

namespace VELVORA.Core.Forms
{
    /// <summary>
    /// The Windows clipboard.
    /// </summary>
    public class ClipboardAccess : IClipboard
    {
        public event Action<object> PrepareDataObject;

        public object GetData() => Clipboard.GetDataObject();

        public object GetData(string format) => Clipboard.GetData(format);

        public void SetDataObject(object data, bool persistent)
        {
            // Subscribers get the data object first, so formats they add are stored with it.
            PrepareDataObject?.Invoke(data);
            Clipboard.SetDataObject(data, persistent);
        }
    }
}
