namespace ConfiguratorXmlData
{
    /// <summary>
    /// Уровень доступа к свойству (чтение/запись; только чтение; конфигурация).
    /// </summary>
    public enum SettingAccessLevel
    {
        /// <summary>
        /// Readable and writable by the user.
        /// </summary>
        ReadWrite,
        ReadOnly,
        /// <summary>
        /// Access granted only in configuration mode.
        /// </summary>
        ReadConfiguration
    }
}
