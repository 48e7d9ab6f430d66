using ConfiguratorXmlData;

namespace SettingsValuesExchange
{
    /// <summary>
    /// Payload for progress code 2: which setting the main window should redraw, and whether its
    /// update succeeded.
    /// </summary>
    public class SettingDisplayValueArguments
    {
        /// <summary>
        /// настройка, которую нужно будет обновить в списке настроек
        /// </summary>
        public Setting Setting { get; set; }
        /// <summary>
        /// успешно ли было выполнено обновление значения настройки
        /// </summary>
        public bool IsSuccessfulUpdate { get; set; }

        public SettingDisplayValueArguments(Setting setting, bool isSuccessfulUpdate)
        {
            Setting = setting;
            IsSuccessfulUpdate = isSuccessfulUpdate;
        }
    }
}
