/*
 * Typed collection of Geschäftsbuch process types, with a localized title passed to the base
 * class. The indexer casts each stored item to its type.
 */
using System.ComponentModel;
using VELVORA.GEObüro.Collections;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro
{
    [TypeConverter(typeof(TypeConverter))]
    public class VorgangsartCollection : ExtendedPropertyCollection
    {
        public VorgangsartCollection() : base(ml.ml_string(8789, "Vorgangsart Geschäftsbuch"))
        {
        }

        public VorgangsartGeschäftsbuch this[int index]
        {
            get
            {
                return (VorgangsartGeschäftsbuch)List[index];
            }
        }

        /// <summary>
        /// Joins the entries' own texts with ", ", for example "AB:Datum, RE:Ende"; an empty
        /// collection gives "".
        /// </summary>
        public override string ToString()
        {
            string text = string.Empty;
            foreach (VorgangsartGeschäftsbuch vorgangsart in List)
            {
                if (text.Length > 0)
                {
                    text += ", ";
                }
                text += vorgangsart.ToString();
            }
            return text;
        }
    }
}
