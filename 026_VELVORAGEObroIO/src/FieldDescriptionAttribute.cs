/*
 * Describes how one public field maps into a text record: its order, width, padding, format,
 * wrapping text and the value written in place of null. FieldDescriptorConverter reads these
 * settings both when parsing and when writing records.
 */
using System;

namespace VELVORA.GEObüro.IO
{
    public class FieldDescriptionAttribute : Attribute
    {
        #region Properties

        /// <summary>
        /// Sort key for the field's place in the record; fields are read and written in ascending
        /// order.
        /// </summary>
        public int PositionsNr { get; private set; }
        public int Length { get; private set; }
        public string Format { get; set; }
        public char PadLeft { get; set; }
        public char PadRight { get; set; }
        public bool ForcePadding { get; set; }
        public bool UseEnumValue { get; set; }
        public string WrapText { get; set; }
        public Object NullValue { get; set; }

        #endregion


        #region Constructors

        public FieldDescriptionAttribute(int positionsNr, int length)
        {
            // The null character means no explicit pad character, which lets the writer choose
            // alignment by value type.
            PadRight = '\0';
            PadLeft = '\0';
            Format = null;
            Length = length;
            PositionsNr = positionsNr;
        }

        #endregion
    }
}
