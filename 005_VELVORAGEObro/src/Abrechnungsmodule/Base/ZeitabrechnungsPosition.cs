/*
 * A serializable time-billing entry. The constructor hands the new object to
 * Initializer.InitDefaults. Every property is a value type, so the shallow MemberwiseClone still
 * yields a fully independent copy.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	using System;
	using System.ComponentModel;

	[Serializable]
	public class ZeitabrechnungsPosition : ICloneable
	{
		
		public AbrechnungsmodulKonfiguration.Mitarbeitergruppe.GRUPPENTYP GruppenTyp { get; set; }

		[DefaultValue(1)]
		public int AnzahlMitarbeiter { get; set; }

		[DefaultValue(0f)]
		public float Dauer { get; set; }

		[DefaultValue(typeof(decimal), "0")]
		public decimal Stundensatz { get; set; }

		public bool Innen { get; set; }

		public Guid Ident { get; set; }

		public ZeitabrechnungsPosition()
		{
			global::Initializer.InitDefaults(this);
		}

		public object Clone()
			=> MemberwiseClone();
	}
}
