/*
 * Item-line calculation that owns a discount sub-calculation. It creates or re-identifies that
 * sub-calculation at initialisation and recalculates its discounted unit price whenever the unit
 * price is set.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Standard;
using VELVORA.GEObüro.IO.Kommandos;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public class ArtikelBerechnung : EinzelPositionsBerechnung
	{
		[Browsable(false), DefaultValue(null)]
		[OrderArtikel(0)]
		public RabattBerechnung RabattBerechnung { get; set; }

		[MoneyNachkommastellenKommando]
		public override decimal Betrag
		{
			get { return base.Betrag; }
			set
			{
				base.Betrag = value;
			}
		}

		[MoneyNachkommastellenKommando]
		public override decimal Einzelpreis
		{
			get
			{
				// In HTML output, the unit price shown is the discounted one when Rabatt is false.
				if (IsHTMLAusgabe)
				{
					if (!Rabatt)
						return RabattBerechnung.RabattEinzelpreis;
					return base.Einzelpreis;
				}
				return base.Einzelpreis;
			}
			set
			{
				base.Einzelpreis = value;
				if (RabattBerechnung != null)
				{
					RabattBerechnung.CalcRabattEinzelpreis();
				}
			}
		}
		public ArtikelBerechnung() : base()
		{
			SerializeEinzelpreis = true;
		}

		protected override void initArtikelstamm(Guid abrechnungsartGuid, bool refresh)
		{
			base.initArtikelstamm(abrechnungsartGuid, refresh);
			// Only a first initialisation sets the quantity to 1; a refresh keeps the entered
			// quantity.
			if(!refresh)
				this.Anzahl = 1;

			// An existing discount calculation is kept and only gets its GUID reset.
			if (RabattBerechnung == null)
				RabattBerechnung = (RabattBerechnung)StandardAbrechnungsmodul.Instance.CreateBerechnung("a983619f-da56-402b-abcd-94ed9a1c8523");
			else
				RabattBerechnung.GUID = new Guid("a983619f-da56-402b-abcd-94ed9a1c8523");
		}

		protected override void beginBerechnung()
		{
			base.beginBerechnung();

			// A forced amount switches the discount calculation off.
			RabattBerechnung.BerechnungAktiv = !ForceBetrag.HasValue;
		}
	}
}
