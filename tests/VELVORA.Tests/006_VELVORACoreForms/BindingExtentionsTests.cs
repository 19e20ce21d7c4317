/*
 * Checks that WriteBoundValues carries a control's current bound value back into its data source
 * even when that value is null, so a cleared control empties a nullable int property.
 */
using System.Windows.Forms;
using VELVORA.Core.Forms.Extensions;
using Xunit;

namespace VELVORA.Tests.Forms
{
    /// <summary>
    /// WriteBoundValues writes a control's bound values straight into its data source.
    /// </summary>
    public class BindingExtentionsTests
    {
        public sealed class Record
        {
            public int? Anzahl { get; set; }
        }

        public sealed class ValueControl : Control
        {
            public object Wert { get; set; }
        }

        [Fact]
        public void AClearedControlWritesNullIntoANullableProperty()
        {
            var record = new Record { Anzahl = 5 };
            using var control = new ValueControl();
            control.DataBindings.Add("Wert", record, "Anzahl");
            // Wert is cleared after the binding is added, so the record still holds 5 until
            // WriteBoundValues carries the null back.
            control.Wert = null;

            control.WriteBoundValues();

            Assert.Null(record.Anzahl);
        }
    }
}
