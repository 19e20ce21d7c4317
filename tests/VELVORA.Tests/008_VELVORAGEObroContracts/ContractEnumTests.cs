using System;
using System.Collections.Generic;
using System.ComponentModel;
using VELVORA.GEObüro.Abrechnungsmodule.Base.Enums;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Buchungen;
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
            new object[] { BuchungsArt.Erlös, "Erlös" },
        };

        [Theory]
        [MemberData(nameof(DisplayTexts))]
        public void EnumConverter_ShowsDescriptionOrSpacedNameAndReadsItBack(object value, string text)
        {
            TypeConverter converter = TypeDescriptor.GetConverter(value.GetType());

            Assert.Equal(text, converter.ConvertToString(value));
            Assert.Equal(value, converter.ConvertFromString(text));
        }

        public static IEnumerable<object[]> StoredValues() => new[]
        {
            new object[] { BuchungsArt.Storno, -3 },
            new object[] { BuchungsArt.Angerechnet, 100 },
            new object[] { BuchungsArt.Ausgebucht, 200 },
            new object[] { default(BuchungsArt), (int)BuchungsArt.Invalid },
            new object[] { Vorgangsart.NAS, 10000 },
            new object[] { Vorgangsart.XRechnung, 10005 },
            new object[] { Vorgangsart.ZUGFeRD, 10006 },
            new object[] { KontoTyp.Bank, 2 },
            new object[] { XRechnungBemerkungsart.Hinweise, 3 },
            new object[] { XRechnungBemerkungsart.Unbekannt, 6 },
            new object[] { default(FibuFormat), (int)FibuFormat.ASCII },
            new object[] { default(ExportArt), (int)ExportArt.Rechnungen },
        };

        [Theory]
        [MemberData(nameof(StoredValues))]
        public void StoredEnumValues_KeepTheirNumbers(object value, int number)
        {
            Assert.Equal(number, Convert.ToInt32(value));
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
