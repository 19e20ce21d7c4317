/*
 * Configures the address lookup: the ANONYM column is hidden and rows are colored by a numeric
 * color code.
 */
using System.Collections.Generic;
using System.Drawing;

namespace VELVORA.GEObüro.Forms.Editors
{
    public class GBAdresseLookUpEditConfigurator : VELVORA.Core.Forms.Editors.ColoredLookUpEditConfigurator
    {
        public GBAdresseLookUpEditConfigurator() : base()
        {
            HiddenFields.AddRange(new string[]
            {
                "ANONYM",
            });
        }

        protected override Color? GetTextColor(int farbId)
        {
            return TextColor(farbId);
        }

        /// <summary>
        /// Members take the implicit values 0 to 3, which must match the color codes delivered with
        /// the data.
        /// </summary>
        public enum TextFarbe
        {
            StammAdresse,
            ArchivierteStammAdresse,
            ArchivierteUnterAdresse,
            UnterAdresse
        }

        /// <summary>
        /// Code 1 is blue, 2 purple and 3 red; 0 (StammAdresse) and any unknown code give null,
        /// meaning no special color.
        /// </summary>
        public Color? TextColor(int farbId)
        {
            Color? result = null;

            switch ((TextFarbe)farbId)
            {
                case TextFarbe.ArchivierteStammAdresse:
                    result = Color.Blue;
                    break;
                case TextFarbe.ArchivierteUnterAdresse:
                    result = Color.Purple;
                    break;
                case TextFarbe.UnterAdresse:
                    result = Color.Red;
                    break;
            }

            return result;
        }
    }
}
