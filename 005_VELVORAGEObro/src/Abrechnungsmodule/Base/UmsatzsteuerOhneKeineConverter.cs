/*
 * Enum converter for Umsatzsteuer that drops Keine from the values offered by the base
 * UmsatzsteuerConverter and keeps the remaining values in the base order. Whether any list is
 * offered at all depends on the configured VAT billing mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public class UmsatzsteuerOhneKeineConverter : VELVORA.GEObüro.ComponentModel.UmsatzsteuerConverter
	{
		public UmsatzsteuerOhneKeineConverter(Type poEnumType)
			: base(poEnumType)
		{
		}
		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			List<Umsatzsteuer> l = new List<Umsatzsteuer>();
			foreach (Umsatzsteuer val in base.GetStandardValues(context))
				if (val != Umsatzsteuer.Keine)
					l.Add(val);
			return new TypeConverter.StandardValuesCollection(l);
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			// A drop-down is offered only when VAT is billed.
			return GBAbrechnungsmodule.Instance.UstAbrechnung_ != UstAbrechnung.keine;
		}
	}
}
