namespace ConfiguratorXmlData
{
    /// <summary>
    /// Разрешено ли свойство к записи.
    /// </summary>
    public enum ConfigurationState
    {
        /// <summary>
        /// Writing the setting to the device is permitted.
        /// </summary>
        Allowed,
        Forbidden,
        /// <summary>
        /// Permission has not been determined yet.
        /// </summary>
        Unknown
    }
}
