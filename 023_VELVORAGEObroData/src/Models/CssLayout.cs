/*
 * Serializable set of table styling values: font name and size, header colors as ints, and border
 * thickness.
 */
namespace VELVORA.GEObüro.Data.Models
{
    [System.Serializable]
    public class CssLayout
    {
        public string FontNameAllTables { get; set; }
        public float? FontSizeAllTables { get; set; }
        public int HeaderBackgroundColor { get; set; }
        public int HeaderFontColor { get; set; }
        public float? BorderThickness { get; set; }
    }
}
