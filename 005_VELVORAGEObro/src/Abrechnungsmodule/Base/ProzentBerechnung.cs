/*
 * Computes a percentage of a base amount as a KOBerechnung. The base comes from a CalcBasisBetrag
 * handler, a linked BasisBerechnung or the inherited calculation, in that order of precedence. The
 * amount is then made negative if Negativ is set, scaled, raised to a minimum and rounded to money
 * precision.
 */
using System;
using VELVORA.GEObüro.Contracts;
using System.ComponentModel;
using VELVORA.GEObüro.ML;
using System.Xml.Serialization;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
    public class ProzentBerechnung : KOBerechnung
    {        
        /// <summary>
        /// Sentinel meaning ProzentF is unset, so the integer Prozent is used.
        /// </summary>
        private const float PROZENTF_EMPTY = -1;
        public event EventHandler CalcBasisBetrag;

        private float prozentF = PROZENTF_EMPTY;

        [DefaultValue(typeof(decimal), "0"), XmlIgnore]
        public decimal BetragMinimum { get; set; }
        [DefaultValue(typeof(decimal), "0"), XmlIgnore]
        public decimal BetragBerechnet { get; set; }
        [DefaultValue(false), XmlIgnore]
        public bool IsMinimum { get; set; }
        [Browsable(false), XmlIgnore]
        public bool Negativ { get; set; }
        [DefaultValue(100)]
        public int Prozent { get; set; }        
        public float ProzentF
        {
            get => prozentF;

            // Any value other than -1 is also truncated into Prozent, e.g. 12.7 stores 12 there
            // while ProzentF keeps 12.7.
            set
            {
                prozentF = value;
                if (value != PROZENTF_EMPTY)
                {
                    Prozent = (int)value;
                }
            }
        }       
        [XmlIgnore]
        public decimal Basisbetrag { get; set; }
        [DefaultValue(null), Browsable(false), XmlIgnore]
        public KOBerechnung BasisBerechnung { get; set; }
        [XmlIgnore]
        public string BasisBerechnungParagraph
        {
            get
            {
                if (BasisBerechnung != null)
                {
                    return BasisBerechnung.Paragraph;
                }
                return null;
            }
        }
        [XmlIgnore]
        public string BasisBerechnungName
        {
            get
            {
                if (BasisBerechnung != null)
                {
                    return BasisBerechnung.Name;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns true when CalcBasisBetrag has a handler; getBetrag then takes Basisbetrag as the
        /// base, so a handler supplies the base through that property.
        /// </summary>
        private bool OnCalcBasisBetrag()
        {
            if (CalcBasisBetrag != null)
            {
                CalcBasisBetrag(this, EventArgs.Empty);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Empty when there is neither a base calculation nor an Anzahl; with a base it follows the
        /// base's IsEmptyState, and with only an Anzahl it is never empty.
        /// </summary>
        protected override bool isEmpty()
        {
            return (BasisBerechnung != null || Anzahl != 0) ? (BasisBerechnung != null) && BasisBerechnung.IsEmptyState : true;
        }

        protected override decimal getBetrag(decimal betrag, decimal ustZwischenSumme, decimal zwischenGesamtSumme)
        {
            if (BasisBerechnung != null )
            {
                Basisbetrag = BasisBerechnung.GesamtBetragOhneAufteilung;
            }

            if (OnCalcBasisBetrag())
            {
                betrag = Basisbetrag;
            }
            else
            {
                betrag = GetProzentBetrag(betrag, ustZwischenSumme, zwischenGesamtSumme);
            }

            // Forces the amount to be non-positive before scaling; amounts that are already
            // negative stay as they are.
            if (Negativ)
            {
                if (betrag > 0) { betrag *= -1; }
            }
            
            // Example: base 200, ProzentF unset, Prozent 15 gives 30; with BetragMinimum 50 the
            // result becomes 50 and IsMinimum turns true, while BetragBerechnet keeps 30.
            decimal prozent = (ProzentF != -1.0) ? (decimal)ProzentF : new decimal(this.Prozent);
            betrag = (betrag * (prozent / 100));
            BetragBerechnet = betrag;
            if ((this.BetragMinimum != 0) && (betrag < this.BetragMinimum))
            {
                betrag = this.BetragMinimum;
                this.IsMinimum = true;
            }

            return System.Math.Round(betrag, VELVORA.GEObüro.IO.Kommandos.MoneyNachkommastellenKommandoAttribute.PrecisionForMoney, MidpointRounding.AwayFromZero);
        }

        protected virtual float GetProzent()
        {
            return Prozent;
        }

        /// <summary>
        /// Default base: the linked calculation's total without split, or else the inherited
        /// amount, which is then stored in Basisbetrag.
        /// </summary>
        protected virtual decimal GetProzentBetrag(decimal betrag, decimal ustZwischenSumme, decimal zwischenGesamtSumme)
        {
            if (this.BasisBerechnung != null)
            {
                betrag = BasisBerechnung.GesamtBetragOhneAufteilung;
            }
            else
            {
                betrag = base.getBetrag(betrag, ustZwischenSumme, zwischenGesamtSumme);
                this.Basisbetrag = betrag;
            }
            return betrag;
        }
    }
}
