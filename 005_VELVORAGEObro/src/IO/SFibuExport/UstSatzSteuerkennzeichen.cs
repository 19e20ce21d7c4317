/*
 * Defines an entry that assigns a tax code to a VAT rate, split by whether the rate applies under
 * ÖRF, plus a typed collection of such entries. The Description, PropertyOrder, DisplayName and
 * TypeConverter attributes set how each property is labelled, ordered and shown, with the bool
 * shown through JaNeinConverter. Unlike the code-mapping collection, this one offers no lookup
 * method, only indexing, adding and enumeration.
 */
using VELVORA.Core.ComponentModel;
using VELVORA.GEObüro.ML;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace VELVORA.GEObüro.IO.SFibuExport
{
    public class UstSatzSteuerkennzeichen : VELVORA.GEObüro.Contracts.SFibu.IO.IUstSatzSteuerkennzeichen
    {
        [Description("Der UstSatz (in %), der ersetzt werden soll.")]
        [PropertyOrder(1)]
        public int Umsatzsteuer { get; set; }

        [DisplayName("ÖRF")]
        [Description("Gibt an, ob der UstSatz in ÖRF gilt.")]
        [PropertyOrder(2)]
        [TypeConverter(typeof(JaNeinConverter))]
        public bool Örf { get; set; }

        [Description("Das Steuerkennzeichen (maximal 2 Zeichen), das für UstSatz benutzt werden soll.")]
        [PropertyOrder(3)]
        public string Steuerkennzeichen { get; set; }

        /// <summary>
        /// Leaves Umsatzsteuer at 0, Örf false and Steuerkennzeichen null.
        /// </summary>
        public UstSatzSteuerkennzeichen()
        {
        }

        public UstSatzSteuerkennzeichen(int ustSatz, bool örf, string steuerkennzeichen)
        {
            this.Umsatzsteuer = ustSatz;
            this.Örf = örf;
            this.Steuerkennzeichen = steuerkennzeichen;
        }

        public override string ToString()
        {
            // Prints Örf as Ja or Nein, e.g. "UstSatz: 19 | ÖRF: Ja | Steuerkennzeichen: 01".
            return string.Format("UstSatz: {0} | ÖRF: {1} | Steuerkennzeichen: {2}", this.Umsatzsteuer, this.Örf ? "Ja" : "Nein", this.Steuerkennzeichen);
        }
    }

    public class UstSatzSteuerkennzeichenCollection : Collections.ExtendedPropertyCollection, IEnumerable<UstSatzSteuerkennzeichen>, System.Collections.IEnumerable
    {
        public UstSatzSteuerkennzeichenCollection()
            : base(ml.ml_string(2145, "Steuerkennzeichen-Zuordnung"))
        {
        }

        public UstSatzSteuerkennzeichen this[int index]
        {
            get
            {
                return (UstSatzSteuerkennzeichen)this.List[index];
            }
        }

        public void Add(UstSatzSteuerkennzeichen element)
        {
            this.List.Add(element);
        }

        /// <summary>
        /// Enumeration casts every stored item to UstSatzSteuerkennzeichen, as the indexer does.
        /// </summary>
        public IEnumerator<UstSatzSteuerkennzeichen> GetEnumerator()
        {
            foreach (UstSatzSteuerkennzeichen ust in this.List)
            {
                yield return ust;
            }
        }
    }
}
