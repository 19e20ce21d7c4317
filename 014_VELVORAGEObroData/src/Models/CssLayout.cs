/*
 * A serializable set of table style values: one font name and size for all tables, header colors
 * stored as ints, and an optional border thickness.
 */
using System;
using System.Xml.Serialization;

namespace VELVORA.GEObüro.Data.Models
{
	[Serializable]
    public class CssLayout
    {
        public string FontNameAllTables { get; set; }
        public float? FontSizeAllTables { get; set; }

        public int HeaderBackgroundColor { get; set; }
        public int HeaderFontColor { get; set; }

        public float? BorderThickness { get; set; }
    }
}
