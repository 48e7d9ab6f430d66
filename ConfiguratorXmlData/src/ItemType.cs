namespace ConfiguratorXmlData
{
    /// <summary>
    /// Тип элемента дерева (ProjectItem)
    /// </summary>
    public enum ItemType
    {
        /// <summary>
        /// Kind of node in the project tree.
        /// </summary>
        DeviceType,     // Тип устройства
        GroupType,      // Тип группы
        SettingType,    // Тип свойства
        Unknown         // Неизвестный тип
    }
}
