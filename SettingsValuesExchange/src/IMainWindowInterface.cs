using ConfiguratorXmlData;

namespace SettingsValuesExchange
{
    /// <summary>
    /// Главное окно, в которое сущности обмена выводят ход работы
    /// </summary>
    public interface IMainWindowInterface
    {
        /// <summary>
        /// Запись в лог обмена с com-портом
        /// </summary>
        void AddMessageIntoComLog(LogEntryType type, string hexBytes, string asciiBytes, string info, bool isError);

        /// <summary>
        /// Запись сообщения в лог событий
        /// </summary>
        void AddMessageIntoLog(string message, LogMessageType type, bool writeIntoSystemLog = true);

        /// <summary>
        /// Обновление отображения текущего значения настройки
        /// </summary>
        void DisplaySettingCurrentValue(Setting setting, bool isSuccessfulUpdate);
    }
}
