/*
 * Defines the leaf KML elements, each of which writes a single line of the form
 * "<tag>value</tag>\n". Each subclass only fixes the tag name and passes its value through the
 * constructor. KmlSnippet adds an optional maxLines attribute, and KmlCoordinates, KmlColor and
 * KmlScale format numbers or colours into the text KML expects. The trailing newline lets
 * KmlParentElement and KmlFile split the output into lines and indent each one.
 */
namespace VELVORA.GEObüro.KmlParser.KmlElements
{
    internal abstract class KmlChildElement : BaseElement
    {
        #region Protected Fields

        /// <summary>
        /// May be null until ToString runs, because the single-argument constructor never sets it.
        /// </summary>
        protected string value;

        #endregion Protected Fields

        #region Public Properties

        public string Value
        {
            get
            {
                return value;
            }
            set
            {
                this.value = value;
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// A null value is replaced by an empty string and kept, so Value returns "" afterwards.
        /// For example, "A &amp; B" is written as "&lt;name&gt;A &amp;amp; B&lt;/name&gt;\n".
        /// </summary>
        public override string ToString()
        {
            if (this.value == null)
            {
                this.value = string.Empty;
            }
            // Value is XML-escaped, so text containing < or & still produces valid markup. A CDATA
            // section, as KmlExporter passes the description, is written as it is.
            string text = this.value.StartsWith("<![CDATA[") ? this.value : System.Security.SecurityElement.Escape(this.value);
            return string.Format("<{0}>{1}</{0}>\n", this.ident, text);
        }

        #endregion Public Methods

        #region Public Constructors

        public KmlChildElement(string ident, string value) : base(ident)
        {
            this.value = value;
        }

        /// <summary>
        /// Leaves value null; KmlCoordinates uses this constructor and builds its text in its own
        /// ToString.
        /// </summary>
        public KmlChildElement(string ident) : base(ident)
        {
        }

        #endregion Public Constructors
    }

    internal class KmlName : KmlChildElement
    {
        #region Public Constructors

        public KmlName(string value) : base("name", value)
        {
        }

        #endregion Public Constructors
    }

    internal class KmlDescription : KmlChildElement
    {
        #region Public Constructors

        public KmlDescription(string value) : base("description", value)
        {
        }

        #endregion Public Constructors
    }

    internal class KmlHref : KmlChildElement
    {
        #region Public Constructors

        public KmlHref(string value) : base("href", value)
        {
        }

        #endregion Public Constructors
    }

    /// <summary>
    /// Takes "1" or "0"; KmlDocument converts its bool to one of these.
    /// </summary>
    internal class KmlOpen : KmlChildElement
    {
        #region Public Constructors

        public KmlOpen(string value) : base("open", value)
        {
        }

        #endregion Public Constructors
    }

    internal class KmlStyleUrl : KmlChildElement
    {
        #region Public Constructors

        public KmlStyleUrl(string value) : base("styleUrl", value)
        {
        }

        #endregion Public Constructors
    }

    internal class KmlVisibility : KmlChildElement
    {
        #region Public Constructors

        public KmlVisibility(string value) : base("visibility", value)
        {
        }

        #endregion Public Constructors
    }

    internal class KmlSnippet : KmlChildElement
    {
        #region Public Methods

        /// <summary>
        /// The value is written as it stands, and maxLines is empty unless the second constructor
        /// ran; KmlSnippet("x", 2) gives "&lt;Snippet maxLines=\"2\"&gt;x&lt;/Snippet&gt;\n".
        /// </summary>
        public override string ToString()
        {
            if (this.value == null)
            {
                this.value = string.Empty;
            }
            return string.Format("<{0}{1}>{2}</{0}>\n", this.ident, this.maxLines, this.value);
        }

        #endregion Public Methods

        #region Private Fields

        private string maxLines = string.Empty;

        #endregion Private Fields

        #region Public Constructors

        public KmlSnippet(string value) : base("Snippet", value)
        {
        }

        public KmlSnippet(string value, int maxLines) : base("Snippet", value)
        {
            // The leading space separates the attribute from the tag name in the output.
            this.maxLines = string.Format(" maxLines=\"{0}\"", maxLines);
        }

        #endregion Public Constructors
    }

    internal class KmlCoordinates : KmlChildElement
    {
        #region Private Fields

        private float lon;
        private float lat;
        private int alt;

        #endregion Private Fields

        #region Public Methods

        /// <summary>
        /// F6 gives six decimal places, and the invariant culture keeps the decimal point a '.', so
        /// it cannot clash with the comma separators. Longitude 8.5 and latitude 49.25 give
        /// "&lt;coordinates&gt;8.500000,49.250000,0&lt;/coordinates&gt;". No trailing newline is
        /// needed, because the parent adds one to each line.
        /// </summary>
        public override string ToString()
        {
            string lonValue = lon.ToString("F6", System.Globalization.CultureInfo.InvariantCulture);
            string latValue = lat.ToString("F6", System.Globalization.CultureInfo.InvariantCulture);
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "<{0}>{1},{2},{3}</{0}>", ident, lonValue, latValue, alt);
        }

        #endregion Public Methods

        #region Public Constructors

        public KmlCoordinates(float longitude, float latitude) : base("coordinates")
        {
            lon = longitude;
            lat = latitude;
            alt = 0;
        }

        public KmlCoordinates(float longitude, float latitude, int altitude) : base("coordinates")
        {
            lon = longitude;
            lat = latitude;
            alt = altitude;
        }

        #endregion Public Constructors
    }

    internal class KmlColor : KmlChildElement
    {
        #region Public Constructors

        /// <summary>
        /// KML orders the colour bytes as alpha, blue, green, red in lower-case hex, so opaque red
        /// (A=255, R=255, G=0, B=0) becomes "ff0000ff".
        /// </summary>
        public KmlColor(System.Drawing.Color color) : base("color", color.A.ToString("x2") + color.B.ToString("x2") + color.G.ToString("x2") + color.R.ToString("x2"))
        {
        }

        #endregion Public Constructors
    }

    internal class KmlScale : KmlChildElement
    {
        #region Public Constructors

        /// <summary>
        /// The invariant format writes 1.5 as "1.5" on any machine, never "1,5".
        /// </summary>
        public KmlScale(double scale) : base("scale", scale.ToString(System.Globalization.NumberFormatInfo.InvariantInfo))
        {
        }

        #endregion Public Constructors
    }
}
