/*
 * Checks the text shown for enum values and the mapping between DruckStatus and a nullable flag.
 * TypeDescriptor supplies each enum's converter, which shows a description or the name with
 * underscores as spaces and reads that text back. DruckStatusConverter maps true, false and null
 * to three statuses and back.
 */
using System.ComponentModel;
using VELVORA.GEObüro.Abrechnungsmodule.Base.Enums;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using Xunit;

namespace VELVORA.Tests.GEObueroContracts
{
    public class ContractEnumTests
    {
        [Theory]
        [InlineData(RechnungsArten.Schlußrechnung, "Schlussrechnung")]
        [InlineData(RechnungsArten.Angebot_Runden, "Angebot (gerundet)")]
        [InlineData(FileEncoding.UTF8_Ohne_BOM, "UTF8 Ohne BOM")]
        public void EnumConverter_ShowsDescriptionOrSpacedNameAndReadsItBack(object value, string text)
        {
            TypeConverter converter = TypeDescriptor.GetConverter(value.GetType());

            Assert.Equal(text, converter.ConvertToString(value));
            // Reading the shown text back must give the same value, so the conversion holds both
            // ways.
            Assert.Equal(value, converter.ConvertFromString(text));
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
            // Fehler has no flag and maps to null, so the round trip of flag to status to flag
            // holds only for the three statuses above.
            Assert.Null(converter.ConvertToBool(DruckStatus.Fehler));
        }
    }
}
