namespace TelviRo.Business.Entities
{
    /// <summary>
    /// Identifies the side of the map
    /// </summary>
    public enum Side
    {
        /// <summary>
        /// None comes first, so a default or unset Side equals None; heroes with None never appear
        /// in the Sentinel, Scourge or Neutral lists.
        /// </summary>
        None, Scourge, Sentinel, Neutral
    }

    /// <summary>
    /// Marks the state of a property
    /// </summary>
    public enum PropertyState
    {
        /// <summary>
        /// Value is being changed
        /// </summary>
        Changing,
        /// <summary>
        /// Value has been set
        /// </summary>
        Changed,
        /// <summary>
        /// Property is not changing
        /// </summary>
        None,
        /// <summary>
        /// Value has not been loaded yet
        /// </summary>
        NotLoaded,
        /// <summary>
        /// Old value is being unloaded
        /// </summary>
        Unloaded,
        /// <summary>
        /// New value has been loaded
        /// </summary>
        Loaded
    }
}
