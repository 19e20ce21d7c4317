/*
 * Computes discounts on an article line. The Rabatt helper converts between a discount percentage
 * and a discounted unit price, rounding money away from zero to the configured precision. As a
 * child, RabattBerechnung reads quantity, unit price and amount from its Parent. Its own amount is
 * the negative discount: the whole line rounded once when Rabatt is set, otherwise the unit
 * discount rounded and then multiplied. When the parent's Rabatt is off, the discount is added
 * straight into the parent's amount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
    internal class Rabatt
    { 
        /// <summary>
        /// Percentage taken off the original price. For example, 20.00 down to 15.00 gives 25. A
        /// zero original price gives 0 instead of dividing by zero.
        /// </summary>
        public float GetRabattProzent(decimal einzelPreis, decimal rabattEinzelPreis)
        {
            return einzelPreis == 0 ? 0 : (float)((einzelPreis - rabattEinzelPreis) * 100 / einzelPreis);
        }

        /// <summary>
        /// Rounds the discount, not the result. For example, with two digits, 19.99 at 10 percent
        /// gives a discount of 1.999, which rounds to 2.00 and leaves 17.99.
        /// </summary>
        public decimal GetRabattEinzelpreis(decimal einzelPreis, float rabattProzent)
        {
            return einzelPreis 
                - decimal.Round(einzelPreis * (decimal)(rabattProzent / 100), GEObüro.IO.Kommandos.MoneyNachkommastellenKommandoAttribute.PrecisionForMoney,
                MidpointRounding.AwayFromZero);
        }
    }

    public class RabattBerechnung : StandardAbrechnungsartBerechnung, IRabattBerechnung
    {
        [ml_Category(342, "Artikel")]
        [DefaultValue(typeof(decimal), "0")]
        public decimal RabattEinzelpreis { get; set; }

        [ml_Category(342, "Artikel")]
		[DefaultValue(0f)]
        public float RabattProzent { get; set; }

        /// <summary>
        /// A child takes its quantity from Parent. The setter still writes the base value, which
        /// the getter ignores while a Parent is set.
        /// </summary>
        public override float Anzahl
        {
            
            get 
            {
                if (Parent == null)
                {
                    return base.Anzahl;
                }
                return Parent.Anzahl;
            }

            set
            {
                base.Anzahl = value;
            }
        }

        public override decimal Einzelpreis
        {

            get
            {
                if (Parent == null)
                {
                    return base.Einzelpreis;
                }
                return Parent.Einzelpreis;
            }

            set
            {
                base.Einzelpreis = value;
            }
        }

        /// <summary>
        /// The amount the discount applies to: the parent's amount for a child, otherwise this
        /// object's own.
        /// </summary>
        public decimal BetragBerechnung
        {

            get
            {
                if (Parent == null)
                {
                    return base.Betrag;
                }
                return Parent.Betrag;
            }

        }

        [DefaultValue(true)]
        public bool ProzentDefinition { get; set; }

        readonly Rabatt rabatt = new Rabatt();

        public RabattBerechnung()
        {
            SerializeAnzahl = true;
            SerializeEinzelpreis = true;
        }

        protected override void beginBerechnung()
        {
            base.beginBerechnung();
            // The booking is active only when Rabatt is set; getGesamtBetrag switches it on for
            // the duration of its base call.
            BuchungAktiv = Rabatt;
        }


        public void CalcRabattProzent()
        {
            RabattProzent = rabatt.GetRabattProzent(Einzelpreis, RabattEinzelpreis);
        }

        /// <summary>
        /// Updates the discounted price only when the discount is defined by percentage; otherwise
        /// the entered price is kept.
        /// </summary>
        public void CalcRabattEinzelpreis()
        {
            if(ProzentDefinition)
                RabattEinzelpreis = rabatt.GetRabattEinzelpreis(Einzelpreis, RabattProzent);
        }

        protected override AbrechnungsartBerechnung getAusgabeBerechnung(Umsatzsteuer umsatzsteuer, Buchungsart buchungsart, bool withVirtual)
        {
            // Without Rabatt, nothing is output as a separate line.
            return Rabatt ? base.getAusgabeBerechnung(umsatzsteuer, buchungsart, withVirtual) : null;
        }

        /// <summary>
        /// The discounted price is derived after the first article load, not on a refresh.
        /// </summary>
        protected override void initArtikelstamm(Guid abrechnungsartGuid, bool refresh)
        {
            base.initArtikelstamm(abrechnungsartGuid, refresh);
            if (!refresh)
            {
                CalcRabattEinzelpreis();
            }
        }

        protected override decimal getGesamtBetrag(List<CalculateItem> itemList, decimal betrag, Umsatzsteuer umsatzsteuer, Buchungsart buchungsart, decimal ustZwischenSumme, decimal zwischenGesamtSumme)
        {
            // BuchungAktiv is forced on for the base computation and then restored, so the amount
            // is computed even when Rabatt is off.
            var old = BuchungAktiv;
            BuchungAktiv = true;
            betrag = base.getGesamtBetrag(itemList, betrag, umsatzsteuer, buchungsart, ustZwischenSumme, zwischenGesamtSumme);
            BuchungAktiv = old;
            if (Parent != null && !Parent.Rabatt)
            {
                Parent.Betrag += Betrag;
            }
            return betrag;
        }


        /// <summary>
        /// Example with quantity 3, price 0.10, 15 percent and two digits. The whole-line way gives
        /// -round(0.045) = -0.05. The per-unit way gives -(3 × round(0.015)) = -(3 × 0.02) = -0.06.
        /// </summary>
        protected override decimal getBetrag(decimal betrag, decimal ustZwischenSumme, decimal zwischenGesamtSumme)
        {
            if (RabattProzent != 0)
            {
                if (Rabatt)
                {
                    betrag = -decimal.Round((decimal)Anzahl * Einzelpreis * (decimal)(RabattProzent / 100), GEObüro.IO.Kommandos.MoneyNachkommastellenKommandoAttribute.PrecisionForMoney,
                        MidpointRounding.AwayFromZero);
                }
                else 
                {
                    betrag = -((decimal)Anzahl * decimal.Round(Einzelpreis * (decimal)(RabattProzent / 100), GEObüro.IO.Kommandos.MoneyNachkommastellenKommandoAttribute.PrecisionForMoney,
                        MidpointRounding.AwayFromZero));
                }
            }
            else
            {
                // A zero percentage gives a zero amount; RabattEinzelpreis is not used here.
                betrag = 0M;
            }
            return betrag;
        }
    }
}
