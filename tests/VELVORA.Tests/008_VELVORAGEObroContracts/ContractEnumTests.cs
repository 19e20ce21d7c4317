using System.Collections.Generic;
using System.ComponentModel;
using VELVORA.GEObüro.Abrechnungsmodule.Base.Enums;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using Xunit;

namespace VELVORA.Tests.GEObueroContracts
{
    public class ContractEnumTests
    {
        // Enum values are built here, not in attributes: Mono cannot load the "ü" assembly from
        // attribute data.
        public static IEnumerable<object[]> DisplayTexts() => new[]
        {
            new object[] { RechnungsArten.Schlußrechnung, "Schlussrechnung" },
            new object[] { RechnungsArten.Angebot_Runden, "Angebot (gerundet)" },
            new object[] { FileEncoding.UTF8_Ohne_BOM, "UTF8 Ohne BOM" },
        };

        [Theory]
        [MemberData(nameof(DisplayTexts))]
        public void EnumConverter_ShowsDescriptionOrSpacedNameAndReadsItBack(object value, string text)
        {
            TypeConverter converter = TypeDescriptor.GetConverter(value.GetType());

            Assert.Equal(text, converter.ConvertToString(value));
            Assert.Equal(value, converter.ConvertFromString(text));
        }

        // The note kinds of the e-invoice writer come after Unbekannt, so the stored numbers stay.
        [Fact]
        public void XRechnungBemerkungsart_KeepsItsStoredNumbers()
        {
            Assert.Equal(6, (int)XRechnungBemerkungsart.Unbekannt);
        }

        [Theory]
        [InlineData(true, "Bereit")]
        [InlineData(false, "Erledigt")]
        [InlineData(null, "Zurückgestellt")]
        public void DruckStatusConverter_MapsFlagBothWays(bool? flag, string status)
        {
            var converter = new DruckStatusConverter();

            Assert.Equal(status, converter.ConvertToDruckStatus(flag).ToString());
            Assert.Equal(flag, converter.ConvertToBool(converter.ConvertToDruckStatus(flag)));
            Assert.Null(converter.ConvertToBool(DruckStatus.Fehler));
        }
    }
}
