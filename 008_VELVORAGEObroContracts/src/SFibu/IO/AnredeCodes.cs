/*
 * Serializable holder of four code strings, each initialized to the value its DefaultValue
 * attribute names.
 */
namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;

    [Serializable]
    public class AnredeCodes
    {
        /// <summary>
        /// Keeping initializer and DefaultValue equal lets XmlSerializer omit a property still
        /// holding its default.
        /// </summary>
        [DefaultValue("01")]
        public string Herr { get; set; } = "01";

        [DefaultValue("02")]
        public string Frau { get; set; } = "02";

        [DefaultValue("04")]
        public string Eheleute { get; set; } = "04";

        [DefaultValue("03")]
        public string Firma { get; set; } = "03";

        /// <summary>
        /// Returns a fixed text, not the codes.
        /// </summary>
        public override string ToString()
        {
            return "...";
        }
    }
}
