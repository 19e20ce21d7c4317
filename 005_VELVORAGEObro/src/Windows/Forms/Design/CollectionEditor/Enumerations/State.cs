namespace VELVORA.GEObüro.Windows.Forms.Design.CollectionEditor.Enumerations {
    
    
    /// <summary>
    /// Describes the state of a button.
    /// </summary>
    public enum State {
        
        /// <summary>
        /// The button is enabled and in its default state.
        /// </summary>
        Normal,
        
        /// <summary>
        /// The user’s pointer is hovering over the button.
        /// </summary>
        Hot,
        
        /// <summary>
        /// The button is pressed.
        /// </summary>
        DropDown
    }
}
