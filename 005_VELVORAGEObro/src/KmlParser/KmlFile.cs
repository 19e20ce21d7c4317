/*
 * Writes a KML document to disk: an XML declaration, the kml root with its namespace, each
 * top-level element indented by one tab with blank lines dropped, then the closing tag. Elements
 * are added with AddElement and written only when Write is called.
 */
using System.Text;

namespace VELVORA.GEObüro.KmlParser
{
    internal class KmlFile
    {
        #region Private Fields

        private string path;
        private ElementList elements;

        #endregion Private Fields

        #region Public Constructors

        public KmlFile(string path)
        {
            this.path = path;
            elements = new ElementList();
        }

        #endregion Public Constructors

        #region Public Methods

        public void Write()
        {
            StringBuilder b = new StringBuilder();
            b.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n");
            b.Append("<kml xmlns=\"http://earth.google.com/kml/2.2\">\n");
            // Each element is cast to BaseElement, so an IKmlElement that does not derive from it
            // throws InvalidCastException here.
            foreach (BaseElement element in elements)
            {
                string[] lines = element.ToString().Split('\n');
                foreach (string line in lines)
                {
                    if (line.Trim() != System.String.Empty)
                    {
                        b.Append(string.Format("\t{0}\n", line));
                    }
                }
            }
            b.Append("</kml>");

            // StreamWriter(path) creates or overwrites the file and writes UTF-8 without a byte
            // order mark, which matches the encoding declared in the first line.
            using (System.IO.StreamWriter kmlFile = new System.IO.StreamWriter(path))
            {
                kmlFile.Write(b.ToString());
            }
        }

        public void AddElement(IKmlElement element)
        {
            elements.Add(element);
        }

        #endregion Public Methods
    }
}
