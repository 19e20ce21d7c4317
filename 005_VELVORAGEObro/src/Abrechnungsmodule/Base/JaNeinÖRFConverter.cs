/*
 * Displays a yes/no value. True, or a missing module instance, shows the localized "Ja". Otherwise
 * it shows "Automatisch (…)" with the base converter's text for whether a KO calculation currently
 * exists.
 */
using VELVORA.Core.ComponentModel;
using VELVORA.GEObüro.ML;
using System;
using System.ComponentModel;
using System.Globalization;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public class JaNeinÖRFConverter : JaNeinConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
			if (Equals(value, true) || GBAbrechnungsmodule.Instance == null) {
				return ml.ml_string(1804, "Ja");
			}
			else {
				return string.Format(ml.ml_string(4484, "Automatisch ({0})"), base.ConvertTo(context, culture, GBAbrechnungsmodule.Instance.ExistKOBerechnung(), destinationType));
			}
		}
	}
}
