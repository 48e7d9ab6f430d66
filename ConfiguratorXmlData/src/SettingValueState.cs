namespace ConfiguratorXmlData
{
    /// <summary>
    /// Перечисление состояний значения свойства.
    /// </summary>
    public enum SettingValueState
    {
        /// <summary>
        /// Quality of the last read or written value.
        /// </summary>
        Good,
        Bad,
        Neutral,
        Inactive
    }
}
