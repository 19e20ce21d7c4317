using System.ComponentModel;

namespace VELVORA.Core
{
  /// <summary>
  /// Values run 1 to 12 to match calendar month numbers, so a month number casts directly to this
  /// enum.
  /// </summary>
  [TypeConverter(typeof(VELVORA.Core.ComponentModel.GenericEnumConverter))]
  public enum Month
  {
    /// <summary>
    /// The descriptions hold the German display names; the type converter attribute names the
    /// converter used to turn these values into text.
    /// </summary>
    [Description("Januar")]
    Januar = 1,

    [Description("Februar")]
    Februar = 2,

    [Description("März")]
    März = 3,

    [Description("April")]
    April = 4,

    [Description("Mai")]
    Mai = 5,

    [Description("Juni")]
    Juni = 6,

    [Description("Juli")]
    Juli = 7,

    [Description("August")]
    August = 8,

    [Description("September")]
    September = 9,

    [Description("Oktober")]
    Oktober = 10,

    [Description("November")]
    November = 11,

    [Description("Dezember")]
    Dezember = 12,
  }

  /// <summary>
  /// Defines the <see cref="Quarter" />
  /// </summary>
  public enum Quarter
  {
    /// <summary>
    /// Defines the First
    /// </summary>
    First = 1,

    /// <summary>
    /// Defines the Second
    /// </summary>
    Second = 2,

    /// <summary>
    /// Defines the Third
    /// </summary>
    Third = 3,

    /// <summary>
    /// Defines the Fourth
    /// </summary>
    Fourth = 4
  }
}
