namespace VELVORA.Core
{
  /// <summary>
  /// Defines the <see cref="HelpInfo" />
  /// </summary>
  public interface HelpInfo
  {
    /// <summary>
    /// Gets or sets the HelpName
    /// </summary>
    string HelpName { get; set; }
  }

  /// <summary>
  /// Defines the <see cref="IHelpAnchor" />
  /// </summary>
  public interface IHelpAnchor : HelpInfo
  {
    /// <summary>
    /// Gets or sets the HelpAnchorName
    /// </summary>
    string HelpAnchorName { get; set; }
  }


}
