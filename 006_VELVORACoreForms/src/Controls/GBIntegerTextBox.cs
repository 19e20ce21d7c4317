namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// A text box for whole numbers.
    /// </summary>
    public class GBIntegerTextBox : GBTextBox
    {
        public GBIntegerTextBox()
            : base("System.Int32", 10)
        {
        }

        public GBIntegerTextBox(string name)
            : base(name, "System.Int32", 10)
        {
        }
    }
}
