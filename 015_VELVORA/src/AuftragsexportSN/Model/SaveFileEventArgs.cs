/*
 * Event data for a save request: a suggested directory and file name, the chosen path and a Cancel
 * flag.
 */
using System;

namespace VELVORA.AuftragsexportSN.Model
{
    public class SaveFileEventArgs : EventArgs
    {
        public string InitialDirectory { get; set; }
        public string InitialFileName { get; set; }
        public string FilePath { get; set; }
        public bool Cancel { get; set; }
    }
}
