/*
 * Drives GBTextBox through the base TextBox.Text, which is a string, and reads the box's own Text,
 * an object whose kind follows the type name given to the constructor. Time boxes read a float
 * whose hundredths are minutes, or null for a time that cannot exist. Single and Double boxes
 * parse comma and percent entries. GBTimeTextBox shows a stored float as clock time, and a Decimal
 * box keeps text it cannot parse when it is left.
 */
using VELVORA.Core.Forms.Controls;
using Xunit;

namespace VELVORA.Tests.Forms
{
    /// <summary>
    /// A time box reads its text as a float whose hundredths are minutes, with am and pm; a time
    /// that cannot be one reads as nothing.
    /// </summary>
    public class GBTextBoxTests
    {
        /// <summary>
        /// 12:30 am reads as 0.30, so that hour maps to 0; 24:00 is held at 23.59 instead of
        /// reading as nothing.
        /// </summary>
        [Theory]
        [InlineData("7:30", 7.30f)]
        [InlineData("2:15 pm", 14.15f)]
        [InlineData("12:30 am", 0.30f)]
        [InlineData("24:00", 23.59f)]
        public void ATimeIsReadAsHoursAndMinutes(string text, float expected)
        {
            using var box = new GBTextBox("VELVORA.Time", 8);
            ((System.Windows.Forms.TextBox)box).Text = text;

            // The third argument compares to two decimal places, since float hundredths such as
            // 7.30 are not exact.
            Assert.Equal(expected, (float)box.Text, 2);
        }

        /// <summary>
        /// A minute value of 75 and an hour of 25 both give null, unlike 24:00 above.
        /// </summary>
        [Theory]
        [InlineData("7:75")]
        [InlineData("25:00")]
        public void ANonexistentTimeReadsAsNothing(string text)
        {
            using var box = new GBTextBox("VELVORA.Time", 8);
            ((System.Windows.Forms.TextBox)box).Text = text;

            Assert.Null(box.Text);
        }

        [Fact]
        public void AStoredTimeIsShownAsClockTime()
        {
            // The float setter turns 7.30 into 07:30, with a two-digit hour.
            using var box = new GBTimeTextBox { Text = 7.30f };

            Assert.Equal("07:30", ((System.Windows.Forms.TextBox)box).Text);
        }

        [Fact]
        public void ASingleBoxReadsAFloat()
        {
            using var box = new GBTextBox("System.Single", 20);
            ((System.Windows.Forms.TextBox)box).Text = "1,5";

            Assert.Equal(1.5f, (float)box.Text);
        }

        [Fact]
        public void AnUppercasePercentFormatReadsTheEntryAsHundredths()
        {
            // With the uppercase format P0, the entry 15 % is divided by a hundred, giving 0.15.
            using var box = new GBTextBox("System.Double", 20) { Format = "P0" };
            ((System.Windows.Forms.TextBox)box).Text = "15 %";

            Assert.Equal(0.15, (double)box.Text, 5);
        }

        /// <summary>
        /// Exposes the protected OnLeave, so the test can raise a leave without moving focus.
        /// </summary>
        private sealed class LeavingBox : GBTextBox
        {
            public LeavingBox() : base("System.Decimal", 25) { }
            public void Leave() => OnLeave(System.EventArgs.Empty);
        }

        [Fact]
        public void AnEntryThatDoesNotParseIsKeptOnLeave()
        {
            using var box = new LeavingBox();
            ((System.Windows.Forms.TextBox)box).Text = "zwölf";
            // Modified marks the text as edited, as typing would.
            box.Modified = true;

            box.Leave();

            Assert.Equal("zwölf", ((System.Windows.Forms.TextBox)box).Text);
        }
    }
}
