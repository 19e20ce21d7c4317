/*
 * Holds SFibu.Anrede items in an ExtendedPropertyCollection stored under the name "Anreden". The
 * indexer casts each stored entry back to Anrede, and ToString shows a label with the item count.
 * The attribute replaces any converter inherited from the base type with the plain TypeConverter.
 */
using VELVORA.GEObüro.Collections;
using VELVORA.GEObüro.BL;
using System.ComponentModel;

namespace VELVORA.GEObüro.IO
{
    [TypeConverter(typeof(System.ComponentModel.TypeConverter))]
    public class AnredeCollection : ExtendedPropertyCollection
    {
        #region Public Constructors

        public AnredeCollection() : base("Anreden")
        {
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// The cast throws InvalidCastException if the list holds anything other than an Anrede.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SFibu.Anrede this[int index]
        {
            get { return (SFibu.Anrede)List[index]; }
        }

        #endregion Public Properties

        #region Public Methods

        public override string ToString()
        {
            // The count is appended to the label text, so three entries end in "3".
            return ML.ml.ml_string(4452, "Definierte Anreden: ") + Count.ToString();
        }

        #endregion Public Methods
    }
}
