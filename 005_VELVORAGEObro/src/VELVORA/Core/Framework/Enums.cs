namespace VELVORA.Core.Framework
{
    /// <summary>
    /// The check that an address field's drop-down button stands for: none, or the postcode together with its
    /// place.
    /// </summary>
    public enum Enums
    {
        Keine,
        PlzWithOrt
    }
}
