/*
 * Round-trips a Hashtable of settings values of many kinds through BinarySerializer. It checks
 * that form settings and DBNull come back intact, while a serialized StringBuilder is refused with
 * a SerializationException on Deserialize.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Data;
using Xunit;

namespace VELVORA.Tests.GEObueroData
{
    public class BinarySerializerTests
    {
        [Fact]
        public void Deserialize_ReadsStoredSettingsAndRefusesOtherTypes()
        {
            var serializer = new BinarySerializer();
            // The object array holds one value of each kind the stored settings may contain, so a
            // single round trip covers all of them.
            var settings = new Hashtable
            {
                ["Form"] = new FormSettings { Location = new Point(1, 2), Size = new Size(3, 4), WindowState = FormWindowState.Maximized },
                ["Liste"] = new object[] { DBNull.Value, new ArrayList { "a" }, new Dictionary<string, object> { ["b"] = 1 }, new List<int> { 2 }, new[] { Guid.Empty }, new HistoryManager(), (int?)5, Color.Red, new Rectangle(1, 2, 3, 4) },
            };

            var read = (Hashtable)serializer.Deserialize(serializer.Serialize(settings));

            Assert.Equal(new Size(3, 4), ((FormSettings)read["Form"]).Size);
            // Assert.Same requires the very DBNull.Value instance after reading, not merely an
            // equal object.
            Assert.Same(DBNull.Value, ((object[])read["Liste"])[0]);
            // Serializing the StringBuilder succeeds; only reading it back is refused.
            Assert.Throws<SerializationException>(() => serializer.Deserialize(serializer.Serialize(new StringBuilder("x"))));
        }
    }
}
