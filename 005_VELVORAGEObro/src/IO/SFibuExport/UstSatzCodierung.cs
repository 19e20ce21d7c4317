/*
 * Defines a mapping from a VAT rate in percent to a short replacement code, plus a typed
 * collection of such mappings with a localized name passed to its base collection. Ersetze looks
 * up a rate and overwrites the caller's code.
 */
namespace VELVORA.GEObüro.IO.SFibuExport
{
    using VELVORA.GEObüro.ML;
    using System.Collections;
    using System.Collections.Generic;

    public class UstSatzCodierung : VELVORA.GEObüro.Contracts.SFibu.IO.IUstSatzCodierung
    {
        [ml_Description(5650, "Der UstSatz (in %), der ersetzt werden soll.")]
        public int Umsatzsteuer { get; set; }

        [ml_Description(5651, "Der Code (maximal 2 Zeichen), der den UstSatz ersetzt.")]
        public string Umsatzsteuercode { get; set; }

        public override string ToString()
        {
            return ml.ml_string(5652, "UstSatz:") + this.Umsatzsteuer.ToString() + ml.ml_string(5653, "(Code:") + this.Umsatzsteuercode + ")";
        }
    }

    public class USTSatzMappingCollection : Collections.ExtendedPropertyCollection, IEnumerable<UstSatzCodierung>, System.Collections.IEnumerable
    {
        public USTSatzMappingCollection()
            : base(ml.ml_string(2145, "Umsatzsteuer-Codierung"))
        {
        }

        public UstSatzCodierung this[int index]
        {
            get
            {
                return (UstSatzCodierung)this.List[index];
            }
        }

        public void Add(UstSatzCodierung element)
        {
            this.List.Add(element);
        }

        /// <summary>
        /// Scans all entries without stopping, so with duplicate rates the last match wins; with no
        /// match UstCode keeps its incoming value.
        /// </summary>
        public void Ersetze(int UstSatz, ref string UstCode)
        {
            foreach (UstSatzCodierung ust in this)
            {
                if (ust.Umsatzsteuer == UstSatz)
                {
                    UstCode = ust.Umsatzsteuercode;
                }
            }
        }

        /// <summary>
        /// Each stored item is cast to UstSatzCodierung, so List must hold only that type.
        /// </summary>
        public IEnumerator<UstSatzCodierung> GetEnumerator()
        {
            foreach (UstSatzCodierung ust in this.List)
            {
                yield return ust;
            }
        }
    }
}
