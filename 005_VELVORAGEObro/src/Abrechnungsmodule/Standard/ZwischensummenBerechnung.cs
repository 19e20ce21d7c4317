/*
 * A subtotal line that cannot be split, with posting and calculation switched off. Every set of
 * its own posting type or VAT rate is copied into the base Buchungsart or UstSatz, and
 * initArtikelstamm decides which side wins.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Base;
namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
    public class ZwischensummenBerechnung : StandardAbrechnungsartBerechnung
    {
        #region Properties
        private Buchungsart zwsBuchungsart = Buchungsart.Erlös;
        private Umsatzsteuer zwsUmsatzsteuer = Umsatzsteuer.Keine;

        [System.ComponentModel.Browsable(false)]
        public Buchungsart ZwsBuchungsart
        {
            get { return zwsBuchungsart; }
            set 
            { 
                zwsBuchungsart = value;
                Buchungsart = value; 
            }
        }

        [System.ComponentModel.Browsable(false)]
        public Umsatzsteuer ZwsUmsatzsteuer
        {
            get { return zwsUmsatzsteuer; }
            set 
            { 
                zwsUmsatzsteuer = value;
                UstSatz = value;
            }
        }
       
        public override bool IsAufteilbar { get { return false; } }
        #endregion

        protected override void initArtikelstamm(System.Guid abrechnungsartGuid, bool refresh)
        {
            base.initArtikelstamm(abrechnungsartGuid, refresh);

            BuchungAktiv = false;
            BerechnungAktiv = false;

            // On refresh, the stored Zws values overwrite what the article master just loaded. On
            // the first load, the loaded values are copied into the Zws fields, whose setters
            // write them back to the base properties.
            if (refresh)
            {
                // restore values, such they cannot be changed during the edit-process
                UstSatz = ZwsUmsatzsteuer;
                Buchungsart = ZwsBuchungsart;
            }
            else
            {
                ZwsUmsatzsteuer = UstSatz;
                ZwsBuchungsart = Buchungsart;
            }
        }
    }
}
