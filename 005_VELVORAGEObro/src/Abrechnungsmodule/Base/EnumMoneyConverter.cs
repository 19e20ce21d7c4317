/*
 * Enum converter whose display text adds a money amount in parentheses and which strips that
 * suffix again when parsing.
 */
using VELVORA.Core.ComponentModel;
using static VELVORA.GEObüro.Parameter;
using System;
using System.ComponentModel;
using System.Globalization;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
    public class EnumMoneyConverter : GenericEnumConverter
    {
        readonly GEObüroEinstellungen.MoneyConverter moneyConverter =
            new GEObüroEinstellungen.MoneyConverter();

        protected EnumMoneyConverter(Type poEnumType) : base(poEnumType)
        {
        }

        public override object ConvertTo(
            ITypeDescriptorContext context, 
            CultureInfo culture, 
            object value, 
            Type destinationType)
        {
            var convert = base.ConvertTo(context, culture, value, destinationType);

            decimal betrag = GetBetrag(value);

            var moneyConvert = moneyConverter.ConvertTo(context, culture, betrag, destinationType);

            // Always returns a string, whatever destinationType is: the base text, a space, then
            // the formatted GetBetrag amount in parentheses.
            return $"{convert} ({moneyConvert})";
        }

        public override object ConvertFrom(
            ITypeDescriptorContext context, 
            CultureInfo culture, 
            object value)
        {
            string text = value as string;

            // Cuts at the first " (", so "Pauschal (12,00)" parses as "Pauschal"; an enum text
            // that itself contains " (" would be cut there too.
            if (text?.Contains(" (") == true)
            {
                value = text.Substring(0, text.IndexOf(" ("));
            }

            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Defaults to 0; subclasses override it to supply the amount for a value.
        /// </summary>
        public virtual decimal GetBetrag(object value)
        {
            return 0;
        }
    }
}
