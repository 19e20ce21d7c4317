/*
 * Type converter for Terminart values in a property grid. Its constructor loads an ID-to-name
 * dictionary through Terminarten. ConvertTo shows a Terminart by its name, ConvertFrom turns an ID
 * string back into a Terminart with that name, and the dictionary keys are offered as standard
 * values.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel;
using System.Globalization;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.Terminkalender.DAL;


namespace VELVORA.Terminkalender.Forms.ComponentModel
{

    public class TerminartConverter : TypeConverter
    {
        /// <summary>
        /// Filled once per converter instance.
        /// </summary>
        readonly Dictionary<int, string> terminartenDictionary;

        public TerminartConverter()
        {
            var accessor = new Terminarten (GBDB.Instance);
            terminartenDictionary = accessor.CreateDictionary();
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
                return true;
            return base.CanConvertFrom(context, sourceType);
        }
        /// <summary>
        /// A negative ID gives an empty string; otherwise the name is looked up, a null name
        /// becomes empty, and an ID missing from the dictionary throws KeyNotFoundException.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is Terminart terminart)
            {
                if (terminart.ID < 0)
                    return string.Empty;
                else
                    return terminartenDictionary[terminart.ID] ?? string.Empty;

            }
            return base.ConvertTo(context, culture, value, destinationType);

        }

        /// <summary>
        /// A string such as "12" yields a Terminart with ID 12 and its dictionary name; a
        /// non-numeric string throws FormatException and an unknown ID throws KeyNotFoundException.
        /// The empty string gives Terminart.Empty, and other values go to the base converter.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context,
                                           CultureInfo culture, object value)
        {
            if (value is string && !string.IsNullOrEmpty((string)value))
            {
                var id = Convert.ToInt32((string)value);
                return new Terminart { ID = id, Name = terminartenDictionary[id] };
            }

            if (value is string && (string)value == string.Empty)
                return Terminart.Empty;


            return base.ConvertFrom(context, culture, value);

        }
        public override bool GetStandardValuesSupported(
              ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(
               ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(new List<int>(terminartenDictionary.Keys));
        }

    }
}
