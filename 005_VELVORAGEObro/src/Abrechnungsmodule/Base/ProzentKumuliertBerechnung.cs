/*
 * Splits a total quantity into tiers, each billed at its own percentage of Gebühr. The constructor
 * fixes parallel arrays of tier start quantities and percentages. On the First calculation,
 * beginBerechnung builds one GetClone copy per reached tier and sets them as virtual children.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using VELVORA.GEObüro.Windows.Forms.Design;
using VELVORA.GEObüro.ML;
using System.Xml.Serialization;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
    public abstract class ProzentKumuliertBerechnung : KOBerechnung
    {
        public ProzentKumuliertBerechnung(int[] Mengen, float[] Prozente)
        {
            // Arrays of different lengths throw ArgumentException with a localized message.
            if (Mengen.Length != Prozente.Length)
                throw new ArgumentException(ml.ml_string(5466, "Liste von Mengen und Prozente muss gleich lang sein."));
            else
            {
                mengen = Mengen;
                prozente = Prozente;
            }
        }

        [XmlIgnore]
        public string Buchstabe { get; set; }
        public float GesamtMenge { get; set; }
        public float Prozent { get; set; }
        public decimal Gebühr { get; set; }

        private int[] mengen { get; set; }
        private float[] prozente { get; set; }

        protected override bool isEmpty()
        {
            // A GesamtMenge of zero is always empty, whatever the base says.
            return (GesamtMenge == 0) ? true : base.isEmpty();
        }


        protected override void beginBerechnung()
        {
            base.beginBerechnung();
            if (First)
            {
                VirtualChildren = CreateVirtualChildren();
            }
        }

        /// <summary>
        /// Erstellt anhand der Menge und Prozente die VirtualPosition
        /// </summary>
        protected virtual AbrechnungsartBerechnung[] CreateVirtualChildren()
        {
            System.Collections.Generic.List<AbrechnungsartBerechnung> list = new System.Collections.Generic.List<AbrechnungsartBerechnung>();
            // Tiers are read in array order, and the loop stops at the first start quantity above
            // GesamtMenge. Example: mengen [1, 11], prozente [100, 50], GesamtMenge 15, Gebühr 20
            // give tier a with Anzahl 10 at 20 and tier b with Anzahl 15 + 1 − 11 = 5 at 10.
            for (int i = 0; i < mengen.Length; i++)
            {
                if (GesamtMenge >= mengen[i])
                {
                    int menge = mengen[i];
                    int nächMenge = (i + 1 < mengen.Length) ? mengen[i + 1] : Int32.MaxValue;
                    ProzentKumuliertBerechnung prozkumu = GetClone();
                    prozkumu.Anzahl = GesamtMenge < nächMenge ? GesamtMenge + 1 - menge : nächMenge - menge;
                    prozkumu.Prozent = prozente[i];
                    prozkumu.Einzelpreis = (decimal)((float)Gebühr * prozkumu.Prozent / 100);
                    // Letters are picked by tier index, so only indices 0 to 5 have one.
                    prozkumu.Buchstabe = new string[] { "a", "b", "c", "d", "e", "f" }[i];
                    list.Add(prozkumu);
                }
                else
                    break;
            }
            return list.ToArray();
        }

        protected abstract ProzentKumuliertBerechnung GetClone();
    }
}
