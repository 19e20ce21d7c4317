/*
 * Two shared static values: a column name string and an RGB color.
 */
namespace VELVORA.GEObüro.Contracts
{
    using System.Drawing;

    public static class Constants
    {
        public static readonly string DruckAuswahlSpaltenName = "_DruckenAuswahl";
        public static readonly Color GEObüroColor = Color.FromArgb(0, 164, 164);
    }
}
