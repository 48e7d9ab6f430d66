using ConfiguratorXmlData;

namespace SettingsValuesExchange
{
    /// <summary>
    /// Действие над настройкой при периодическом опросе
    /// </summary>
    public delegate void SettingUpdateAction(Setting setting);
}
