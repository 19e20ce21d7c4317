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
    }
}
