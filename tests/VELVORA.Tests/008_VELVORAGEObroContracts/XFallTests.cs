/*
 * Serializes an XFall.Zeitraum with XmlSerializer and checks that its begin and end come out as
 * dates without a time part. The Specified flags are set because XmlSerializer leaves out a member
 * whose matching Specified field is false.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Xunit;

namespace VELVORA.Tests.GEObueroContracts
{
    public class XFallTests
    {
        [Fact]
        public void Zeitraum_WritesBeginAndEndAsPlainDates()
        {
            var zeitraum = new XFall.Zeitraum { beginn = new DateTime(2024, 3, 1), beginnSpecified = true, ende = new DateTime(2024, 12, 31), endeSpecified = true };
            var writer = new StringWriter();

            new XmlSerializer(typeof(XFall.Zeitraum)).Serialize(writer, zeitraum);

            Assert.Contains(">2024-03-01</", writer.ToString());
            Assert.Contains(">2024-12-31</", writer.ToString());
        }
    }
}
