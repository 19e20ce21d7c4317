/*
 * Abstract base for KML elements; it stores the tag name that the derived ToString overrides
 * write, and Ident exposes it read-only.
 */
namespace VELVORA.GEObüro.KmlParser
{
    internal abstract class BaseElement : IKmlElement
    {
        #region Protected Fields

        protected string ident;

        #endregion Protected Fields

        #region Public Properties

        public string Ident => ident;

        #endregion Public Properties

        #region Public Constructors

        public BaseElement(string ident)
        {
            this.ident = ident;
        }

        #endregion Public Constructors
    }
}
