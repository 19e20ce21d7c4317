/*
 * Holds only a nested name/value pair whose public fields start as empty strings and are set by
 * its constructor.
 */
namespace VELVORA.Core.IO
{
    public class IniFile
    {
        public IniFile()
        {
        }

        public class NameWertPaar
        {
            public string name = "";
            public string wert = "";

            public NameWertPaar(string name, string wert)
            {
                this.name = name;
                this.wert = wert;
            }
        }
    }
}
