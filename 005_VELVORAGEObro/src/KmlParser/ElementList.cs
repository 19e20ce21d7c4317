/*
 * Keeps IKmlElement objects in insertion order in a non-generic ArrayList; enumerating yields them
 * in that order, which is the order in which they are written out.
 */
using System.Collections;

namespace VELVORA.GEObüro.KmlParser
{
    internal class ElementList : IEnumerable
    {
        #region Private Fields

        private ArrayList elements;

        #endregion Private Fields

        #region Public Constructors

        public ElementList()
        {
            elements = new ArrayList();
        }

        #endregion Public Constructors

        #region Public Methods

        public void Add(IKmlElement element)
        {
            elements.Add(element);
        }

        /// <summary>
        /// ArrayList.Contains compares with Equals, which is reference identity unless an element
        /// overrides it. Add does not check this, so duplicates are allowed.
        /// </summary>
        public bool Contains(IKmlElement element)
        {
            return elements.Contains(element);
        }

        public IEnumerator GetEnumerator()
        {
            foreach (object o in elements)
            {
                yield return o;
            }
        }

        #endregion Public Methods
    }
}
