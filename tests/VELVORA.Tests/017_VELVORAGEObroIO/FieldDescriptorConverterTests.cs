/*
 * Writes a Zeile to one separated line with CsvFieldDescriptorConverter and parses that line back.
 * It checks that a name containing the separator and the count both return unchanged.
 */
using VELVORA.GEObüro.IO;
using Xunit;

namespace VELVORA.Tests.GEObueroIO
{
    /// <summary>
    /// Reading a separated line back into the type whose FieldDescription attributes wrote it.
    /// </summary>
    public class FieldDescriptorConverterTests
    {
        public class Zeile
        {
            /// <summary>
            /// The test name contains a semicolon, and wrapping the field in double quotes lets it
            /// come back as one field rather than being split.
            /// </summary>
            [FieldDescription(1, 30, WrapText = "\"")]
            public string Name;
            [FieldDescription(2, 5)]
            public int Anzahl;
        }

        [Fact]
        public void CsvLine_ReadsAWrappedTextWithTheSeparatorBackAsWritten()
        {
            var converter = new CsvFieldDescriptorConverter<Zeile>();
            var line = (string)converter.ConvertTo(new Zeile { Name = "Berg; Söhne", Anzahl = 3 }, typeof(string));

            var zeile = (Zeile)converter.ConvertFrom(line);

            // The count must come back as 3, so the quoted field before it did not shift the
            // second field.
            Assert.Equal(("Berg; Söhne", 3), (zeile.Name, zeile.Anzahl));
        }
    }
}
