/*
 * Defines the container KML elements, which write an opening tag, their children and a closing
 * tag. ChildrenToString splits each child's text into lines, drops blank lines and prefixes a tab,
 * so each level of nesting adds one more tab. The subclass constructors add their usual children
 * in a fixed order (name, description, then visibility, open or styleUrl), and that order is the
 * one written out. KmlStyle also writes an id attribute. The KmlIconStyle constructors chain to
 * one another, so Icon is always added first, then the colour, then the scale.
 */
namespace VELVORA.GEObüro.KmlParser.KmlElements
{
    internal abstract class KmlParentElement : BaseElement, IKmlElement
    {
        #region Protected Fields

        /// <summary>
        /// Created in the constructor and never reassigned, so it is not null when children are
        /// added or written.
        /// </summary>
        protected ElementList childElements;

        #endregion Protected Fields

        #region Public Properties

        public ElementList ChildElements
        {
            get
            {
                return childElements;
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// KmlFolder("A") gives "&lt;Folder&gt;\n\t&lt;name&gt;A&lt;/name&gt;\n&lt;/Folder&gt;\n".
        /// </summary>
        public override string ToString()
        {
            return string.Format("<{0}>\n{1}</{0}>\n", this.ident, ChildrenToString());
        }

        /// <summary>
        /// The empty piece left after each trailing "\n" is skipped with the other blank lines.
        /// Because already-indented child lines get another tab, a name inside a Placemark inside a
        /// Folder ends up two tabs deep before KmlFile adds its own tab.
        /// </summary>
        protected string ChildrenToString()
        {
            string content = string.Empty;
            foreach (object o in childElements)
            {
                string[] lines = o.ToString().Split('\n');
                foreach (string line in lines)
                {
                    if (line.Trim() != string.Empty)
                    {
                        content += string.Format("\t{0}\n", line);
                    }
                }
            }
            return content;
        }

        /// <summary>
        /// Duplicates are not checked; a null child would make ChildrenToString throw when it calls
        /// ToString on it.
        /// </summary>
        public void AddElement(IKmlElement element)
        {
            childElements.Add(element);
        }

        #endregion Public Methods

        #region Public Constructors

        public KmlParentElement(string ident) : base(ident)
        {
            childElements = new ElementList();
        }

        #endregion Public Constructors
    }

    internal class KmlPlacemark : KmlParentElement
    {
        #region Public Constructors

        public KmlPlacemark() : base("Placemark")
        {
        }

        public KmlPlacemark(string name) : base("Placemark")
        {
            AddElement(new KmlName(name));
        }

        public KmlPlacemark(string name, string description) : base("Placemark")
        {
            AddElement(new KmlName(name));
            AddElement(new KmlDescription(description));
        }

        /// <summary>
        /// The bool is written as "1" or "0", the form KML uses for visibility.
        /// </summary>
        public KmlPlacemark(string name, string description, bool visibility) : base("Placemark")
        {
            AddElement(new KmlName(name));
            AddElement(new KmlDescription(description));
            AddElement(new KmlVisibility(visibility ? "1" : "0"));
        }

        public KmlPlacemark(string name, string description, bool visibility, string styleUrl) : base("Placemark")
        {
            AddElement(new KmlName(name));
            AddElement(new KmlDescription(description));
            AddElement(new KmlVisibility(visibility ? "1" : "0"));
            AddElement(new KmlStyleUrl(styleUrl));
        }

        #endregion Public Constructors
    }

    internal class KmlFolder : KmlParentElement
    {
        #region Public Constructors

        public KmlFolder() : base("Folder")
        {
        }

        public KmlFolder(string name) : base("Folder")
        {
            AddElement(new KmlName(name));
        }

        public KmlFolder(string name, string description) : base("Folder")
        {
            AddElement(new KmlName(name));
            AddElement(new KmlDescription(description));
        }

        #endregion Public Constructors
    }

    internal class KmlDocument : KmlParentElement
    {
        #region Public Constructors

        public KmlDocument() : base("Document")
        {
        }

        public KmlDocument(string name) : base("Document")
        {
            AddElement(new KmlName(name));
        }

        public KmlDocument(string name, string description) : base("Document")
        {
            AddElement(new KmlName(name));
            AddElement(new KmlDescription(description));
        }

        public KmlDocument(string name, string description, bool open) : base("Document")
        {
            AddElement(new KmlName(name));
            AddElement(new KmlDescription(description));
            AddElement(new KmlOpen(open ? "1" : "0"));
        }

        #endregion Public Constructors
    }

    internal class KmlStyle : KmlParentElement
    {
        #region Private Fields

        private string id;

        #endregion Private Fields

        #region Public Methods

        /// <summary>
        /// Placeholder {2} takes the id and {1} the children; KmlStyle("s1") opens with "&lt;Style
        /// id=\"s1\"&gt;", which a styleUrl of "#s1" refers to.
        /// </summary>
        public override string ToString()
        {
            return string.Format("<{0} id=\"{2}\">\n{1}</{0}>\n", this.ident, ChildrenToString(), this.id);
        }

        #endregion Public Methods

        #region Public Constructors

        public KmlStyle(string id) : base("Style")
        {
            this.id = id;
        }

        #endregion Public Constructors
    }

    internal class KmlIcon : KmlParentElement
    {
        #region Public Constructors

        public KmlIcon() : base("Icon")
        {
        }

        public KmlIcon(string href) : base("Icon")
        {
            AddElement(new KmlHref(href));
        }

        #endregion Public Constructors
    }

    internal class KmlPoint : KmlParentElement
    {
        #region Public Constructors

        public KmlPoint() : base("Point")
        {
        }

        /// <summary>
        /// The coordinates child carries altitude 0 unless the three-argument constructor is used.
        /// </summary>
        public KmlPoint(float lon, float lat) : base("Point")
        {
            AddElement(new KmlCoordinates(lon, lat));
        }

        public KmlPoint(float lon, float lat, int alt) : base("Point")
        {
            AddElement(new KmlCoordinates(lon, lat, alt));
        }

        #endregion Public Constructors
    }

    internal class KmlIconStyle : KmlParentElement
    {
        #region Public Constructors

        public KmlIconStyle() : base("IconStyle")
        {
        }

        /// <summary>
        /// Chaining to this() first creates the empty IconStyle; each longer overload chains to the
        /// shorter one, so the children follow the order Icon, colour, scale.
        /// </summary>
        public KmlIconStyle(string iconHref) : this()
        {
            AddElement(new KmlIcon(iconHref));
        }

        public KmlIconStyle(string iconHref, System.Drawing.Color color) : this(iconHref)
        {
            AddElement(new KmlColor(color));
        }

        public KmlIconStyle(string iconHref, System.Drawing.Color color, double scale) : this(iconHref, color)
        {
            AddElement(new KmlScale(scale));
        }

        #endregion Public Constructors
    }
}
