/*
 * Passes a document's file path, fixed at construction, and a changeable name to event handlers.
 */
using System;

namespace VELVORA.GEObüro.IO
{
    public class DokumentEventArgs : EventArgs
    {
        public string Name { get; set; }
        public string FilePath { get; private set; }

        public DokumentEventArgs(string filePath, string name)
        {
            FilePath = filePath;
            Name = name;
        }
    }
}
