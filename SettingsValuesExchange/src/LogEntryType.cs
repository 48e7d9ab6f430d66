namespace SettingsValuesExchange
{
    /// <summary>
    /// Тип записи в логе обмена с com-портом
    /// </summary>
    public enum LogEntryType
    {
        /// <summary>
        /// Сообщение
        /// </summary>
        Message,

        /// <summary>
        /// Запись в порт
        /// </summary>
        WriteIntoCom,

        /// <summary>
        /// Чтение из порта
        /// </summary>
        ReadFromCom
    }
}
