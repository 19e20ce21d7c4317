namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// A text box for single precision numbers.
    /// </summary>
    public class GBFloatTextBox : GBTextBox
    {
        public GBFloatTextBox()
            : base("System.Single", 20)
        {
        }

        public GBFloatTextBox(string name)
            : base(name, "System.Single", 20)
        {
        }

        /// <summary>
        /// The decimal places the number is shown with (2 by default); -1 shows it as entered,
        /// without rounding.
        /// </summary>
        [System.ComponentModel.DefaultValue(2)]
        public int Dezimalstellen
        {
            get => Format != null && Format.StartsWith("N") && int.TryParse(Format.Substring(1), out var stellen) ? stellen : -1;
            set => Format = value < 0 ? "G" : "N" + value;
        }

        /// <summary>
        /// The entered number; 0 when the box is empty or holds no number.
        /// </summary>
        public float Value
        {
            get => Text is float value ? value : 0;
            set => Text = value;
        }
    }
}
