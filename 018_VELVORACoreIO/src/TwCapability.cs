namespace VELVORA.Core.IO
{
    /// <summary>
    /// A TWAIN capability to set on the source before acquiring: which one, its value and type.
    /// </summary>
    public class TwCapability
    {
        public TwCapability(TwCap cap, short value, TwType type = TwType.Int16)
        {
            Cap = cap;
            Value = value;
            Type = type;
        }

        public TwCap Cap { get; }

        public short Value { get; }

        public TwType Type { get; }
    }
}
