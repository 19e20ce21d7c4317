/*
 * Event data that carries a single file path to the handler.
 */
using System;

namespace VELVORA.AuftragsexportSN.Model
{
    public class FileEventArgs : EventArgs
    {
        public string FilePath { get; set; }
    }
}
