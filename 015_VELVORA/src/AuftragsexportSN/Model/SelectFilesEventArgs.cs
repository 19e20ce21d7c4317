/*
 * Data for a file selection: a start directory, a Cancel flag, and a list that can be filled but
 * not replaced.
 */
using System.Collections.Generic;

namespace VELVORA.AuftragsexportSN.Model
{
    public class SelectFilesEventArgs
    {
        public string InitialDirectory { get; set; }
        public List<string> FilePaths { get; } = new List<string>();
        public bool Cancel { get; set; }
    }
}
