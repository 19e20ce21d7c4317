/*
 * Checks that TextBoxSettingsController writes the DefaultValue of its TextBoxSettings into a
 * bound record whose DataState is New. The default text reaches a nullable int property as a
 * number. A binding added only after RestoreSettings still receives the default in both the box
 * and the record.
 */
using System.Windows.Forms;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Forms.Controls;
using Xunit;

namespace VELVORA.Tests.Forms
{
    /// <summary>
    /// A text box's saved default is written into a new record, also when the box gets its
    /// binding only after the restore.
    /// </summary>
    public class TextBoxSettingsControllerTests
    {
        /// <summary>
        /// DataState always returns New, so every restore here sees a new record.
        /// </summary>
        public sealed class Record : IDataState
        {
            public DataStates DataState => DataStates.New;
            public int? Anzahl { get; set; }
            public string Name { get; set; }
        }

        private static TextBoxSettingsController ControllerWithDefault(TextBox textBox, string defaultValue)
        {
            var controller = new TextBoxSettingsController(textBox, "Test");
            // The settings are assigned directly instead of being loaded, which gives the restore
            // its default.
            controller.ControlSettings = new TextBoxSettings { DefaultValue = defaultValue };
            return controller;
        }

        [Fact]
        public void TheDefaultIsWrittenIntoANullableProperty()
        {
            using var textBox = new TextBox();
            var record = new Record();
            textBox.DataBindings.Add("Text", record, "Anzahl");
            var controller = ControllerWithDefault(textBox, "42");

            controller.RestoreSettings();

            // The text 42 reaches Anzahl as the int 42 through the binding's conversion.
            Assert.Equal(42, record.Anzahl);
        }

        [Fact]
        public void ARestoreBeforeTheBindingWritesTheDefaultOnceBound()
        {
            using var textBox = new TextBox();
            var record = new Record();
            var controller = ControllerWithDefault(textBox, "Meier");

            controller.RestoreSettings();
            // The binding is added after the restore, yet the box and the record both end up
            // holding Meier.
            textBox.DataBindings.Add("Text", record, "Name");

            Assert.Equal("Meier", textBox.Text);
            Assert.Equal("Meier", record.Name);
        }
    }
}
