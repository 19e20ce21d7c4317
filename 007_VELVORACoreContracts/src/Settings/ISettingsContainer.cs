namespace VELVORA.Core.Contracts.Settings
{
    public interface ISettingsContainer
    {
        /// <summary>
        /// This is the key the container is stored under.
        /// </summary>
        string Identifier { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        string Name { get; set; }
        /// <summary>
        /// Gets or sets the control.
        /// </summary>
        /// <value>
        /// The control.
        /// </value>
        string Control { get; set; }
        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>
        /// The data.
        /// </value>
        object Data { get; set; }
    }

}
