/*
 * Splits an amount among cost bearers by shares: each address ID maps to a share, and gesamt holds
 * the sum of all shares. CalcBetrag returns the ID's fraction of an amount, and KostenträgerHash
 * lets the table be serialized and restored.
 */
using System;
using System.Linq;
using System.Collections;
using System.Xml.Serialization;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
    [Serializable]
    public class RechnungsAufteilung
    {
        #region Fields (2) 

        Hashtable kostenträgerHash = new Hashtable();
        double gesamt = 0;

        #endregion Fields 
        #region Methods (6) 

        // Public Methods (6) 

        public void AddKostenträger(int adressID, double anteile)
        {
            // Hashtable.Add throws on a duplicate ID, so each ID is added once and gesamt grows
            // only after a successful add.
            kostenträgerHash.Add(adressID, anteile);
            gesamt += anteile;
        }


        public decimal CalcBetrag(decimal betrag, int adressID)
        {
            double anteile = Convert.ToDouble(kostenträgerHash[adressID]);
            return betrag * (decimal)(anteile / gesamt);
        }

        public void Clear()
        {
            kostenträgerHash.Clear();
            gesamt = 0;
        }

        public bool Exist(int adressID)
        {
            return kostenträgerHash.ContainsKey(adressID);
        }


        public double GetAnteil(int adressID)
        {
            object anteile = kostenträgerHash[adressID];
            // Returns 0 for unknown IDs and for values not stored as double.
            if (anteile is double)
            {
                return (double)anteile;
            }
            return 0;
        }

        public void RefreshAnteile()
        {
        }

        #endregion Methods 

        #region Properties (1) 

        /// <summary>
        /// Exposes the entries as [key, value] pairs for serialization. The setter adds them
        /// and updates gesamt.
        /// </summary>
        [System.ComponentModel.DefaultValue(null), System.ComponentModel.Browsable(false)]
        public object[] KostenträgerHash
        {
            get
            {
                if (VELVORA.GEObüro.Windows.Forms.GEObüroMain.DesignTime)
                {
                    return null;
                }
                ArrayList liste = new ArrayList();
                foreach (object key in kostenträgerHash.Keys)
                {
                    liste.Add(new object[] { key, kostenträgerHash[key] });
                }
                return (object[])liste.ToArray(typeof(object[]));
            }
            set
            {
                // Entries are added on top of the existing ones, and duplicate keys throw.
                foreach (object[] eintrag in value)
                {
                    kostenträgerHash.Add(eintrag[0], eintrag[1]);
                    gesamt += Convert.ToDouble(eintrag[1]);
                }
            }
        }

        #endregion Properties 
    }
}
